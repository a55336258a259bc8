/*
 * Element names for the request: the request root and its user-account child, whose default name
 * UserAccountBase uses.
 */
namespace Brinovik.Platform.Share.GaldeVel.SetAccountPassword.Request
{
    public abstract class XmlNodeNameBase
    {
        #region èÛë‘Ç¬ÇÒÇÒ ê√ìIíËêîÇÃíËã`
        public const string Request = "request";
        public const string UserAccount = "user-account";

        #endregion

        #region XmlNodeNameBase ÇÃÇ‹Ç∆Ç›åˆí†ñÒåæ

        protected XmlNodeNameBase()
        {

        }
        #endregion
    }
}
