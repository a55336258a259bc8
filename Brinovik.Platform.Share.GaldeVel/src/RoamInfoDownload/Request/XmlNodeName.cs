using System;

namespace Brinovik.Platform.Share.GaldeVel.RoamInfoDownload.Request
{
	//------------------------------------------------------------------------------
	/// <summary>
	/// Class definition for XmlNodeName.
	/// </summary>
	//------------------------------------------------------------------------------
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase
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
		public XmlNodeName()
		{
		}
		#endregion
	}
}
