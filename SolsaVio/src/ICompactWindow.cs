/*
 * Describes a top-level window on top of IControl, with form-style settings, a dialog result and
 * lifecycle events. Menu and the accept and cancel buttons use the library's own interfaces
 * instead of WinForms classes, and children are added through AddChild as IControl values.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SolsaVio
{
    public interface ICompactWindow : IControl
    {
        bool AllowTransparency { get; set; }

        bool HelpButton { get; set; }

        Icon Icon { get; set; }

        bool KeyPreview { get; set; }

        bool MaximizeBox { get; set; }

        IMainMenu Menu { get; set; }

        bool MinimizeBox { get; set; }

        double Opacity { get; set; }

        Rectangle RestoreBounds { get; }

        bool ShowIcon { get; set; }

        bool ShowInTaskbar { get; set; }

        FormStartPosition StartPosition { get; set; }

        bool TopLevel { get; set; }

        bool TopMost { get; set; }

        bool EnableResize { get; set; }

        FormWindowState WindowState { get; set; }

        DialogResult DialogResult { get; set; }

        /// <summary>
        /// AcceptButton and CancelButton take IButton values, so any button assigned here must
        /// implement that interface.
        /// </summary>
        IButton AcceptButton { get; set; }

        IButton CancelButton { get; set; }

        event EventHandler Activated;
        event EventHandler Closed;
        event CancelEventHandler Closing;
        event EventHandler Deactivate;
        event FormClosedEventHandler FormClosed;
        event FormClosingEventHandler FormClosing;
        event CancelEventHandler HelpButtonClicked;
        event EventHandler Load;
        event EventHandler Shown;
        event EventHandler CloseButtonClicked;

        void Activate();
        void Close();
        DialogResult ShowDialog();
        /// <summary>
        /// The second overload takes an IControl where the WinForms form method takes an owner
        /// window.
        /// </summary>
        DialogResult ShowDialog(IControl c);

        void SetTheme();
        void AddChild(IControl control);
    }
}
