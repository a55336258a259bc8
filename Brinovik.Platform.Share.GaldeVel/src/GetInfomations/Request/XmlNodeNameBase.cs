/*
 * Declares the six element names of the GetInfomations request XML as string constants, each
 * holding the literal lowercase, hyphen-separated name from the markup.
 */
namespace Brinovik.Platform.Share.GaldeVel.GetInfomations.Request
{
    #region Class::XmlNodeNameBase

    public abstract class XmlNodeNameBase
    {
        public const string Request = "request";
        public const string Client = "client";
        public const string Infomations = "infomations";
        public const string SideWindowInfos = "side-window-infos";
        public const string StatusBarInfos = "status-bar-infos";
        public const string IconTrayInfos = "icon-tray-infos";
    }
    #endregion
}
