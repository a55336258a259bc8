using System;

namespace Brinovik.Platform.Share.GaldeVel.GetAccountInfo.Request
{
	/// <summary>
	/// Names to identify attributes when load attributes from xml files.
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		/// <summary>
		/// Constants are static, so XmlNodeAttr.Version yields "version".
		/// </summary>
		public const string Version = "version";
		
		/// <summary>
		/// Protected, so only derived types such as XmlNodeAttr are created.
		/// </summary>
		protected XmlNodeAttrBase()
		{}
	}
}
