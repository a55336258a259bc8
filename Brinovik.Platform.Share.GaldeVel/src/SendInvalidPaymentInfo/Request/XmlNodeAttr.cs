using System;

namespace Brinovik.Platform.Share.GaldeVel.SendInvalidPaymentInfo.Request
{
	/// <summary>
	/// <para>A constant data table class of dynamic string for XML attribute name and value.</para>
	/// </summary>
	[Serializable]
	public class XmlNodeAttr:XmlNodeAttrBase
	{
		/// <summary>
		/// <para>Initializes a new instance of the XmlNodeAttr class.</para>
		/// </summary>
		public XmlNodeAttr()
		{
		}
	}
}
