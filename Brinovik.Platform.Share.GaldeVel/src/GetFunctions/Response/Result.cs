/*
 * Concrete result type with no members of its own; its three constructors just forward to
 * ResultBase, where parsing happens.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Response
{
	[Serializable()]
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
