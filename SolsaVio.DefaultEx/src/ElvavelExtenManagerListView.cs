/*
 * An owner-drawn details ListView that paints its own hover and selection backgrounds, groups its
 * items by the text of a clicked column, and exposes its Control members through explicit
 * IExtenManagerListView and IControl implementations. The mouse handlers keep at most one hovered
 * item in _hoverItem and invalidate its bounds, so OnDrawItem repaints it with the hover fill,
 * while OnDrawSubItem and OnDrawColumnHeader draw the text. Grouping is two-step: InitGroups
 * snapshots one header-to-group table per column from the current items, and later column clicks
 * call SetGroups to rebuild the visible groups from those tables. InitGroups must therefore run
 * after columns and items are filled and before any column click on systems with themes. Theme
 * handling is delegated to a ThemeAdapter created in the constructor.
 */
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System;

namespace SolsaVio.DefaultEx
{
	/// <summary>
	/// 扩展管理列表视图
	/// </summary>
	public class ElvavelExtenManagerListView : ListView, IExtenManagerListView, IControl, IThemedControl
	{
		/// <summary>
		/// Item under the pointer that is not selected, or null when there is none. OnMouseMove
		/// sets it, mouse up and mouse leave clear it, and OnDrawItem compares it with the item
		/// being painted by reference.
		/// </summary>
		private ListViewItem _hoverItem;
		/// <summary>
		/// One table per column, indexed by column number, mapping header text (the first letter
		/// for column 0) to its ListViewGroup. InitGroups builds it and SetGroups reads it.
		/// </summary>
		private Hashtable[] groupTables;
		/// <summary>
		/// Column of the previous click; OnColumnClick compares the next click with it to decide
		/// whether the sort order toggles or resets to ascending.
		/// </summary>
		private int groupColumn;
		/// <summary>
		/// Adapter holding the theme state; LayoutPath, UpdateTheme and UpdateSchema all go through
		/// it.
		/// </summary>
		private ThemeAdapter<ThemeElement> _theme;

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
		}
		
		/// <summary>
		/// Evaluated once per instance at field initialization. When false, InitGroups and
		/// SetGroups return at once, and a column click only toggles the sort order.
		/// </summary>
		bool isRunningXPOrLater = OSFeature.Feature.IsPresent(OSFeature.Themes);

		/// <summary>
		/// 扩展管理列表视图
		/// </summary>
		public ElvavelExtenManagerListView(string name)
		{
			InitializeComponent();
			
			this.Name = name;
			// Details view with ascending Sorting means the control itself keeps the items sorted
			// by item text from the start.
			this.View = View.Details;
			this.Sorting = SortOrder.Ascending;
			this.FullRowSelect = true;
			// With OwnerDraw on, the three OnDraw overrides below do all item, subitem and header
			// painting.
			this.OwnerDraw = true;

            // Double buffering keeps the frequent row invalidations from mouse moves from
            // flickering.
            this.DoubleBuffered = true;
            // With single selection, SelectedItem's first element is the whole selection.
            this.MultiSelect = false;

			_theme = new ThemeAdapter<ThemeElement>("ex-list-view");

			// Column clicks drive both the sort-order toggle and regrouping.
			ColumnClick += new ColumnClickEventHandler(this.OnColumnClick);
		}

		/// <summary>
		/// 选择项
		/// </summary>
		public ListViewItem SelectedItem
		{
			get
			{
				// Returns the first selected item, or null when nothing is selected.
				if (this.SelectedItems.Count > 0)
				{
					return this.SelectedItems[0];
				}
				
				return null;
			}
		}

		/// <summary>
		/// 初始组
		/// </summary>
		public void InitGroups()
		{
			if (!isRunningXPOrLater) 
			{
				return;
			}

			// Sized to the column count at call time, so columns or items added later are not
			// reflected until InitGroups runs again.
			this.groupTables = new Hashtable[Columns.Count];

			for (int c = 0; c < this.Columns.Count; c++) 
			{
				// Example: column 0 holding "Alpha", "Apple" and "Beta" yields a table with groups
				// "A" and "B".
				this.groupTables[c] = this.CreateGroupsTable(c);
			}
		}

