/*
 * Concrete element type with no members of its own. Each of its constructors only passes an
 * optional document and parent node on to the matching FunctionBase constructor.
 */
using System;
using System.Xml.XPath;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Response
{
	///<summary>
	///Represents the <function /> variable.
	///</summary>
	[Serializable]
	public class Function : FunctionBase
	{

		//
		// Constructors
		//
		public Function()
		{
		}
		
		public Function(IXmlDocument document) : base(document)
		{
		}
		
		public Function(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
	}
}
