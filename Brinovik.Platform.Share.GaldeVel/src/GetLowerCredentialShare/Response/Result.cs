/*
 * Serializable concrete subclass of ResultBase whose three constructors pass the optional document
 * and parent straight to the matching base constructors.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetLowerCredentialShare.Response
{
	/// <summary>
	/// Result 的摘要说明。
	/// </summary>
	[System.SerializableAttribute()]
	public class Result: ResultBase
	{
		#region Constructors

		public Result()
		{}

		public Result(IXmlDocument document) : base(document)
		{}

		public Result(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{}
		#endregion
	}
}
