using System;

namespace VelleRa.Common
{
    /// <summary>
    /// State of the dial-up connection, named one way by the dialer and the settings reader
    /// (Idle, Connecting, Connected, ...) and another by the tray and menus (Dialing, Dialed,
    /// PPPoEConnected, ...); names of one state have one value.
    /// </summary>
    [Serializable]
    public enum DialConnectionState
    {
        Idle = 0,
        DisConnected = Idle,
        Disconnected = Idle,

        Connecting = 1,
        Dialing = Connecting,

        Connected = 2,
        Dialed = Connected,
        WanConnected = Connected,
        PPPoEConnected = Connected,

        Failed = 3,
        Invalid = 4,
    }

    /// <summary>
    /// Why the sign-in dialog is shown: on its own (None), or for a page that waits for the
    /// dialog's outcome (Firstlogon; the single sign-on page sends it as Brinovik).
    /// </summary>
    [Serializable]
    public enum LogonType
    {
        None = 0,
        Firstlogon = 1,
        Brinovik = Firstlogon,
    }

    /// <summary>
    /// How a page is refreshed; the value is the browser engine's refresh level (0 normal,
    /// 3 reload everything from the server).
    /// </summary>
    [Serializable]
    public enum RefreshType
    {
        Normal = 0,
        NoCache = 3,
        RealRefresh = 3,
    }

    /// <summary>
    /// Event ids raised by the settings managers.
    /// </summary>
    public enum AppEventType
    {
        /// <summary>The online-time reminder settings changed.</summary>
        SidebarUpdate = 14101,
    }
}
