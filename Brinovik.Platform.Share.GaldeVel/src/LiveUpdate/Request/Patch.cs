/*
 * Concrete Patch that adds nothing to PatchBase. Its constructors forward the document and parent,
 * so a patch element's attributes and children are handled only by PatchBase's overridable hooks.
 */
#region Using Directives

using System;
using Kumaraji.Xml.Stxd;

#endregion

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Request
{	
	///-----------------------------------------------------
	/// <summary>
	///    Class <code>Patch</code>
	/// </summary>
	///-----------------------------------------------------
	[Serializable()]
	public class Patch : PatchBase
	{

		#region Instance Members

		#region Constructors

		public Patch() : base()
		{
		}

		public Patch( IXmlDocument document ) : base( document )
		{
		}

		public Patch( IXmlDocument document, IXmlNode parent ) : base( document, parent )
		{
		}

		#endregion

		#endregion
	}
}
