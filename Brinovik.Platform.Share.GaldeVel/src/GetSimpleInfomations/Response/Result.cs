/*
 * Instantiable form of the result response model; each constructor only forwards to the matching
 * base constructor.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSimpleInfomations.Response
{
	/// <summary>
	/// Result 的摘要说明。
	/// </summary>
	[Serializable]
	public class Result : ResultBase
	{
		public Result()
		{
		}

		public Result(IXmlDocument document) : base(document)
		{
		}

		public Result(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
