using System;

namespace VelleRa.GeneralSetting
{
	/// <summary>
	/// XML node atteribute names defined in General.stxd.
	/// </summary>
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public XmlNodeAttr()
		{
		}
	}
}
