/*
 * Name of the code attribute carried by the response's result element.
 */
namespace Brinovik.Platform.Share.GaldeVel.SetAccountPassword.Response
{
    public abstract class XmlNodeAttrBase
    {
        #region èÛë‘Ç¬ÇÒÇÒ ê√ìIíËêîÇÃíËã`
        public const string Code = "code";
        #endregion

        #region XmlNodeAttrBase ÇÃÇ‹Ç∆Ç›åˆí†ñÒåæ

        protected XmlNodeAttrBase()
        {

        }
        #endregion
    }
}
