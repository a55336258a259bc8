namespace VelleRa
{
    /// <summary>
    /// Mouse gestures that can be bound to a function. ApplySettingMgr and DefaultSetting keep one
    /// mouse-move entry per member, in this order, indexed by the member's value.
    /// </summary>
    public enum MouseMoveAct
    {
        Up,
        Down,
        Left,
        Right
    }

    /// <summary>
    /// What a mouse gesture does; stored by name in the mouse-move entry's function attribute.
    /// </summary>
    public enum MouseFunction
    {
        Back,
        Forward,
        Refresh,
        CloseTab
    }
}
