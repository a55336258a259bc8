/*
 * Enumerations used by the popup blocker: the bits of new-window flags, the outcome of a block
 * decision, and kinds of window event and ready state.
 */
using System;

namespace SyneVex
{
    /// <summary>
    /// Bits of a new-window request's flags. IsBlock3 tests UserInited, UserFirstInited,
    /// OverrideKey and HtmlDialog.
    /// </summary>
    [Flags]
    public enum NewWindowFlag : int
    {
        None = 0,
        Unloading = 1,
        UserInited = 2,
        UserFirstInited = 4,
        OverrideKey = 8,
        ShowHelp = 16,
        HtmlDialog = 32,
        FromProxy = 64,
    }

    public enum NewWindowType
    {
        None,
        NewWindow,
        NewWindow2,
        NewWindow3
    }

    /// <summary>
    /// None means no rule decided. The Block values mark a blocked request, and InTab and Compact
    /// open the window in a tab or a compact popup.
    /// </summary>
    public enum BlockType
    {
        None,
        BlockInTab,
        BlockCompact,
        InTab,
        Compact,
    }

    public enum tagREADYSTATE
    {
        READYSTATE_UNINITIALIZED,
        READYSTATE_LOADING,
        READYSTATE_LOADED,
        READYSTATE_INTERACTIVE,
        READYSTATE_COMPLETE,
    }
}
