/*
 * Describes a combo box on top of IControl for callers that hold only the interface. It adds the
 * WinForms ComboBox surface for the drop-down, autocomplete, data binding and selection, and uses
 * the WinForms enum and collection types themselves.
 */
using System;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IComboBox : IControl
    {
        AutoCompleteMode AutoCompleteMode
        {
            get;
            set;
        }

        AutoCompleteSource AutoCompleteSource
        {
            get;
            set;
        }

        AutoCompleteStringCollection AutoCompleteCustomSource
        {
            get;
            set;
        }

        string DisplayMember
        {
            get;
            set;
        }

        int DropDownHeight
        {
            get;
            set;
        }

        ComboBoxStyle DropDownStyle
        {
            get;
            set;
        }

        int DropDownWidth
        {
            get;
            set;
        }

        bool DroppedDown
        {
            get;
            set;
        }

        int ItemHeight
        {
            get;
            set;
        }

        /// <summary>
        /// Items is get-only, so entries are added and removed through the returned
        /// ComboBox.ObjectCollection rather than through methods of this interface.
        /// </summary>
        ComboBox.ObjectCollection Items
        {
            get;
        }

        int SelectedIndex
        {
            get;
            set;
        }

        object SelectedItem
        {
            get;
            set;
        }

        string SelectedText
        {
            get;
            set;
        }

        object SelectedValue
        {
            get;
            set;
        }

        int SelectionLength
        {
            get;
            set;
        }

        int SelectionStart
        {
            get;
            set;
        }

        string ValueMember
        {
            get;
            set;
        }

        event EventHandler DropDown;
        event EventHandler DropDownClosed;
        event EventHandler DropDownStyleChanged;
        event EventHandler SelectedIndexChanged;
        event EventHandler SelectionChangeCommitted;
        event EventHandler TextUpdate;

        /// <summary>
        /// Nothing here tracks BeginUpdate and EndUpdate, so a caller that starts an update should
        /// end it with a matching EndUpdate.
        /// </summary>
        void BeginUpdate();
        /// <summary>
        /// Each search has an overload that takes startIndex, and all four return the match
        /// position as an int.
        /// </summary>
        int FindString(string s);
        int FindString(string s, int startIndex);
        void EndUpdate();
        int FindStringExact(string s);
        int FindStringExact(string s, int startIndex);
    }
}
