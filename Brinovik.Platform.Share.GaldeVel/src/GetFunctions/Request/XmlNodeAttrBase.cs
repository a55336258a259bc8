/*
 * Declares the attribute names of the GetFunctions request XML as public string constants, each
 * holding the literal hyphenated name.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Request
{
    /// <summary>
    /// XML文档中的属性名称表。
    /// 本类型由代码生成工具生成。
    /// </summary>
    public abstract class XmlNodeAttrBase
    {
		public const string EditionType = "edition-type";
		public const string Version = "version";
		public const string Region = "region";
		public const string EndpointId = "endpoint-id";
		public const string Type = "type";

    }
}
