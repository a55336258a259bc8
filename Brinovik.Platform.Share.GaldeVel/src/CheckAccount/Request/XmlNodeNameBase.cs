/*
 * Collects the check-account request's element names as constants: the request root and its
 * user-account child, the latter also being the default name UserAccountBase uses when none is
 * given.
 */
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.CheckAccount.Request
{
	/// <summary>
	/// 节点命名
	/// </summary>
	public abstract class XmlNodeNameBase
	{

        /// <summary>
        /// request节点
        /// </summary>
		public const string Request = "request";

		/// <summary>
		/// user-account节点
		/// </summary>
		public const string UserAccount = "user-account";


        #region Constructors
        protected XmlNodeNameBase()
		{
		}

        #endregion //End of Constructors

        #region Utils
        #endregion
    }
}
