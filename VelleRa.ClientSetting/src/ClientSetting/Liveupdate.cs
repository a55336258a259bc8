/*
 * Concrete liveupdate node; LiveupdateBase does all XML parsing and writing, and these
 * constructors only forward document and parent.
 */
using System;
using Kumaraji.Xml.Stxd;


namespace VelleRa.ClientSetting {
	[Serializable]
	public class Liveupdate : LiveupdateBase
	{

		//	Constructors
		public Liveupdate() {
		}


		public Liveupdate(IXmlDocument document) : base(document)
		{
		}


		/// <summary>
		/// ConfigurationBase uses this overload when it reads a liveupdate child, passing itself as
		/// the parent.
		/// </summary>
		public Liveupdate(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}


		
	}
}
