using System;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IToolStripComboBox : IToolStripControlHost
    {
        event EventHandler DropDown;
        event EventHandler DropDownClosed;
        event EventHandler DropDownStyleChanged;
        event EventHandler SelectedIndexChanged;
        event EventHandler TextUpdate;

        AutoCompleteMode AutoCompleteMode { get; set; }
        AutoCompleteSource AutoCompleteSource { get; set; }
        IComboBox ComboBox { get; }
        int DropDownHeight { get; set; }
        ComboBoxStyle DropDownStyle { get; set; }
        int DropDownWidth { get; set; }
        bool DroppedDown { get; set; }
        FlatStyle FlatStyle { get; set; }
        ComboBox.ObjectCollection Items { get; }
        int MaxDropDownItems { get; set; }
        int MaxLength { get; set; }
        int SelectedIndex { get; set; }
        object SelectedItem { get; set; }
        string SelectedText { get; set; }
        int SelectionLength { get; set; }
        int SelectionStart { get; set; }
        bool Sorted { get; set; }

        void BeginUpdate();
        void EndUpdate();
        int FindString(string s);
        int FindString(string s, int startIndex);
        int FindStringExact(string s);
        int FindStringExact(string s, int startIndex);
        int GetItemHeight(int index);
        void SelectAll();
    }
}
