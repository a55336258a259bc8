#pragma warning disable 1591

namespace VelleRa.ExtensionSetting {
	using System;
	using Kumaraji.Xml.Stxd;
	
	
	/// <summary>
	/// 
///      VelleRa.Home.pg.xml的根节点
///      
	/// </summary>
	[System.SerializableAttribute()]
	public class Configuration : ConfigurationBase {
		
		/// <summary>
		/// Configuration Constructor
		/// </summary>
		public Configuration() {
		}
		
		/// <summary>
		/// This class adds nothing to ConfigurationBase. Its constructors pass document and parent
		/// through unchanged.
		/// </summary>
		public Configuration(IXmlDocument document) : 
				base(document) {
		}
		
		public Configuration(IXmlDocument document, IXmlNode parent) : 
				base(document, parent) {
		}
	}
}

#pragma warning restore 1591
