namespace VelleRa
{
    /// <summary>
    /// The pages of the settings dialog, passed as "page" with CONFIG_USER_SETTING
    /// (ClientConfigUIMgr.ShowSettingDialog). Network is the dialer's name of the ADSL page.
    /// </summary>
    public enum ConfigSettingDialogPage
    {
        GeneralSetting,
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
        Network = AdslSetting
    }
}
