/*
 * Makes a DataGridView subclass usable through the program's IDataGridView and IControl interfaces
 * and gives it a themed border. Nearly every interface member is an explicit implementation that
 * only forwards to the inherited DataGridView or Control member of the same name. The one piece of
 * state is _theme: UpdateTheme and UpdateSchema feed theme data into it, and OnDrawBorder reads
 * its border colour. WndProc lets the base class process each message first, then paints a
 * one-pixel rectangle over the edge for two specific message codes, but only while BorderStyle is
 * FixedSingle. The constructor sets that style, so the custom border is drawn by default.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SolsaVio;

using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;

namespace SolsaVio.DefaultEx
{
	/// <summary>
	/// ElvavelDataGridView 的摘要说明。
	/// </summary>
	public class ElvavelDataGridView : DataGridView, IDataGridView, IControl, IThemedControl
	{
		/// <summary>
		/// Theme state shared by the themed members and the border drawing. It is created once in
		/// the constructor, filled by UpdateTheme and UpdateSchema, and read by LayoutPath and
		/// OnDrawBorder.
		/// </summary>
		private ThemeAdapter<ThemeElement> _theme;
		/// <summary>
		/// The name passed in becomes Control.Name, which IControl.Name later reads and writes. All
		/// other state starts from DataGridView defaults apart from the values set here.
		/// </summary>
		public ElvavelDataGridView( string name )
		{
			this.Name = name;
			// The adapter is keyed by the literal passed here. Its theme stays unset until
			// UpdateTheme is called.
			_theme = new ThemeAdapter<ThemeElement>( "data-grid" );
			// WndProc draws the themed border only while BorderStyle equals FixedSingle. Setting
			// it here turns that drawing on from the start; changing it later turns it off.
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			
			// Text starts black. UpdateSchema assigns the same colour again after each schema
			// update.
			this.ForeColor = Color.Black;
		}
		
		#region Implements IDataGridView

		/// <summary>
		/// Inside an explicit interface implementation, `this.Member(...)` binds to the public
		/// DataGridView member, not back to the interface member, so these forwarders do not
		/// recurse. Every value, exception and side effect is the base control's own.
		/// </summary>
		bool IDataGridView.AreAllCellsSelected(bool includeInvisibleCells)
		{
			return this.AreAllCellsSelected( includeInvisibleCells );
		}

		void IDataGridView.AutoResizeColumn(int columnIndex)
		{
			this.AutoResizeColumn( columnIndex );
		}

		void IDataGridView.AutoResizeColumn(int columnIndex, DataGridViewAutoSizeColumnMode autoSizeColumnMode)
		{
			this.AutoResizeColumn( columnIndex, autoSizeColumnMode );
		}

		void IDataGridView.AutoResizeColumnHeadersHeight()
		{
			this.AutoResizeColumnHeadersHeight();
		}

		void IDataGridView.AutoResizeColumns()
		{
			this.AutoResizeColumns();
		}

		bool IDataGridView.CancelEdit()
		{
			return this.CancelEdit();
		}

		void IDataGridView.ClearSelection()
		{
			this.ClearSelection();
		}

		bool IDataGridView.CommitEdit(DataGridViewDataErrorContexts context)
		{
			return this.CommitEdit( context );
		}

		int IDataGridView.DisplayedColumnCount(bool includePartialColumns)
		{
			return this.DisplayedColumnCount( includePartialColumns );
		}

		bool IDataGridView.EndEdit()
		{
			return this.EndEdit();
		}

		bool IDataGridView.EndEdit(DataGridViewDataErrorContexts context)
		{
			return this.EndEdit( context );
		}

		void IDataGridView.UpdateCellErrorText(int columnIndex, int rowIndex)
		{
			this.UpdateCellErrorText( columnIndex, rowIndex );
		}

		void IDataGridView.UpdateCellValue(int columnIndex, int rowIndex)
		{
			this.UpdateCellValue( columnIndex, rowIndex );
		}

		void IDataGridView.UpdateRowErrorText(int rowIndex)
		{
			this.UpdateRowErrorText( rowIndex );
		}

		void IDataGridView.UpdateRowErrorText(int rowIndexStart, int rowIndexEnd)
		{
			this.UpdateRowErrorText( rowIndexStart, rowIndexEnd );
		}

		void IDataGridView.UpdateRowHeightInfo(int rowIndex, bool updateToEnd)
		{
			this.UpdateRowHeightInfo( rowIndex, updateToEnd );
		}

		/// <summary>
		/// Each interface property reads and writes the matching DataGridView property directly.
		/// Nothing is cached, so changes made through the interface and through the control itself
		/// always agree.
		/// </summary>
		bool IDataGridView.AllowUserToAddRows
		{
			get
			{
				return this.AllowUserToAddRows;
			}
			set
			{
				this.AllowUserToAddRows = value;
			}
		}
		bool IDataGridView.AllowUserToDeleteRows
		{
			get
			{
				return this.AllowUserToDeleteRows;
			}
			set
			{
				this.AllowUserToDeleteRows = value;
			}
		}
		bool IDataGridView.AllowUserToResizeColumns
		{
			get
			{
				return this.AllowUserToResizeColumns;
			}
			set
			{
				this.AllowUserToResizeColumns = value;
			}
		}
		bool IDataGridView.AllowUserToResizeRows
		{
			get
			{
				return this.AllowUserToResizeRows;
			}
			set
			{
				this.AllowUserToResizeRows = value;
			}
		}
		/// <summary>
		/// Setting ColumnCount through the interface has the same effect as on DataGridView: the
		/// grid adds or removes columns to reach the new count.
		/// </summary>
		int IDataGridView.ColumnCount
		{
			get
			{
				return this.ColumnCount;
			}
			set
			{
				this.ColumnCount = value;
			}
		}
		int IDataGridView.ColumnHeadersHeight
		{
			get
			{
				return this.ColumnHeadersHeight;
			}
			set
			{
				this.ColumnHeadersHeight = value;
			}
		}
		DataGridViewColumnHeadersHeightSizeMode IDataGridView.ColumnHeadersHeightSizeMode
		{
			get
			{
				return this.ColumnHeadersHeightSizeMode;
			}
			set
			{
				this.ColumnHeadersHeightSizeMode = value;
			}
		}
		bool IDataGridView.ColumnHeadersVisible
		{
			get
			{
				return this.ColumnHeadersVisible;
			}
			set
			{
				this.ColumnHeadersVisible = value;
			}
		}
		/// <summary>
		/// Only a getter is exposed. Callers change columns through the returned collection, which
		/// is the grid's live collection.
		/// </summary>
		DataGridViewColumnCollection IDataGridView.Columns
		{
			get { return this.Columns; }
		}
		DataGridViewCell IDataGridView.CurrentCell
		{
			get
			{
				return this.CurrentCell;
			}
			set
			{
				this.CurrentCell = value;
			}
		}
		DataGridViewRow IDataGridView.CurrentRow
		{
			get
			{
				return this.CurrentRow;
			}
		}
		string IDataGridView.DataMember
		{
			get
			{
				return this.DataMember;
			}
			set
			{
				this.DataMember = value;
			}
		}
		/// <summary>
		/// DataSource and DataMember pass straight through, so binding behaviour, including the
		/// order in which the two are set, is the base grid's.
		/// </summary>
		object IDataGridView.DataSource
		{
			get
			{
				return this.DataSource;
			}
			set
			{
				this.DataSource = value;
			}
		}
		bool IDataGridView.IsCurrentCellDirty
		{
			get
			{
				return this.IsCurrentCellDirty;
			}
		}
		bool IDataGridView.IsCurrentCellInEditMode
		{
			get { return this.IsCurrentCellInEditMode; }
		}
		bool IDataGridView.IsCurrentRowDirty
		{
			get { return this.IsCurrentRowDirty; }
		}
		bool IDataGridView.MultiSelect
		{
			get
			{
				return this.MultiSelect;
			}
			set
			{
				this.MultiSelect = value;
			}
		}
		DataGridViewRowHeadersWidthSizeMode IDataGridView.RowHeadersWidthSizeMode
		{
			get
			{
				return this.RowHeadersWidthSizeMode;
			}
			set
			{
				this.RowHeadersWidthSizeMode = value;
			}
		}
		DataGridViewRowCollection IDataGridView.Rows
		{
			get
			{
				return this.Rows;
			}
		}
		DataGridViewSelectedCellCollection IDataGridView.SelectedCells
		{
			get
			{
				return this.SelectedCells;
			}
		}
		DataGridViewSelectedColumnCollection IDataGridView.SelectedColumns
		{
			get
			{
				return this.SelectedColumns;
			}
		}
		DataGridViewSelectedRowCollection IDataGridView.SelectedRows
		{
			get
			{
				return this.SelectedRows;
			}
		}
		DataGridViewSelectionMode IDataGridView.SelectionMode
		{
			get
			{
				return this.SelectionMode;
			}
			set
			{
				this.SelectionMode = value;
			}
		}
		bool IDataGridView.RowHeadersVisible
		{
			get
			{
				return this.RowHeadersVisible;
			}
			set
			{
				this.RowHeadersVisible = value;
			}
		}
		bool IDataGridView.ShowCellErrors
		{
			get
			{
				return this.ShowCellErrors;
			}
			set
			{
				this.ShowCellErrors = value;
			}
		}
		bool IDataGridView.ShowCellToolTips
		{
			get
			{
				return this.ShowCellToolTips;
			}
			set
			{
				this.ShowCellToolTips = value;
			}
		}
		bool IDataGridView.ShowEditingIcon
		{
			get
			{
				return this.ShowEditingIcon;
			}
			set
			{
				this.ShowEditingIcon = value;
			}
		}
		bool IDataGridView.ShowRowErrors
		{
			get
			{
				return this.ShowRowErrors;
			}
			set
			{
				this.ShowRowErrors = value;
			}
		}
		bool IDataGridView.StandardTab
		{
			get
			{
				return this.StandardTab;
			}
			set
			{
				this.StandardTab = value;
			}
		}
		bool IDataGridView.VirtualMode
		{
			get
			{
				return this.VirtualMode;
			}
			set
			{
				this.VirtualMode = value;
			}
		}

		/// <summary>
		/// Each event accessor adds or removes the handler directly on the base control's event. A
		/// handler attached through the interface therefore fires exactly when one attached to the
		/// grid would, and must be removed through either path with the same delegate.
		/// </summary>
		event QuestionEventHandler IDataGridView.CancelRowEdit
		{
			add { this.CancelRowEdit += value; }
			remove { this.CancelRowEdit -= value; }
		}
		event DataGridViewCellCancelEventHandler IDataGridView.CellBeginEdit
		{
			add { this.CellBeginEdit += value; }
			remove { this.CellBeginEdit -= value; }
		}
		event EventHandler IDataGridView.CellBorderStyleChanged
		{
			add { this.CellBorderStyleChanged += value; }
			remove { this.CellBorderStyleChanged -= value; }
		}
		event DataGridViewCellEventHandler IDataGridView.CellClick
		{
			add { this.CellClick += value; }
			remove { this.CellClick -= value; }
		}
		event DataGridViewCellEventHandler IDataGridView.CellContentClick
		{
			add { this.CellContentClick += value; }
			remove { this.CellContentClick -= value; }
		}
		event DataGridViewCellEventHandler IDataGridView.CellContentDoubleClick
		{
			add { this.CellContentDoubleClick += value; }
			remove { this.CellContentDoubleClick -= value; }
		}

		/// <summary>
		/// Hides Control.ContextMenu with an interface-typed property. The getter returns null
		/// whenever the menu assigned to the base does not implement IContextMenu.
		/// </summary>
		public new IContextMenu ContextMenu
		{
			get
			{
				return base.ContextMenu as IContextMenu;
			}
			set
			{
				// The `as` cast means a value that is not a ContextMenu is stored as null, which
				// clears any existing menu instead of failing.
				base.ContextMenu = value as ContextMenu;
			}
		}

		/// <summary>
		/// Same pattern as ContextMenu: a strip that does not implement IContextMenuStrip reads
		/// back as null, and assigning a non-ContextMenuStrip clears the base strip.
		/// </summary>
		public new IContextMenuStrip ContextMenuStrip
		{
			get
			{
				return base.ContextMenuStrip as IContextMenuStrip;
			}
			set
			{
				base.ContextMenuStrip = value as ContextMenuStrip;
			}
		}

		/// <summary>
		/// The getter yields null both when there is no parent and when the parent does not
		/// implement IControl.
		/// </summary>
		public new IControl Parent
		{
			get
			{
				return base.Parent as IControl;
			}
			set
			{
				// Assigning an IControl that is not a Control passes null to base.Parent, which
				// removes the grid from its current container.
				base.Parent = value as Control;
			}
		}

		/// <summary>
		/// Read-only. The result is null when the top-level control does not implement IControl.
		/// </summary>
		public new IControl TopLevelControl
		{
			get
			{
				return base.TopLevelControl as IControl;
			}
		}

		/// <summary>
		/// Returns the base ControlCollection typed as a non-generic IList, so callers can only
		/// reach children through IList members.
		/// </summary>
		public new System.Collections.IList Controls
		{
			get { return base.Controls; }
		}

		/// <summary>
		/// Returns the grid itself, letting code that holds only an interface reference get back to
		/// the concrete control.
		/// </summary>
		public object GetControlObj()
		{
			return this;
		}

		/// <summary>
		/// Forwards to Control.BeginInvoke, which queues the delegate to run on the thread that
		/// owns this control's handle.
		/// </summary>
		IAsyncResult IControl.BeginInvoke(Delegate method)
		{
			return this.BeginInvoke( method );
		}

		void IControl.BringToFront()
		{
			this.BringToFront();
		}

		void IControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
		{
			this.DrawToBitmap( bitmap, targetBounds );
		}

		DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects)
		{
			return this.DoDragDrop( data, allowedEffects );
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

		void IControl.Invalidate(Rectangle rc)
		{
			this.Invalidate( rc );
		}

		void IControl.PerformLayout()
		{
			this.PerformLayout();
		}

		Point IControl.PointToClient(Point p)
		{
			return this.PointToClient( p );
		}

		Point IControl.PointToScreen(Point p)
		{
			return this.PointToScreen( p );
		}

		Rectangle IControl.RectangleToClient(Rectangle r)
		{
			return this.RectangleToClient( r );
		}

		Rectangle IControl.RectangleToScreen(Rectangle r)
		{
			return this.RectangleToScreen( r );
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
			get
			{
				return this.CausesValidation;
			}
			set
			{
				this.CausesValidation = value;
			}
		}

		Rectangle IControl.ClientRectangle
		{
			get { return this.ClientRectangle; }
		}

		Size IControl.ClientSize
		{
			get
			{
				return this.ClientSize;
			}
			set
			{
				this.ClientSize = value;
			}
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
			get
			{
				return this.Enabled;
			}
			set
			{
				this.Enabled = value;
			}
		}

		bool IControl.HasChildren
		{
			get { return this.HasChildren; }
		}

		int IControl.Height
		{
			get
			{
				return this.Height;
			}
			set
			{
				this.Height = value;
			}
		}

		ImeMode IControl.ImeMode
		{
			get
			{
				return this.ImeMode;
			}
			set
			{
				this.ImeMode = value;
			}
		}

		bool IControl.IsDisposed
		{
			get { return this.IsDisposed; }
		}

		int IControl.Left
		{
			get
			{
				return this.Left;
			}
			set
			{
				this.Left = value;
			}
		}

		Point IControl.Location
		{
			get
			{
				return this.Location;
			}
			set
			{
				this.Location = value;
			}
		}

		string IControl.Name
		{
			get
			{
				return this.Name;
			}
			set
			{
				this.Name = value;
			}
		}

		int IControl.Right
		{
			get { return this.Right; }
		}

		Size IControl.Size
		{
			get
			{
				return this.Size;
			}
			set
			{
				this.Size = value;
			}
		}

		int IControl.TabIndex
		{
			get
			{
				return this.TabIndex;
			}
			set
			{
				this.TabIndex = value;
			}
		}

		bool IControl.TabStop
		{
			get
			{
				return this.TabStop;
			}
			set
			{
				this.TabStop = value;
			}
		}

		object IControl.Tag
		{
			get
			{
				return this.Tag;
			}
			set
			{
				this.Tag = value;
			}
		}

		int IControl.Top
		{
			get
			{
				return this.Top;
			}
			set
			{
				this.Top = value;
			}
		}

		bool IControl.UseWaitCursor
		{
			get
			{
				return this.UseWaitCursor;
			}
			set
			{
				this.UseWaitCursor = value;
			}
		}

		bool IControl.Visible
		{
			get
			{
				return this.Visible;
			}
			set
			{
				this.Visible = value;
			}
		}

		int IControl.Width
		{
			get
			{
				return this.Width;
			}
			set
			{
				this.Width = value;
			}
		}

		/// <summary>
		/// Control-level events follow the same direct add/remove forwarding as the grid events
		/// above.
		/// </summary>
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
			remove	{ this.Click -= value; }
		}

		event EventHandler IControl.ClientSizeChanged
		{
			add	{ this.ClientSizeChanged += value; }
			remove	{ this.ClientSizeChanged -= value;}
		}

		event EventHandler IControl.ContextMenuChanged
		{
			add	{ this.ContextMenuChanged += value; }
			remove	{ this.ContextMenuChanged -= value;	}
		}

		event EventHandler IControl.CursorChanged
		{
			add	{ this.CursorChanged += value; }
			remove	{ this.CursorChanged -= value; }
		}

		event EventHandler IControl.DockChanged
		{
			add	{ this.DockChanged += value; }
			remove	{ this.DockChanged -= value; }
		}

		event EventHandler IControl.DoubleClick
		{
			add	{ this.DoubleClick += value; }
			remove	{ this.DoubleClick -= value; }
		}

		event DragEventHandler IControl.DragDrop
		{
			add	{ this.DragDrop += value; }
			remove	{ this.DragDrop -= value; }
		}

		event DragEventHandler IControl.DragEnter
		{
			add	{ this.DragEnter += value; }
			remove	{ this.DragEnter -= value; }
		}

		event EventHandler IControl.DragLeave
		{
			add	{ this.DragLeave += value; }
			remove	{ this.DragLeave -= value; }
		}

		event DragEventHandler IControl.DragOver
		{
			add	{ this.DragOver += value; }
			remove	{ this.DragOver -= value; }
		}

		event EventHandler IControl.EnabledChanged
		{
			add	{ this.EnabledChanged += value; }
			remove	{ this.EnabledChanged -= value; }
		}

		event EventHandler IControl.Enter
		{
			add	{ this.Enter += value; }
			remove	{ this.Enter -= value; }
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
			add	{ this.GiveFeedback += value; }
			remove	{ this.GiveFeedback -= value; }
		}

		event EventHandler IControl.GotFocus
		{
			add	{ this.GotFocus += value; }
			remove	{ this.GotFocus -= value; }
		}

		event HelpEventHandler IControl.HelpRequested
		{
			add	{ this.HelpRequested += value; }
			remove	{ this.HelpRequested -= value; }
		}

		event InvalidateEventHandler IControl.Invalidated
		{
			add	{ this.Invalidated += value; }
			remove	{ this.Invalidated -= value; }
		}

		event KeyEventHandler IControl.KeyDown
		{
			add	{ this.KeyDown += value; }
			remove	{ this.KeyDown -= value; }
		}

		event KeyEventHandler IControl.KeyUp
		{
			add	{ this.KeyUp += value; }
			remove	{ this.KeyUp -= value; }
		}

		event KeyPressEventHandler IControl.KeyPress
		{
			add	{ this.KeyPress += value; }
			remove	{ this.KeyPress -= value; }
		}

		event EventHandler IControl.Leave
		{
			add	{ this.Leave += value; }
			remove	{ this.Leave -=	value; }
		}

		event EventHandler IControl.LostFocus
		{
			add	{ this.LostFocus += value; }
			remove	{ this.LostFocus -= value; }
		}

		event MouseEventHandler IControl.MouseClick
		{
			add	{ this.MouseClick += value; }
			remove	{ this.MouseClick -= value; }
		}

		event MouseEventHandler IControl.MouseDoubleClick
		{
			add	{ this.MouseDoubleClick += value; }
			remove	{ this.MouseDoubleClick -= value; }
		}

		event EventHandler IControl.MouseEnter
		{
			add	{ this.MouseEnter += value; }
			remove	{ this.MouseEnter -= value; }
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
			add	{ this.MouseHover += value; }
			remove	{ this.MouseHover -= value; }
		}

		event EventHandler IControl.MouseLeave
		{
			add	{ this.MouseLeave += value; }
			remove	{ this.MouseLeave -= value;	}
		}

		event MouseEventHandler IControl.MouseMove
		{
			add	{ this.MouseMove += value; }
			remove	{ this.MouseMove -= value; }
		}

		event MouseEventHandler IControl.MouseWheel
		{
			add	{ this.MouseWheel += value; }
			remove	{ this.MouseWheel -= value;	}
		}

		event EventHandler IControl.ParentChanged
		{
			add	{ this.ParentChanged += value; }
			remove	{ this.ParentChanged -= value; }
		}

		event EventHandler IControl.RegionChanged
		{
			add	{ this.RegionChanged += value; }
			remove	{ this.RegionChanged -= value; }
		}

		event EventHandler IControl.Resize
		{
			add	{ this.Resize += value; }
			remove	{ this.Resize -= value;	}
		}

		event EventHandler IControl.SizeChanged
		{
			add	{ this.SizeChanged += value; }
			remove	{ this.SizeChanged -= value; }
		}

		event EventHandler IControl.TabIndexChanged
		{
			add	{ this.TabIndexChanged += value; }
			remove	{ this.TabIndexChanged -= value; }
		}

		event EventHandler IControl.TabStopChanged
		{
			add	{ this.TabStopChanged += value; }
			remove	{ this.TabStopChanged -= value; }
		}

		event EventHandler IControl.TextChanged
		{
			add { this.TextChanged += value; }
			remove { this.TextChanged -= value; }
		}

		event EventHandler IControl.Validated
		{
			add	{ this.Validated += value; }
			remove	{ this.Validated -= value; }
		}

		event CancelEventHandler IControl.Validating
		{
			add	{ this.Validating += value; }
			remove	{ this.Validating -= value; }
		}

		event EventHandler IControl.VisibleChanged
		{
			add	{ this.VisibleChanged += value; }
			remove	{ this.VisibleChanged -= value; }
		}

		#endregion
	
		#region IThemedControl
	
		/// <summary>
		/// Read straight from the adapter, so it reflects whatever the adapter holds after the most
		/// recent UpdateTheme call.
		/// </summary>
		public string LayoutPath
		{
			get { return _theme.LayoutPath; }
		}

		/// <summary>
		/// Stores the theme and its parent in the adapter, then reapplies the schema. The order
		/// matters because UpdateSchema works from the theme that was just set.
		/// </summary>
		public void UpdateTheme(Theme theme, ThemeObject parent)
		{
			_theme.SetTheme(theme, parent, this );
			this.UpdateSchema();
		}

		/// <summary>
		/// Can also be called on its own to reapply the current theme to this control without
		/// changing the theme.
		/// </summary>
		public void UpdateSchema()
		{
			_theme.UpdateSchema( this );
			// Assigned after the adapter's update, so it overrides any ForeColor that call may
			// have set and keeps the text black.
			ForeColor = Color.Black;
		}
		#endregion

		#region draw

		/// <summary>
		/// Strokes a one-pixel outline in the theme's border colour around the whole control. It
		/// disposes the Graphics it receives on every path except a null argument, so callers must
		/// not use that object afterwards.
		/// </summary>
		protected virtual void OnDrawBorder( Graphics g)
		{
			if( null == g)
				return;
			// When BorderColor is 0, nothing is drawn, but the Graphics is still disposed below.
			if( 0 != _theme.AvailableElement.BorderColor )
			{
				using(Pen pen = new Pen( _theme.GetColor( _theme.AvailableElement.BorderColor )))
				{
					g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					// A one-pixel pen draws on both the start and end coordinates, so the size is
					// reduced by one to keep the right and bottom edges inside the control. For
					// example, Width 120 gives x from 0 to 119, the last visible column.
					g.DrawRectangle(pen, new System.Drawing.Rectangle( 0, 0, Width - 1 ,Height - 1 ));
				}
			}
			// Disposal happens here, not in the caller, because WndProc creates a new Graphics for
			// each matching message and passes ownership on.
			g.Dispose();
		}

		/// <summary>
		/// Runs the normal grid processing for every message and only afterwards overlays the
		/// border, so the base painting cannot cover the outline.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			base.WndProc(ref m);

			// Only these two message codes trigger a border redraw. Every other message returns
			// right after base processing.
			if ( 0x000F == m.Msg || 0x0133 == m.Msg)
			{
				if( System.Windows.Forms.BorderStyle.FixedSingle == BorderStyle )
				{
					// A fresh Graphics is made from the window handle for each redraw, and
					// OnDrawBorder disposes it after drawing.
					System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(Handle);
					OnDrawBorder( g );
				}
			}
		}
		#endregion
	}
}
