using System;

namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionRelationByUser.Response
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for XmlNodeAttr.
	/// </summary>
	//------------------------------------------------------------------------------
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		//--------------------------------------------------------------------------
		// Members
		//--------------------------------------------------------------------------
		#region Members
		#endregion

		//--------------------------------------------------------------------------
		// Properties
		//--------------------------------------------------------------------------
		#region Properties
		#endregion
		
		//--------------------------------------------------------------------------
		// Class-level methods
		//--------------------------------------------------------------------------
		#region Methods
		public XmlNodeAttr()
		{
		}
		#endregion
	}
}
