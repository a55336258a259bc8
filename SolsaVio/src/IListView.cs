/*
 * Declares the list-view contract of this UI layer, copying the events, properties and methods of
 * the WinForms ListView and using the WinForms collections, enums and delegates, on top of the
 * shared IControl contract. Code that holds an IListView can fill, sort, search, hit-test and
 * owner-draw a list without depending on a concrete control class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
namespace SolsaVio
{
    public interface IListView : IControl
    {
        event LabelEditEventHandler AfterLabelEdit;
        event LabelEditEventHandler BeforeLabelEdit;
        event CacheVirtualItemsEventHandler CacheVirtualItems;
        event ColumnClickEventHandler ColumnClick;
        event ColumnReorderedEventHandler ColumnReordered;
        event ColumnWidthChangedEventHandler ColumnWidthChanged;
        event ColumnWidthChangingEventHandler ColumnWidthChanging;
        event DrawListViewColumnHeaderEventHandler DrawColumnHeader;
        event DrawListViewItemEventHandler DrawItem;
        event DrawListViewSubItemEventHandler DrawSubItem;
        event EventHandler ItemActivate;
        /// <summary>
        /// ItemCheck passes ItemCheckEventArgs, which carry the current and new check state, and
        /// its NewValue can be changed. ItemChecked passes only the ListViewItem. A handler that
        /// must veto or alter a check therefore uses ItemCheck.
        /// </summary>
        event ItemCheckEventHandler ItemCheck;
        event ItemCheckedEventHandler ItemChecked;
        event ItemDragEventHandler ItemDrag;
        event ListViewItemMouseHoverEventHandler ItemMouseHover;
        event ListViewItemSelectionChangedEventHandler ItemSelectionChanged;
        event EventHandler PaddingChanged;
        event PaintEventHandler Paint;
        event RetrieveVirtualItemEventHandler RetrieveVirtualItem;
        event EventHandler RightToLeftLayoutChanged;
        event SearchForVirtualItemEventHandler SearchForVirtualItem;
        event EventHandler SelectedIndexChanged;
        event ListViewVirtualItemsSelectionRangeChangedEventHandler VirtualItemsSelectionRangeChanged;
        ItemActivation Activation { get; set; }
        ListViewAlignment Alignment { get; set; }
        bool AllowColumnReorder { get; set; }
        bool AutoArrange { get; set; }
        bool CheckBoxes { get; set; }
        ListView.CheckedIndexCollection CheckedIndices { get; }
        ListView.SelectedListViewItemCollection SelectedItems { get; }
        ListView.ColumnHeaderCollection Columns { get; }
        ListViewItem FocusedItem { get; set; }
        bool FullRowSelect { get; set; }
        bool GridLines { get; set; }
        ColumnHeaderStyle HeaderStyle { get; set; }
        bool HideSelection { get; set; }
        bool HotTracking { get; set; }
        bool HoverSelection { get; set; }
        ListView.ListViewItemCollection Items { get; }
        bool LabelEdit { get; set; }
        bool LabelWrap { get; set; }
        ImageList LargeImageList { get; set; }
        /// <summary>
        /// The sorter is a non-generic IComparer that receives ListViewItem objects typed as
        /// object. Sort reorders Items with it.
        /// </summary>
        System.Collections.IComparer ListViewItemSorter { get; set; }
        bool MultiSelect { get; set; }
        bool Scrollable { get; set; }
        ListView.SelectedIndexCollection SelectedIndices { get; }
        bool ShowItemToolTips { get; set; }
        ImageList SmallImageList { get; set; }
        ImageList StateImageList { get; set; }
        Size TileSize { get; set; }
        ListViewItem TopItem { get; set; }
        View View { get; set; }
        /// <summary>
        /// VirtualListSize and VirtualMode go with the CacheVirtualItems, RetrieveVirtualItem and
        /// SearchForVirtualItem events. In a WinForms virtual list, each row comes from
        /// RetrieveVirtualItem by index rather than from Items.
        /// </summary>
        int VirtualListSize { get; set; }
        bool VirtualMode { get; set; }
        void ArrangeIcons();
        void ArrangeIcons(ListViewAlignment value);
        /// <summary>
        /// BeginUpdate and EndUpdate are called as a pair around bulk changes to Items, so that
        /// redrawing waits until EndUpdate.
        /// </summary>
        void BeginUpdate();
        void Clear();
        void EndUpdate();
        void EnsureVisible(int index);
        ListViewItem FindItemWithText(string s);
        ListViewItem FindItemWithText(string text, bool includeSubItemsInSearch, int startIndex);
        /// <summary>
        /// The FindItemWithText overloads add options one at a time: first plain text, then whether
        /// sub-items are searched and the start index, then whether the text only has to be a
        /// prefix.
        /// </summary>
        ListViewItem FindItemWithText(string text, bool includeSubItemsInSearch, int startIndex, bool isPrefixSearch);
        ListViewItem FindNearestItem(SearchDirectionHint dir, Point point);
        ListViewItem FindNearestItem(SearchDirectionHint searchDirection, int x, int y);
        ListViewItem GetItemAt(int x, int y);
        Rectangle GetItemRect(int index);
        ListViewHitTestInfo HitTest(Point point);
        void RedrawItems(int startIndex, int endIndex, bool invalidateOnly);
        void Sort();

    }
}
