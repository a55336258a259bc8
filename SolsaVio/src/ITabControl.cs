/*
 * Tab control contract that matches the WinForms TabControl, with pages typed as ITabPage. Tabs
 * are selected or deselected by index, name or page.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace SolsaVio
{
    public interface ITabControl :IControl 
    {
        TabAppearance Appearance { get; set; }
        bool HotTrack { get; set; }
        ImageList ImageList { get; set; }
        Size ItemSize { get; set; }
        bool Multiline { get; set; }
        Point Padding { get; set; }
        int RowCount { get; }
        int SelectedIndex { get; set; }
        ITabPage SelectedTab { get; set; }
        bool ShowToolTips { get; set; }
        TabSizeMode SizeMode { get; set; }
        int TabCount { get; }
        event EventHandler SelectedIndexChanged;
        void DeselectTab(int index);
        void DeselectTab(string tabPageName);
        void DeselectTab(ITabPage tabPage);
        /// <summary>
        /// Returns the header bounds of the tab at an index, for hit-testing or custom drawing.
        /// </summary>
        Rectangle GetTabRect(int index);
        void SelectTab(int index);
        void SelectTab(string tabPageName);
        void SelectTab(ITabPage tabPage);
    }
}
