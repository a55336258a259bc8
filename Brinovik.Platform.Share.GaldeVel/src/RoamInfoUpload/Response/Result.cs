/*
 * Concrete upload-side Result; its constructors forward to ResultBase, whose parameterless form
 * makes the object its own owner document.
 */
using System;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Response
{
	/// <summary>
	/// XmlObject data Result
	/// </summary>
    [Serializable]
	public class Result : ResultBase
	{
        public Result() : base() { }
        public Result(IXmlDocument document) : base(document) { }
        public Result(IXmlDocument document, IXmlNode parent)
            : base(document, parent) { }
	}
}
