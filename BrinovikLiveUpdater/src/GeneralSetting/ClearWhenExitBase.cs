using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.GeneralSetting
{
	/// <summary>
	/// 退出时清除: the element of the client's general settings (VelleRa.GeneralSetting), which this
	/// copy of the settings reads and writes the same way.
	/// </summary>
	[Serializable()]
	public abstract class ClearWhenExitBase : VelleRa.GeneralSetting.ClearWhenExitBase
	{
		public ClearWhenExitBase() : base()
		{
		}

		public ClearWhenExitBase(IXmlDocument document) : base(document)
		{
		}

		public ClearWhenExitBase(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
