/*
 * Concrete result type adding nothing to ResultBase; its constructors pass document and parent
 * straight through.
 */
namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response
{
	using System;
	using Kumaraji.Xml.Stxd;

	[Serializable]
	public class Result: ResultBase
	{
		public Result()
		{
		}
		
		public Result(IXmlDocument document): base(document)
		{
		}
		
		public Result(IXmlDocument document, IXmlNode parent): base(document, parent)
		{
		}
	}
}
