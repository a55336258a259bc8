/*
 * Adds the state of one menu entry to the menu contract: check and radio marks, Enabled, Visible,
 * position Index, Shortcut, and Click, Popup and Select events. Because it extends IMenu, an item
 * can hold sub-items.
 */
using System;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IMenuItem:IMenu 
    {
        bool Checked
        { get; set; }
        bool Enabled
        { get; set; }
        int Index
        { get; set; }
        bool RadioCheck
        { get; set; }
        Shortcut Shortcut
        { get; set; }
        bool ShowShortcut
        { get; set; }
        string Text
        { get; set; }
        bool Visible
        { get; set; }
        event EventHandler Click;
        event EventHandler Popup;
        event EventHandler Select;
    }
}
