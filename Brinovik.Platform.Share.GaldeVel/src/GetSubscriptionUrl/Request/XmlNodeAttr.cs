using System;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Request {
  #region Types

	// Constants: XmlNodeAttrBase
	public abstract class XmlNodeAttrBase {
		// region-code
    public const string RegionCode = "region-code";
		// payment-type
    public const string PaymentType = "payment-type";
		// seq-no
    public const string SeqNo = "seq-no";
		// prod-code
    public const string ProdCode = "prod-code";
		// prod-count
    public const string ProdCount = "prod-count";
		// cpru
    public const string Cpru = "cpru";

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
