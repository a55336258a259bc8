namespace Brinovik.Platform.Share.GaldeVel.GetSystemConfig.Response
{
	using System.Xml;

	using Kumaraji.Xml.Stxd;

	/// <summary>
	/// SubscribeSeqNoQueryService 用于将 Xml 代码映射到一个 .Net 类的类型.<br />
	/// 根据 Xml 代码元素 subscribe-seq-no-query-service 自动生成.<br />
	/// </summary>
	/// <remarks>
	/// SchemaFile = ..\Schema\request.xsd<br />
	/// XmlElement XPath = subscribe-seq-no-query-service<br />
	/// XmlType name=subscribe-seq-no-query-service<br />
	/// attr name=""<br />
	/// </remarks>
	[System.Serializable]
	public class SubscribeSeqNoQueryService : SubscribeSeqNoQueryServiceBase
	{
	/// <summary>
	/// For top-level use: the object becomes its own document.
	/// </summary>
	public SubscribeSeqNoQueryService()
		:base()
	{
	}
	public SubscribeSeqNoQueryService(IXmlDocument document)
		:base(document)
	{
	}

	/// <summary>
	/// For use nested under another node, sharing that node's document.
	/// </summary>
	public SubscribeSeqNoQueryService(IXmlDocument document, IXmlNode parent)
		:base(document, parent)
	{
	}
	}
}
