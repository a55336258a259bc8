/*
 * Name of the result element that forms the root of the response.
 */
namespace Brinovik.Platform.Share.GaldeVel.SetAccountPassword.Response
{
    public abstract class XmlNodeNameBase
    {
        #region èÛë‘Ç¬ÇÒÇÒ ê√ìIíËêîÇÃíËã`
        public const string Result = "result";
        #endregion

        #region XmlNodeNameBase ÇÃÇ‹Ç∆Ç›åˆí†ñÒåæ

        protected XmlNodeNameBase()
        {

        }
        #endregion
    }
}
