using System;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetLowerCredentialShare.Response
{
	#region Error
	/// <summary>
	/// 为错误名称的属性。
	/// </summary>
	/// <seealso cref="ErrorBase" />
	/// <stereotype>vObject</stereotype>
	[Serializable]
  public class Error : 
		ErrorBase
  {
		#region Constants
		#endregion
    
		#region Class Members
		#endregion
		#region Constructors
    /// <summary>Default constructor.</summary>
    public Error() 
    {
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    public Error(IXmlDocument document) :
			base(document)
    {
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    /// <param name="parent">The containter may be null.</param>
    public Error(IXmlDocument document, IXmlNode parent) :
			base(document, parent)
   {
   }
		#endregion
  }
	#endregion
}
