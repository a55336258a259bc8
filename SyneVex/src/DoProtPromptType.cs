namespace SyneVex
{
    /// <summary>
    /// Which question ExitPromptDlg asks: quitting the client (1) or closing all tabs (2).
    /// </summary>
    internal enum DoProtPromptType
    {
        ExitPrompt = 1,
        CloseAllTabsPrompt = 2
    }
}
