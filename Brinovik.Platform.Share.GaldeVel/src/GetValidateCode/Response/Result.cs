/*
 * Instantiable root of the validate-code response: it adds no members and hands each constructor's
 * document and parent to ResultBase.
 */
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetValidateCode.Response
{
	/// <summary>
	/// 验证码根节点，对应XML：response
	/// </summary>
	[System.Serializable]
	public class Result : ResultBase
	{
		#region Constructors
		public Result()
		{
		}

		public Result(IXmlDocument document):base(document)
		{
		}

		public Result(IXmlDocument document, IXmlNode parent):base(document, parent)
		{
		}
		#endregion //End of Constructors
	}
}
