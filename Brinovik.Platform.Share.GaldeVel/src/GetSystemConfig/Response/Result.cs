/*
 * Concrete Result type that adds no members and forwards each of its three constructors, with any
 * document and parent given, to ResultBase.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response {
	[System.Serializable]
	public class Result : ResultBase {
		//
		//初始化一个新Document
		//
		public Result() 
			: base() {
		}
		
		//
		//将所有Document统一
		//
		public Result(Kumaraji.Xml.Stxd.IXmlDocument document) 
			: base(document) {
		}
		
		//
		//将所有Document和Parent统一
		//
		public Result(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) 
			: base(document, parent) {
		}
    }
}
