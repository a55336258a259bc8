using System;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoUpload.Request
{
	#region RoamingInfos
	/// <summary>
	/// id
	/// </summary>
	/// <seealso cref="RoamingInfosBase" />
	/// <stereotype>vObject</stereotype>
	[Serializable]
  public class RoamingInfos : 
		RoamingInfosBase
  {
		#region Constants
		#endregion
    
		#region Class Members
		#endregion
		#region Constructors
    /// <summary>Default constructor.</summary>
    public RoamingInfos() 
    {
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    public RoamingInfos(IXmlDocument document) :
			base(document)
    {
    }
		
    /// <summary>Constructor.</summary>
    /// <param name="document">The player may be null.</param>
    /// <param name="parent">The containter may be null.</param>
    public RoamingInfos(IXmlDocument document, IXmlNode parent) :
			base(document, parent)
   {
   }
		#endregion
  }
	#endregion
}
