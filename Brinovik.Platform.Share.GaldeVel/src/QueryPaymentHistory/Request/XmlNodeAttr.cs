using System;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentHistory.Request {
  #region Types

	// Constants: XmlNodeAttrBase
	public abstract class XmlNodeAttrBase {
		// start-time
    public const string StartTime = "start-time";
		// end-time
    public const string EndTime = "end-time";

		#region Constructor

		// Constructor
		protected XmlNodeAttrBase() {
		}

		#endregion
	}

	// Constants: XmlNodeAttr
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase {
		#region Constructor

		// Constructor
		public XmlNodeAttr() {
		}

		#endregion
	}

  #endregion
}
