/*
 * Concrete, directly creatable browser history setting node; it adds no behaviour, and each
 * constructor passes the owning document and optional parent straight to BrowserHistroyBase.
 */
#pragma warning disable 1591

namespace VelleRa.ApplySetting {
	using System;
	using Kumaraji.Xml.Stxd;
	
	
	/// <summary>
	/// 浏览器历史记录配置
	///  
	/// </summary>
	[System.SerializableAttribute()]
	public class BrowserHistroy : BrowserHistroyBase {
		
		/// <summary>
		/// BrowserHistroy Constructor
		/// </summary>
		public BrowserHistroy() {
		}
		
		public BrowserHistroy(IXmlDocument document) : 
				base(document) {
		}
		
		public BrowserHistroy(IXmlDocument document, IXmlNode parent) : 
				base(document, parent) {
		}
	}
}

#pragma warning restore 1591