		#region Utilities
		public void SetGroups(int column)
		{
			if (!isRunningXPOrLater) 
			{
				return;
			}

			// Old groups are removed first so groups from the previously grouped column do not
			// remain.
			this.Groups.Clear();

			// Copy all the needed groups into an array (from the hashtable) 
			// and sort them as we like.
			Hashtable groupsTable = this.groupTables[column];
			// Group order follows the current Sorting, which OnColumnClick has just set;
			// ListViewGroupSorter negates the comparison for any order other than Ascending.
			ListViewGroup[] groupsArray = new ListViewGroup[groupsTable.Count];
			groupsTable.Values.CopyTo(groupsArray, 0);
			Array.Sort(groupsArray, new ListViewGroupSorter(this.Sorting));

			// Add the groups to the ListView.
			this.Groups.AddRange(groupsArray);

			// Move the items to the new groups.
			// Do not asume group and item have the same sort order!
			foreach (ListViewItem item in Items) 
			{
				// Each item needs a subitem at this column index. Text that had no key when
				// InitGroups ran looks up null in the Hashtable, leaving the item with no group.
				string header = item.SubItems[column].Text;
				// Show only the first letter in the group header.
				if (column == 0 && header.Length > 0) 
				{
					// This key rule must match the one in CreateGroupsTable, or lookups miss.
					// Empty text stays the empty key.
					header = header.Substring(0,1);
				}
				item.Group = (ListViewGroup)groupsTable[header];
			}
		}
		#endregion

		#region VirtualListView events

		/// <summary>
		/// 鼠标移动事件
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// GetItemAt returns null over empty space; then the hover state is left as it was.
			ListViewItem item = this.GetItemAt(e.X, e.Y);
			if (item != null)
			{
				// Invalidate the old item
				if (_hoverItem != null)
				{
					// Repaints the previously hovered row so its hover fill is replaced by the
					// normal background.
					this.Invalidate(_hoverItem.Bounds);
				}

				// Set new item
				if (item.Selected)
				{
					// Selected rows never become the hover item, so their selected fill is not
					// covered by the hover fill.
					_hoverItem = null;
				}
				else
				{
					_hoverItem = item;
				}

				// Invalidate the new item
				this.Invalidate(item.Bounds);
			}

