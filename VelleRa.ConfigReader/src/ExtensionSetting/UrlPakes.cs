/*
 * Concrete temporary page packing node that adds nothing itself; its constructors forward the
 * document and optional parent to UrlPakesBase, which parses and writes the pake items.
 */
#pragma warning disable 1591

namespace VelleRa.ConfigReader.ExtensionSetting {
	using System;
	using Kumaraji.Xml.Stxd;
	
	
	/// <summary>
	/// 
///        临时页面打包
///      
	/// </summary>
	[System.SerializableAttribute()]
	public class UrlPakes : UrlPakesBase {
		
		/// <summary>
		/// UrlPakes Constructor
		/// </summary>
		public UrlPakes() {
		}
		
		public UrlPakes(IXmlDocument document) : 
				base(document) {
		}
		
		public UrlPakes(IXmlDocument document, IXmlNode parent) : 
				base(document, parent) {
		}
	}
}

#pragma warning restore 1591
