using System;



namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Request
{
    /// <summary>
    /// XML文档中的属性名称表。
    /// 本类型由代码生成工具生成。
    /// </summary>
    [Serializable()]
	public class XmlNodeAttr : XmlNodeAttrBase
    {
	}
}
