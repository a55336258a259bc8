/*
 * Holds an alias name and a web URL in public fields, which both start as null until a caller
 * assigns them.
 */
namespace VelleRa.ConfigReader
{
    public class AliasInformation
    {
        public string AliasName;
        public string WebUrl;

        #region Ctor
        public AliasInformation()
        {
            AliasName = null;
            WebUrl = null;
        } // AliasInformation()
        #endregion
    } // class AliasInformation
} // namespace VelleRa.ConfigReader
