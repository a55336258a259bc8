namespace VelleRa.Common
{
    /// <summary>
    /// How a plug-in's status-bar label shows: plain text, or a link to its LinkUrl.
    /// </summary>
    public enum ExtensionLabelType
    {
        Text,
        Link
    }

    /// <summary>
    /// How a plug-in's menu item shows: a plain item, an item that checks on click, or a separator.
    /// </summary>
    public enum ExtensionMenuType
    {
        Normal,
        Check,
        Separator
    }

    /// <summary>
    /// Which bar of the browser window a plug-in's tool button goes on.
    /// </summary>
    public enum ExtensionButtonType
    {
        MainToolBar,
        BrowserToolBar
    }
}
