using System;
using System.Xml.XPath;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Response
{
	///<summary>
	///Represents the <functions /> variable.
	///</summary>
	[Serializable]
	public class  FunctionsCollection : FunctionsCollectionBase
	{
		//
		// Constructors
		//
		public FunctionsCollection()
		{
		}
	}
}
