/*
 * Describes a list view control on top of IControl that exposes the WinForms ListView collections
 * directly and adds grouping through InitGroups and SetGroups, which takes a column number.
 */
using System;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IExtenManagerListView : IControl
    {
        ListView.ColumnHeaderCollection Columns { get; }
        ListView.ListViewItemCollection Items { get; }
        ListView.SelectedListViewItemCollection SelectedItems { get; }
        ListViewItem SelectedItem { get; }

        event EventHandler ItemActivate;
        /// <summary>
        /// ItemCheckEventArgs carries the current and new check values, while ItemCheckedEventArgs
        /// carries the item.
        /// </summary>
        event ItemCheckEventHandler ItemCheck;
        event ItemCheckedEventHandler ItemChecked;
        event ListViewItemSelectionChangedEventHandler ItemSelectionChanged;

        void InitGroups();
        void SetGroups(int column);
    }
}