			base.OnMouseMove(e);
		}

		protected override void OnDrawItem(DrawListViewItemEventArgs e)
		{
			// Reference comparison picks out exactly the hovered item. Hover takes precedence over
			// the selected fill when both apply.
			if (_hoverItem != null && object.ReferenceEquals(_hoverItem, e.Item))
			{
				// Draw yourself in Hover-State
				using (Brush hoverBrush = new SolidBrush(Color.FromArgb(240, 250, 255)))
				{
					// Only the background is painted here; the text comes from OnDrawSubItem.
					e.Graphics.FillRectangle(hoverBrush, e.Bounds);
				}
			}
			else
			{
				// Selected?
				if ((e.State & ListViewItemStates.Selected) != 0)
				{
					// Draw yourself in Selected-State
					using (Brush intenseBrush = new SolidBrush(Color.FromArgb(227, 244, 253)))
					{
						e.Graphics.FillRectangle(intenseBrush, e.Bounds);
						// The focus rectangle is drawn only for selected rows that are not
						// hovered.
						e.DrawFocusRectangle();
					}
				}
			}
		}

		protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
		{
			{
				// Left alignment keeps these defaults because the switch has no case for it.
				TextFormatFlags flags = TextFormatFlags.Default;

				using (StringFormat sf = new StringFormat())
				{
					// Maps the column alignment to both a StringFormat, for Graphics.DrawString,
					// and TextFormatFlags, for e.DrawText, since the two branches below use
					// different text APIs.
					switch (e.Header.TextAlign)
					{
						case HorizontalAlignment.Center:
							sf.Alignment = StringAlignment.Center;
							flags = TextFormatFlags.HorizontalCenter;
							break;
						case HorizontalAlignment.Right:
							sf.Alignment = StringAlignment.Far;
							flags = TextFormatFlags.Right;
							break;
					}

					// Columns after the first are drawn in black with the control's Font inside
					// the subitem bounds. The first column uses the event's own DrawText with the
					// matching flags.
					if (e.ColumnIndex > 0)
					{
						e.Graphics.DrawString(e.SubItem.Text, this.Font, Brushes.Black, e.Bounds, sf);
					}
					else
					{
						e.DrawText(flags);
					}
				}
			}
		}

		/// <summary>
		/// 弹起鼠标事件
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// 把任何位置当作拆过，只要Y相同。
			ListViewItem item = GetItemAt(5, e.Y);
			// The row under the pointer is selected and focused on button release. With
			// MultiSelect off, this replaces any previous selection.
			if (item != null)
			{
				item.Selected = true;
				item.Focused = true;

				// Invalidate the old item
				if (_hoverItem != null)
				{
					this.Invalidate(_hoverItem.Bounds);
				}

				// Hover is cleared even when the clicked row was not the hovered one, so no row
				// keeps the hover fill after a click.
				_hoverItem = null;
			}

			base.OnMouseUp(e);
		}

		/// <summary>
		/// 鼠标离开事件
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			// Clearing the field means the next repaint of the last hovered row uses the normal or
			// selected background.
			_hoverItem = null;

			base.OnMouseLeave(e);
		}

		protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
		{
			// Header text alignment mirrors the column's TextAlign; Left keeps the StringFormat
			// default.
			using (StringFormat sf = new StringFormat())
			{
				switch (e.Header.TextAlign)
				{
					case HorizontalAlignment.Center:
						sf.Alignment = StringAlignment.Center;
						break;
					case HorizontalAlignment.Right:
						sf.Alignment = StringAlignment.Far;
						break;
				}

				e.DrawBackground();
				// A bold 9-point font is created and disposed on every header paint rather than
				// kept in a field.
				using (Font font = new Font("Helvetica", 9, FontStyle.Bold))
				{
					e.Graphics.DrawString(e.Header.Text, font, Brushes.Black, e.Bounds, sf);
				}
			}
		}

		private void OnColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Example: ascending on column 2, clicking column 2 again gives descending, and a
			// third click gives ascending. Clicking column 3 instead resets to ascending. Without
			// theme support the column check is skipped, so every click toggles.
			if (this.Sorting == SortOrder.Descending || (isRunningXPOrLater && e.Column != this.groupColumn))
			{
				// Assigning Sorting makes the ListView re-sort its items by item text; the clicked
				// column only changes the grouping.
				this.Sorting = SortOrder.Ascending;
			}
			else
			{
				this.Sorting = SortOrder.Descending;
			}

			// Stored after the comparison above so the next click compares against this one.
			this.groupColumn = e.Column;

			if (this.isRunningXPOrLater)
			{
				this.SetGroups(e.Column);
			}
		}

		private Hashtable CreateGroupsTable(int column) 
		{
			// Hashtable keys compare case-sensitively by default, so "apple" and "Apple" in column
			// 0 give separate groups "a" and "A".
			Hashtable result = new Hashtable();
			foreach (ListViewItem item in Items) 
			{
				string header = item.SubItems[column].Text;
			  
				// Use only the first letter as group header.
				if (column == 0 && header.Length > 0) 
				{
					header = header.Substring(0,1);
				}
			  
				// Add a group to the hashtable if needed.
				if (!result.Contains(header)) 
				{
					// One group per distinct key; duplicates are skipped by the Contains check.
					result.Add(header, new ListViewGroup(header, HorizontalAlignment.Left));
				}
			}
			return result;
		}
		#endregion

		#region Classes

		// Sorter for the ListViewGroup objects.
		private class ListViewGroupSorter : IComparer 
		{
			/// <summary>
			/// Captured when the sorter is created, so each SetGroups call sorts with the order
			/// current at that moment.
			/// </summary>
			private SortOrder order;
			public ListViewGroupSorter(SortOrder theOrder) 
			{
				order = theOrder;
			}
			public int Compare(object x, object y) 
			{
				// string.Compare here is culture-sensitive, and the result is returned unchanged
				// for Ascending.
				int result = string.Compare(((ListViewGroup)x).Header,
					((ListViewGroup)y).Header);
				if (order == SortOrder.Ascending) 
				{
					return result;
				} 
				else 
				{
					// Descending and None both reverse the header order.
					return -result;
				}
			}
		}
		#endregion

		#region IExtenManagerListView 成员
		
		/// <summary>
		/// 列头
		/// </summary>
		ColumnHeaderCollection IExtenManagerListView.Columns
		{
			// These explicit members forward straight to the inherited ListView members, so
			// callers holding IExtenManagerListView see the same collections and events.
			get { return this.Columns; }
		}

		/// <summary>
		/// 项
		/// </summary>
		ListView.ListViewItemCollection IExtenManagerListView.Items
		{
			get { return this.Items; }
		}

		/// <summary>
		/// 选择项
		/// </summary>
		ListView.SelectedListViewItemCollection IExtenManagerListView.SelectedItems
		{
			get { return this.SelectedItems; }
		}

		/// <summary>
		/// 项激活事件
		/// </summary>
		event EventHandler IExtenManagerListView.ItemActivate
		{
			add { this.ItemActivate += value; }
			remove { this.ItemActivate -= value; }
		}

		/// <summary>
		/// 项选中改变事件
		/// </summary>
		event ItemCheckEventHandler IExtenManagerListView.ItemCheck
		{
			add { this.ItemCheck += value; }
			remove { this.ItemCheck -= value; }
		}

		/// <summary>
		/// 项被选中事件
		/// </summary>
		event ItemCheckedEventHandler IExtenManagerListView.ItemChecked
		{
			add { this.ItemChecked += value; }
			remove { this.ItemChecked -= value; }
		}

		/// <summary>
		/// 项选中状态改变事件
		/// </summary>
		event ListViewItemSelectionChangedEventHandler IExtenManagerListView.ItemSelectionChanged
		{
			add { this.ItemSelectionChanged += value; }
			remove { this.ItemSelectionChanged -= value; }
		}

		#endregion

		#region IControl 成员

		/// <summary>
		/// The IControl members in this region forward one-to-one to the inherited Control members,
		/// with no extra logic.
		/// </summary>
		System.IAsyncResult IControl.BeginInvoke(Delegate method)
		{
			return this.BeginInvoke(method);
		}

		void IControl.BringToFront()
		{
			this.BringToFront();
		}

		void IControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
		{
			this.DrawToBitmap(bitmap, targetBounds);
		}

		DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects)
		{
			return this.DoDragDrop(data, allowedEffects);
		}

		bool IControl.Focus()
		{
			return this.Focus();
		}

		void IControl.Hide()
		{
			this.Hide();
		}

		void IControl.Invalidate()
		{
			this.Invalidate();
		}

		void IControl.Invalidate(Rectangle rect)
		{
			this.Invalidate(rect);
		}

		void IControl.PerformLayout()
		{
			this.PerformLayout();
		}

		Point IControl.PointToClient(Point p)
		{
			return this.PointToClient(p);
		}

		Point IControl.PointToScreen(Point p)
		{
			return this.PointToScreen(p);
		}

		Rectangle IControl.RectangleToClient(Rectangle r)
		{
			return this.RectangleToClient(r);
		}

		Rectangle IControl.RectangleToScreen(Rectangle r)
		{
			return this.RectangleToScreen(r);
		}

		void IControl.Select()
		{
			this.Select();
		}

		void IControl.SendToBack()
		{
			this.SendToBack();
		}

		void IControl.Show()
		{
			this.Show();
		}

		void IControl.SuspendLayout()
		{
			this.SuspendLayout();
		}

		void IControl.Update()
		{
			this.Update();
		}

		int IControl.Bottom
		{
			get { return this.Bottom; }
		}

		bool IControl.CanFocus
		{
			get { return this.CanFocus; }
		}

		bool IControl.CausesValidation
		{
			get { return this.CausesValidation; }
			set { this.CausesValidation = value; }
		}

		Rectangle IControl.ClientRectangle
		{
			get { return this.ClientRectangle; }
		}

		Size IControl.ClientSize
		{
			get { return this.ClientSize; }
			set { this.ClientSize = value; }
		}

		bool IControl.ContainsFocus
		{
			get { return this.ContainsFocus; }
		}

		bool IControl.Created
		{
			get { return this.Created; }
		}

		bool IControl.Disposing
		{
			get { return this.Disposing; }
		}

		bool IControl.Enabled
		{
			get { return this.Enabled; }
			set { this.Enabled = value; }
		}

		bool IControl.HasChildren
		{
			get { return this.HasChildren; }
		}

		int IControl.Height
		{
			get { return this.Height; }
			set { this.Height = value; }
		}

		ImeMode IControl.ImeMode
		{
			get { return this.ImeMode; }
			set { this.ImeMode = value; }
		}

		bool IControl.IsDisposed
		{
			get { return this.IsDisposed; }
		}

		int IControl.Left
		{
			get { return this.Left; }
			set { this.Left = value; }
		}

		Point IControl.Location
		{
			get { return this.Location; }
			set { this.Location = value; }
		}

		string IControl.Name
		{
			get { return this.Name; }
			set { this.Name = value; }
		}

		int IControl.Right
		{
			get { return this.Right; }
		}

		Size IControl.Size
		{
			get { return this.Size; }
			set { this.Size = value; }
		}

		int IControl.TabIndex
		{
			get { return this.TabIndex; }
			set { this.TabIndex = value; }
		}
		
		bool IControl.TabStop
		{
			get { return this.TabStop; }
			set { this.TabStop = value; }
		}

		object IControl.Tag
		{
			get { return this.Tag; }
			set { this.Tag = value; }
		}

		int IControl.Top
		{
			get { return this.Top; }
			set { this.Top = value; }
		}

		bool IControl.UseWaitCursor
		{
			get { return this.UseWaitCursor; }
			set { this.UseWaitCursor = value; }
		}

		bool IControl.Visible
		{
			get { return this.Visible; }
			set { this.Visible = value; }
		}

		int IControl.Width
		{
			get { return this.Width; }
			set { this.Width = value; }
		}

		event EventHandler IControl.BackColorChanged
		{
			add { this.BackColorChanged += value; }
			remove { this.BackColorChanged -= value; }
		}

		event EventHandler IControl.BackgroundImageChanged
		{
			add { this.BackgroundImageChanged += value; }
			remove { this.BackgroundImageChanged -= value; }
		}

		event EventHandler IControl.BackgroundImageLayoutChanged
		{
			add { this.BackgroundImageLayoutChanged += value; }
			remove { this.BackgroundImageLayoutChanged -= value; }
		}

		event EventHandler IControl.Click
		{
			add { this.Click += value; }
			remove { this.Click -= value; }
		}

		event EventHandler IControl.ClientSizeChanged
		{
			add { this.ClientSizeChanged += value; }
			remove { this.ClientSizeChanged -= value; }
		}

		event EventHandler IControl.ContextMenuChanged
		{
			add { this.ContextMenuChanged += value; }
			remove { this.ContextMenuChanged -= value; }
		}

		event EventHandler IControl.CursorChanged
		{
			add { this.CursorChanged += value; }
			remove { this.CursorChanged -= value; }
		}

		event EventHandler IControl.DockChanged
		{
			add { this.DockChanged += value; }
			remove { this.DockChanged -= value; }
		}

		event EventHandler IControl.DoubleClick
		{
			add { this.DoubleClick += value; }
			remove { this.DoubleClick -= value; }
		}

		event DragEventHandler IControl.DragDrop
		{
			add { this.DragDrop += value; }
			remove { this.DragDrop -= value; }
		}

		event DragEventHandler IControl.DragEnter
		{
			add { this.DragEnter += value; }
			remove { this.DragEnter -= value; }
		}

		event EventHandler IControl.DragLeave
		{
			add { this.DragLeave += value; }
			remove { this.DragLeave -= value; }
		}

		event DragEventHandler IControl.DragOver
		{
			add { this.DragOver += value; }
			remove { this.DragOver -= value; }
		}

		event EventHandler IControl.EnabledChanged
		{
			add { this.EnabledChanged += value; }
			remove { this.EnabledChanged -= value; }
		}

		event EventHandler IControl.Enter
		{
			add { this.Enter += value; }
			remove { this.Enter -= value; }
		}

		event EventHandler IControl.FontChanged
		{
			add { this.FontChanged += value; }
			remove { this.FontChanged -= value; }
		}

		event EventHandler IControl.ForeColorChanged
		{
			add { this.ForeColorChanged += value; }
			remove { this.ForeColorChanged -= value; }
		}

		event GiveFeedbackEventHandler IControl.GiveFeedback
		{
			add { this.GiveFeedback += value; }
			remove { this.GiveFeedback -= value; }
		}

		event EventHandler IControl.GotFocus
		{
			add { this.GotFocus += value; }
			remove { this.GotFocus -= value; }
		}

		event HelpEventHandler IControl.HelpRequested
		{
			add { this.HelpRequested += value; }
			remove { this.HelpRequested -= value; }
		}

		event InvalidateEventHandler IControl.Invalidated
		{
			add { this.Invalidated += value; }
			remove { this.Invalidated -= value; }
		}

		event KeyEventHandler IControl.KeyDown
		{
			add { this.KeyDown += value; }
			remove { this.KeyDown -= value; }
		}

		event KeyEventHandler IControl.KeyUp
		{
			add { this.KeyUp += value; }
			remove { this.KeyUp -= value; }
		}

		event KeyPressEventHandler IControl.KeyPress
		{
			add { this.KeyPress += value; }
			remove { this.KeyPress -= value; }
		}

		event EventHandler IControl.Leave
		{
			add { this.Leave += value; }
			remove { this.Leave -= value; }
		}

		event EventHandler IControl.LostFocus
		{
			add { this.LostFocus += value; }
			remove { this.LostFocus -= value; }
		}

		event MouseEventHandler IControl.MouseClick
		{
			add { this.MouseClick += value; }
			remove { this.MouseClick -= value; }
		}

		event MouseEventHandler IControl.MouseDoubleClick
		{
			add { this.MouseDoubleClick += value; }
			remove { this.MouseDoubleClick -= value; }
		}

		event EventHandler IControl.MouseEnter
		{
			add { this.MouseEnter += value; }
			remove { this.MouseEnter -= value; }
		}

		event MouseEventHandler IControl.MouseDown
		{
			add { this.MouseDown += value; }
			remove { this.MouseDown -= value; }
		}

		event MouseEventHandler IControl.MouseUp
		{
			add { this.MouseUp += value; }
			remove { this.MouseUp -= value; }
		}

		event EventHandler IControl.MouseHover
		{
			add { this.MouseHover += value; }
			remove { this.MouseHover -= value; }
		}

		event EventHandler IControl.MouseLeave
		{
			add { this.MouseLeave += value; }
			remove { this.MouseLeave -= value; }
		}

		event MouseEventHandler IControl.MouseMove
		{
			add { this.MouseMove += value; }
			remove { this.MouseMove -= value; }
		}

		event MouseEventHandler IControl.MouseWheel
		{
			add { this.MouseWheel += value; }
			remove { this.MouseWheel -= value; }
		}

		event EventHandler IControl.ParentChanged
		{
			add { this.ParentChanged += value; }
			remove { this.ParentChanged -= value; }
		}

		event EventHandler IControl.RegionChanged
		{
			add { this.RegionChanged += value; }
			remove { this.RegionChanged -= value; }
		}

		event EventHandler IControl.Resize
		{
			add { this.Resize += value; }
			remove { this.Resize -= value; }
		}

		event EventHandler IControl.SizeChanged
		{
			add { this.SizeChanged += value; }
			remove { this.SizeChanged -= value; }
		}

		event EventHandler IControl.TabIndexChanged
		{
			add { this.TabIndexChanged += value; }
			remove { this.TabIndexChanged -= value; }
		}

		event EventHandler IControl.TabStopChanged
		{
			add { this.TabStopChanged += value; }
			remove { this.TabStopChanged -= value; }
		}

		event EventHandler IControl.TextChanged
		{
			add { this.TextChanged += value; }
			remove { this.TextChanged -= value; }
		}

		event EventHandler IControl.Validated
		{
			add { this.Validated += value; }
			remove { this.Validated -= value; }
		}

		event CancelEventHandler IControl.Validating
		{
			add { this.Validating += value; }
			remove { this.Validating -= value; }
		}

		event EventHandler IControl.VisibleChanged
		{
			add { this.VisibleChanged += value; }
			remove { this.VisibleChanged -= value; }
		}

		public IContextMenu ContextMenu
		{
			// Returns null when the base menu does not implement IContextMenu. The setter assigns
			// null when the value is not a ContextMenu instance.
			get { return base.ContextMenu as IContextMenu; }
			set { base.ContextMenu = value as ContextMenu; }
		}

		public IContextMenuStrip ContextMenuStrip
		{
			get { return base.ContextMenuStrip as IContextMenuStrip; }
			// Same conversion rules as ContextMenu: a value that is not a ContextMenuStrip clears
			// the base property.
			set { base.ContextMenuStrip = value as ContextMenuStrip; }
		}

		public IControl Parent
		{
			// Null when the parent does not implement IControl. Setting a value that is not a
			// Control detaches the list from its parent.
			get { return base.Parent as IControl; }
			set { base.Parent = value as Control; }
		}

		public IControl TopLevelControl
		{
			// Null when the top-level control does not implement IControl.
			get { return base.TopLevelControl as IControl; }
		}

		public IList Controls
		{
			get
			{
				// The base control collection is returned as a non-generic IList, so callers can
				// change the real child collection.
				return base.Controls;
			}
		}

		public object GetControlObj()
		{
			// Gives callers that hold only IControl access to this concrete ListView instance.
			return this;
		}

		#endregion

		// 主题相关

		public string LayoutPath
		{
			get
			{
				// Read from the theme adapter created in the constructor.
				return _theme.LayoutPath;
			}
		}

		public void UpdateTheme(Theme theme, ThemeObject parent)
		{
			// The theme and parent are set on the adapter before the schema is applied, so
			// UpdateSchema works on the new theme.
			_theme.SetTheme(theme, parent, this);
			UpdateSchema();
		}

		public void UpdateSchema()
		{
			// Also callable on its own to reapply the current theme's schema to this control.
			_theme.UpdateSchema(this);
		}
	}
}
