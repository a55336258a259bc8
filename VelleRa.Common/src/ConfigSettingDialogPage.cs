using System;

namespace VelleRa.Common
{
    /// <summary>
    /// The page the settings dialog (command 13001, argument "page") opens on, in the order of its
    /// page list. The dialer's Property button asks for Network, which is the ADSL page; a page the
    /// dialog does not create (RssPage) opens the general page.
    /// </summary>
    [Serializable]
    public enum ConfigSettingDialogPage
    {
        GeneralSetting = 0,
        StartSetting,
        BrowserShortCutKeySetting,
        UrlPakeSetting,
        ToolsSetting,
        ScreenSetting,
        SafeSetting,
        ShortCutKeySetting,
        AdslSetting,
        OtherSetting,
        DataRoamSetting,
        SkinSetting,
        RssPage,

        Network = AdslSetting,
    }
}
