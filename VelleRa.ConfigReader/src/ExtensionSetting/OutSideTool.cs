/*
 * Concrete external toolbar setting node with no behaviour of its own; its constructors build it
 * empty, with a document, or with a document and parent, forwarding both to OutSideToolBase.
 */
#pragma warning disable 1591

namespace VelleRa.ConfigReader.ExtensionSetting {
	using System;
	using Kumaraji.Xml.Stxd;
	
	
	/// <summary>
	/// 
///        外部工具栏设置
///        
///      
	/// </summary>
	[System.SerializableAttribute()]
	public class OutSideTool : OutSideToolBase {
		
		/// <summary>
		/// OutSideTool Constructor
		/// </summary>
		public OutSideTool() {
		}
		
		public OutSideTool(IXmlDocument document) : 
				base(document) {
		}
		
		public OutSideTool(IXmlDocument document, IXmlNode parent) : 
				base(document, parent) {
		}
	}
}

#pragma warning restore 1591
