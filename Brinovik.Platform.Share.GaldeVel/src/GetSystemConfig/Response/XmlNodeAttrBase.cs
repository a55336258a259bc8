/*
 * Collects attribute names for the system-config response classes as string constants. Because
 * they are const, they can serve as switch case labels and are compiled into the code that uses
 * them. The class is abstract and holds no instance state.
 */
using System;

namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	/// <summary>
	/// XmlNodeAttrBase 的摘要说明。
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		public const string Code = "code";
		public const string Version = "version";
		public const string Url = "url";
		public const string StatReceiveUrl = "stat-receive-url";
		public const string StatDomain = "stat-domain";
		public const string Interval = "interval";
		public const string Name = "name";
		public const string Desc = "desc";
		public const string MaxAmount = "max-amount";
		public const string DisplayName = "display-name";
		public const string Ip = "ip";
		public const string Port = "port";
	}
}
