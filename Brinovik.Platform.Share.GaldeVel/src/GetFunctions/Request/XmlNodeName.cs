namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Request
{
    /// <summary>
    /// XML文档中的节点名称表。
    /// 本类型由代码生成工具生成。
    /// </summary>
    [System.Serializable()]
	public class XmlNodeName : XmlNodeNameBase
    {
	}
}
