/*
 * Main window contract that copies the WinForms Form members used here and adds its own state.
 * That state covers tool view, full screen with its change event, main-menu visibility,
 * ShowHideFavBar, theming and RestoreWindowState. OpenHolder and CloseHolder pass CancelEventArgs,
 * so a handler can cancel them.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
namespace SolsaVio
{
    public interface IMainWindow:IControl 
    {
        bool AllowTransparency
        { get; set; }
        bool HelpButton
        { get; set; }
        bool EnableResize
        { get; set; }
        Icon Icon 
        {get;set ;} 
        bool KeyPreview 
        { get; set; }
        IMenuStrip MainMenuStrip
        { get; set; }
        bool MaximizeBox 
        { get; set; }
        IMainMenu Menu
        { get; set; }
        bool MinimizeBox 
        { get; set; }
        /// <summary>
        /// Opacity is a fraction, as on the WinForms Form: 1.0 is opaque and 0.0 is invisible.
        /// </summary>
        double Opacity
        { get; set; }
        Rectangle RestoreBounds
        { get; }
        bool ShowIcon
        { get; set; }
        bool ShowInTaskbar
        { get; set; }
        FormStartPosition StartPosition
        { get; set; }
        bool TopLevel
        { get; set; }
        bool TopMost
        { get; set; }
        FormWindowState WindowState
        { get; set; }
        void StretchWindow();
        bool IsInToolView
        {
            get; set ;
        }
        bool FullScreen
        { 
            get;set;
        }
        event EventHandler Activated;
        event EventHandler Closed;
        /// <summary>
        /// Both the older Closing/Closed pair and FormClosing/FormClosed are declared.
        /// FormClosingEventArgs also carry the close reason.
        /// </summary>
        event CancelEventHandler Closing;
        event EventHandler Deactivate;
        event FormClosedEventHandler FormClosed;
        event FormClosingEventHandler FormClosing;
        event CancelEventHandler HelpButtonClicked;
        event EventHandler Load;
        event EventHandler Shown;
        event EventHandler FullScreenStateChanged;
        event EventHandler<CancelEventArgs> OpenHolder;
        event EventHandler<CancelEventArgs> CloseHolder;
        event EventHandler ResizeBegin;
        event EventHandler ResizeEnd;
        void Activate();
        /// <summary>
        /// Owned forms are passed as IControl rather than Form, so callers never need the concrete
        /// window type.
        /// </summary>
        void AddOwnedForm(IControl ownedForm);
        void Close();
        void RemoveOwnedForm(IControl ownedForm);
        void SetTheme();
        void AddChild(IControl control);
        void ShowHideMainMenu(bool bShow);
        void ShowHideFavBar(bool bShow);
        void RestoreWindowState();
    }
}
