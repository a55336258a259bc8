/*
 * Instantiable form of the infomations element model; each constructor only forwards the owning
 * document and parent to the base class.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Request
{
	/// <summary>
	/// Infomations 的摘要说明。
	/// </summary>
	[Serializable]
	public class Infomations : InfomationsBase
	{
		public Infomations()
		{
		}

		public Infomations(IXmlDocument document) : base(document)
		{
		}

		public Infomations(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
