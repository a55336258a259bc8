#pragma warning disable 1591

namespace Brinovik.Platform.Share.GaldeVel.SendUserInfo.Request
{
	using System.Xml.Serialization;
	
	/// <summary>
	/// Class XmlNodeNameBase.
	/// </summary>
	public abstract class XmlNodeNameBase
	{
		#region Const fields
        /// <summary>
        /// Constant for request
        /// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Request")]
		public const string Request = "request";

        /// <summary>
        /// Constant for user-account
        /// </summary>
        public const string UserAccount = "user-account";
        #endregion
	}
}
