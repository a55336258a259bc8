/*
 * Attribute names of the user-account request element, matching the strings that UserAccountBase
 * reads and writes.
 */
namespace Brinovik.Platform.Share.GaldeVel.SetAccountPassword.Request
{
    public abstract class XmlNodeAttrBase
    {
        #region èÛë‘Ç¬ÇÒÇÒ ê√ìIíËêîÇÃíËã`
        public const string Name = "name";
        public const string ActivateCode = "activate-code";
        public const string Password = "password";
        #endregion

        #region XmlNodeAttrBase ÇÃÇ‹Ç∆Ç›åˆí†ñÒåæ

        protected XmlNodeAttrBase()
        {

        }
        #endregion
    }
}
