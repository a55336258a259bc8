/*
 * Instantiable validate-code response node: it adds no members and forwards each constructor's
 * document and parent to ValidateCodeBase, as ResultBase does when parsing.
 */
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetValidateCode.Response
{
	/// <summary>
	/// 验证码一级节点 对应于：response/validate-code 数据
	/// </summary>
	[System.Serializable]
	public class ValidateCode : ValidateCodeBase
	{
		#region Constructors
		public ValidateCode()
		{
		}

		public ValidateCode(IXmlDocument document):base(document)
		{
		}

		public ValidateCode(IXmlDocument document, IXmlNode parent):base(document, parent)
		{
		}
		#endregion //End of Constructors
	}
}
