using System;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetSubscriptionUrl.Request {
  #region Types

	// Constants: XmlNodeNameBase
	public abstract class XmlNodeNameBase {
		// request
    public const string Request = "request";
		// client
    public const string Client = "client";
		// subscription
    public const string Subscription = "subscription";

		#region Constructor

		// Constructor
		protected XmlNodeNameBase() {
		}

		#endregion
	}

	// Constants: XmlNodeName
	[Serializable]
	public class XmlNodeName : XmlNodeNameBase {
		#region Constructor

		// Constructor
		public XmlNodeName() {
		}

		#endregion
	}

  #endregion
}
