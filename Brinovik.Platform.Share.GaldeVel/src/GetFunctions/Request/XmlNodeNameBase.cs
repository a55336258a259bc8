/*
 * Declares the element names of the GetFunctions request XML as string constants: request, client,
 * functions and function.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Request
{
    /// <summary>
    /// XML文档中的节点名称表。
    /// 本类型由代码生成工具生成。
    /// </summary>
    public abstract class XmlNodeNameBase
    {
		// 节点。
		public const string Request = "request";
		public const string Client = "client";
		public const string Functions = "functions";
		public const string Function = "function";

    }
}
