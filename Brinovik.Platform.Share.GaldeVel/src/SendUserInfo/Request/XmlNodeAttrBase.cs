#pragma warning disable 1591

namespace Brinovik.Platform.Share.GaldeVel.SendUserInfo.Request
{
	using System;
	
	/// <summary>
	/// Class XmlNodeAttrBase.
	/// </summary>
	public abstract class XmlNodeAttrBase
	{
		#region Const fields
        /// <summary>
        /// Constant for user-id
        /// </summary>
		public const string UserId = "user-id";

        /// <summary>
        /// Constant for user-name
        /// </summary>
		public const string UserName = "user-name";

        /// <summary>
        /// Constant for edition-type
        /// </summary>
		public const string EditionType = "edition-type";

        /// <summary>
        /// Constant for region-code
        /// </summary>
		public const string RegionCode = "region-code";

        /// <summary>
        /// Constant for adsl-account
        /// </summary>
		public const string AdslAccount = "adsl-account";

        /// <summary>
        /// Constant for version
        /// </summary>
		public const string Version = "version";

        /// <summary>
        /// Constant for endpoint-id
        /// </summary>
		public const string EndpointId = "endpoint-id";

        /// <summary>
        /// Constant for count
        /// </summary>
		public const string Count = "count";

        /// <summary>
        /// Constant for begin-time
        /// </summary>
		public const string BeginTime = "begin-time";

        /// <summary>
        /// Constant for end-time
        /// </summary>
		public const string EndTime = "end-time";
        #endregion
	}
}
