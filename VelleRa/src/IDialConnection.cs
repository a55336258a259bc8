/*
 * Describes one dial-up connection: its account and password, address, type, state and statistics,
 * events raised as its state changes, and calls to connect, hang up, refresh, set its entry and
 * show the entry dialog.
 */
using System;
using VelleRa.Common;

namespace VelleRa
{
    public interface IDialConnection
    {
        string Ip { get; }
        string Account { get; set; }
        string Password { get; set; }
        ConnectionType ConnType { get; }
        DialConnectionState ConnStatus { get; }
        ConncetionStatistics ConnStatistics { get; }
        event EventHandler<RasDialNotifyEventArgs> StateChanged;
        event EventHandler<RasDialNotifyEventArgs> Connected;
        event EventHandler<RasDialNotifyEventArgs> Disconnected;
        int Connect();
        void HangUp();
        void Refresh();
        int SetEntry();
        bool CheckConnection();
        void ShowEntryDlg(string entryName);
    }
}
