using System;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetFunctions.Request
{
	#region Functions
	/// <summary>
	/// 域
	/// </summary>
	/// <seealso cref="Function" />
	/// <stereotype>vObject</stereotype>
	[Serializable]
  public class Functions : 
		FunctionsBase
  {
		#region Constants
		#endregion
    
		#region Class Members
		#endregion
		#region Constructors
    /// <summary>Default constructor.</summary>
    public Functions() 
    {
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    public Functions(IXmlDocument document) :
			base(document)
    {
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    /// <param name="parent">The containter may be null.</param>
    public Functions(IXmlDocument document, IXmlNode parent) :
			base(document, parent)
   {
   }
		#endregion
  }
	#endregion
}
