/*
 * Tray icon contract with the members of the WinForms NotifyIcon, except that its menu is this
 * layer's IContextMenu. It does not extend IControl, so it declares its own Name and Dispose.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace SolsaVio
{
    public interface INotifyIcon
    {
        ToolTipIcon BalloonTipIcon
        { get; set; }
        string BalloonTipText
        { get; set; }
        string BalloonTipTitle
        { get; set; }
        IContextMenu ContextMenu
        { get; set; }
        Icon Icon
        { get; set; }
        object Tag
        { get; set; }
        string Text
        {get;set ;}
        bool Visible
        { get; set; }
         event EventHandler BalloonTipClicked;
        event EventHandler BalloonTipClosed;
        event EventHandler BalloonTipShown;
        event EventHandler Click;
        event EventHandler DoubleClick;

        event MouseEventHandler MouseClick;
        event MouseEventHandler MouseDoubleClick;
        event MouseEventHandler MouseDown;
        event MouseEventHandler MouseMove;
        event MouseEventHandler MouseUp;
        void Dispose();
        /// <summary>
        /// The one-argument overload shows the current BalloonTipTitle, BalloonTipText and
        /// BalloonTipIcon. The four-argument overload passes them with each call.
        /// </summary>
        void ShowBalloonTip(int timeout);
        void ShowBalloonTip(int timeout, string tipTitle, string tipText, ToolTipIcon tipIcon);
        string Name
        { get; set; }
    }
}
