namespace VelleRa.CustomSetting
{
    /// <summary>
    /// Values of ToolbarToolItem.Type, as CustomSettingMgr writes them: 0 client tools,
    /// 1 pushed tools, 2 tools the user added (the same order as ToolType).
    /// </summary>
    public enum ToolbarToolType
    {
        ClientTools = 0,
        Pushing = 1,
        OutSideTool = 2
    }

    /// <summary>
    /// Values of StatusbarToolItem.Type: 0 the client's own buttons, 2 tools the user added.
    /// </summary>
    public static class StatusbarToolItemType
    {
        public const int ClientTool = 0;
        public const int OutTool = 2;
    }
}
