using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendInvalidPaymentInfo.Response
{
	/// <summary>
	/// Represents the strong-typed schema element Result.
	/// </summary>
	[Serializable]
	public class Result : ResultBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Result"/> class.
		/// </summary>
		public Result()
		{
		}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="Result"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		public Result(IXmlDocument document) : base(document)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Result"/> class.
		/// </summary>
		/// <param name="document">The owner document.</param>
		/// <param name="parent">The parent node.</param>
		public Result(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
