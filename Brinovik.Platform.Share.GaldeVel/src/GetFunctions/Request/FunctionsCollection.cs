/*
 * Concrete <functions-collection> request node; its one parameterless constructor leaves all setup
 * to FunctionsCollectionBase.
 */
using System;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Request
{
	/// <summary>
	/// XmlNode object: <functions-collection>
	/// </summary>
	[Serializable]
	public class FunctionsCollection : FunctionsCollectionBase
	{
		public FunctionsCollection() : base() {}
	}
}
