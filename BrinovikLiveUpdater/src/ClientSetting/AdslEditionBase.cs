using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.ClientSetting
{
	/// <summary>
	/// 宽带版网讯：与正式版同样的安装路径注册表键和值（install-path-reg-key、install-path-reg-value）；
	/// CncmaxIm reads and writes it under the name adsl-edition.
	/// </summary>
	[Serializable()]
	public abstract class AdslEditionBase : StandardEditionBase
	{
		public AdslEditionBase() : base()
		{
		}

		public AdslEditionBase(IXmlDocument document) : base(document)
		{
		}

		public AdslEditionBase(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
