/*
 * Declares the single attribute name, code, for the ModifyAccountName response XML.
 */
namespace Brinovik.Platform.Share.GaldeVel.ModifyAccountName.Response
{
    /// <summary>
    /// XML文档中的属性名称表。
    /// 本类型由代码生成工具生成。
    /// </summary>
    public abstract class XmlNodeAttrBase
    {
		public const string Code = "code";

    }
}
