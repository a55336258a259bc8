using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.LiveUpdater.ClientSetting
{
	/// <summary>
	/// 超级话务通设置
	/// </summary>
	[Serializable()]
	public class CncmaxIm : CncmaxImBase
	{
		public CncmaxIm() : base()
		{
		}

		public CncmaxIm(IXmlDocument document) : base(document)
		{
		}

		public CncmaxIm(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
