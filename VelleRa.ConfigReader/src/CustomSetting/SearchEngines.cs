/*
 * Concrete search engine setting node with no added behaviour; each constructor forwards the
 * document and optional parent to SearchEnginesBase, which handles the current-searchengine
 * attribute.
 */
#pragma warning disable 1591

namespace VelleRa.ConfigReader.CustomSetting {
	using System;
	using Kumaraji.Xml.Stxd;
	
	
	/// <summary>
	/// 搜索引擎配置
	/// </summary>
	[System.SerializableAttribute()]
	public class SearchEngines : SearchEnginesBase {
		
		/// <summary>
		/// SearchEngines Constructor
		/// </summary>
		public SearchEngines() {
		}
		
		public SearchEngines(IXmlDocument document) : 
				base(document) {
		}
		
		public SearchEngines(IXmlDocument document, IXmlNode parent) : 
				base(document, parent) {
		}
	}
}

#pragma warning restore 1591
