/*
 * Concrete ResultBase; the parameterless constructor still runs the base one, which makes the
 * result its own document.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RetrieveAccountPassword.Response
{
	[Serializable]
	public class Result : ResultBase
	{
		public Result()
		{}


		public Result(IXmlDocument document) : base(document)
		{}


		public Result(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{}
	}
}
