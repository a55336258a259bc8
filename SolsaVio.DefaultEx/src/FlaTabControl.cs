/*
 * Wraps a WinForms TabControl so the rest of the program can drive it through the ITabControl,
 * IControl and IThemedControl interfaces rather than the concrete control type. Most members are
 * one-line forwards to the inherited TabControl or Control member, so selection, layout and event
 * handler lists live only in the base control. Interface-typed properties convert between the
 * interfaces and WinForms types with casts, which means pages and menus must be both to
 * round-trip. Theme and schema updates enter through UpdateTheme and UpdateSchema. Each is applied
 * to the control's own adapter first and then cascades to every tab page, which passes it on to
 * its themed children.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace SolsaVio.DefaultEx
{
	/// <summary>
	/// The members marked new hide the WinForms versions so callers holding a FlaTabControl see
	/// interface types. The explicit interface members below forward to the base class without
	/// checks of their own.
	/// </summary>
	public class FlaTabControl : TabControl, ITabControl, IThemedControl
	{
		/// <summary>
		/// Theme state for this control. Its Object is handed to each page as the parent theme
		/// object, because pages keep no adapter of their own.
		/// </summary>
		private ThemeAdapter<ThemeElement> _theme;
		
		/// <summary>
		/// The id becomes the control's Name, which IControl.Name also reads and writes. The
		/// adapter is created with the same fixed key for every instance, and SetTheme is first
		/// called from UpdateTheme.
		/// </summary>
		public FlaTabControl(string id)
		{
			Name = id;
			_theme = new ThemeAdapter<ThemeElement>("std-tabcontrol");
		}

		#region IControl Members

		/// <summary>
		/// Uses an as-cast in both directions. Reading returns null when the attached menu does not
		/// implement IContextMenu. Assigning a value that is not a WinForms ContextMenu clears the
		/// menu instead of throwing.
		/// </summary>
		public new IContextMenu ContextMenu
		{
			get
			{
				return base.ContextMenu as IContextMenu;
			}
			set
			{
				base.ContextMenu = value as ContextMenu;
			}
		}

		/// <summary>
		/// Same conversion as ContextMenu: a strip of another type reads back as null, and
		/// assigning a value that is not a ContextMenuStrip detaches the current strip.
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
		/// A parent that is not an IControl reads as null even though the control is parented.
		/// Assigning a value that is not a Control removes the control from its current parent.
		/// </summary>
		public new IControl Parent
		{
			get{return base.Parent as IControl;}
			set{base.Parent = value as Control;}
		}

		/// <summary>
		/// Null both when there is no top-level control and when that control does not implement
		/// IControl.
		/// </summary>
		public new IControl TopLevelControl
		{
			get{return base.TopLevelControl as IControl;}
		}

		/// <summary>
		/// Exposes the live WinForms control collection as a non-generic IList, so changes made
		/// through it alter the real child list.
		/// </summary>
		public new IList Controls
		{
			get {return base.Controls;}
		}

		/// <summary>
		/// Unlike the as-casts above, these are hard casts. Reading throws InvalidCastException if
		/// the selected page is not an ITabPage, and assigning an ITabPage that is not a TabPage
		/// throws as well. Null passes through both casts unchanged.
		/// </summary>
		ITabPage ITabControl.SelectedTab
		{
			get
			{
				return (ITabPage)SelectedTab;
			}
			set
			{
				SelectedTab = (TabPage)value;
			}
		}

		/// <summary>
		/// Returns the control itself, so callers holding only an interface reference can reach the
		/// WinForms object.
		/// </summary>
		public new object GetControlObj()
		{
			return this;
		}
		#endregion

		/// <summary>
		/// The cast throws InvalidCastException for an ITabPage that is not a TabPage; a FlaTabPage
		/// passes.
		/// </summary>
		public void DeselectTab(ITabPage tabPage)
		{
			base.DeselectTab((TabPage)tabPage);
		}

		/// <summary>
		/// Same cast rule as DeselectTab: the argument must be a TabPage.
		/// </summary>
		public void SelectTab(ITabPage tabPage)
		{
			base.SelectTab((TabPage)tabPage);
		}

		public string LayoutPath
		{
			get{return _theme.LayoutPath;}
		}

		/// <summary>
		/// Applies the theme to this control first, then hands each page _theme.Object, read after
		/// SetTheme, as its parent. Every page must be a FlaTabPage: a plain TabPage in TabPages
		/// makes the cast throw, which stops the loop and leaves later pages unthemed. Example:
		/// with three pages, the adapter is set once and the pages are then updated in index order
		/// 0, 1, 2.
		/// </summary>
		public void UpdateTheme(Theme theme, ThemeObject parent)
		{
			_theme.SetTheme(theme, parent, this);
			for (int i=0;i<TabPages.Count;i++)
				((FlaTabPage)TabPages[i]).UpdateTheme(theme, _theme.Object);
		}

		/// <summary>
		/// Same traversal as UpdateTheme: this control's schema first, then each page in index
		/// order, with the same requirement that every page be a FlaTabPage.
		/// </summary>
		public void UpdateSchema()
		{
			_theme.UpdateSchema(this);
			for (int i=0;i<TabPages.Count;i++)
				((FlaTabPage)TabPages[i]).UpdateSchema();
		}


		#region ITabControl Members

		/// <summary>
		/// These explicit members expose the TabControl overloads and properties through
		/// ITabControl. Each forwards straight to base, so errors for an out-of-range index or an
		/// unknown key come from the base control.
		/// </summary>
		void ITabControl.DeselectTab(int c)
		{
			base.DeselectTab(c);
		}

		void ITabControl.DeselectTab(string c)
		{
			base.DeselectTab(c);
		}

		Rectangle ITabControl.GetTabRect(int c)
		{
			return base.GetTabRect(c);
		}

		void ITabControl.SelectTab(int c)
		{
			base.SelectTab(c);
		}

		void ITabControl.SelectTab(string c)
		{
			base.SelectTab(c);
		}

		TabAppearance ITabControl.Appearance
		{
			get
			{
				return base.Appearance;
			}
			set
			{
				base.Appearance = value;
			}
		}

		bool ITabControl.HotTrack
		{
			get
			{
				return base.HotTrack;
			}
			set
			{
				base.HotTrack = value;
			}
		}

		ImageList ITabControl.ImageList
		{
			get
			{
				return base.ImageList;
			}
			set
			{
				base.ImageList = value;
			}
		}

		Size ITabControl.ItemSize
		{
			get
			{
				return base.ItemSize;
			}
			set
			{
				base.ItemSize = value;
			}
		}

		bool ITabControl.Multiline
		{
			get
			{
				return base.Multiline;
			}
			set
			{
				base.Multiline = value;
			}
		}

		Point ITabControl.Padding
		{
			get
			{
				return base.Padding;
			}
			set
			{
				base.Padding = value;
			}
		}

		int ITabControl.RowCount
		{
			get
			{
				return base.RowCount;
			}
		}

		int ITabControl.SelectedIndex
		{
			get
			{
				return base.SelectedIndex;
			}
			set
			{
				base.SelectedIndex = value;
			}
		}

		bool ITabControl.ShowToolTips
		{
			get
			{
				return base.ShowToolTips;
			}
			set
			{
				base.ShowToolTips = value;
			}
		}

		TabSizeMode ITabControl.SizeMode
		{
			get
			{
				return base.SizeMode;
			}
			set
			{
				base.SizeMode = value;
			}
		}

		int ITabControl.TabCount
		{
			get
			{
				return base.TabCount;
			}
		}

		/// <summary>
		/// Handlers are stored on the inherited SelectedIndexChanged event. A handler added through
		/// the interface can therefore be removed through the class event, and the reverse.
		/// </summary>
		event EventHandler ITabControl.SelectedIndexChanged
		{
			add { SelectedIndexChanged += value; }
			remove { SelectedIndexChanged -= value; }
		}

		#endregion

		#region IControl Explicit Implement
		/// <summary>
		/// Inside an explicit implementation, an unqualified name binds to the inherited Control
		/// member rather than back to this interface method, so these forwards do not recurse.
		/// </summary>
		IAsyncResult IControl.BeginInvoke(Delegate c)
		{
			return BeginInvoke(c);
		}

		void IControl.BringToFront()
		{
			BringToFront();
		}

		void IControl.DrawToBitmap(Bitmap c, Rectangle e)
		{
			DrawToBitmap(c, e);
		}

		DragDropEffects IControl.DoDragDrop(object c, DragDropEffects e)
		{
			return DoDragDrop(c, e);
		}

		bool IControl.Focus()
		{
			return Focus();
		}

		void IControl.Hide()
		{
			Hide();
		}

		void IControl.Invalidate()
		{
			Invalidate();
		}

		void IControl.Invalidate(Rectangle c)
		{
			Invalidate(c);
		}

		void IControl.PerformLayout()
		{
			PerformLayout();
		}

		Point IControl.PointToClient(Point c)
		{
			return PointToClient(c);
		}

		Point IControl.PointToScreen(Point c)
		{
			return PointToScreen(c);
		}

		Rectangle IControl.RectangleToClient(Rectangle c)
		{
			return RectangleToClient(c);
		}

		Rectangle IControl.RectangleToScreen(Rectangle c)
		{
			return RectangleToScreen(c);
		}

		void IControl.Select()
		{
			Select();
		}

		void IControl.SendToBack()
		{
			SendToBack();
		}

		void IControl.Show()
		{
			Show();
		}

		void IControl.SuspendLayout()
		{
			SuspendLayout();
		}

		void IControl.Update()
		{
			Update();
		}

		int IControl.Bottom
		{
			get { return Bottom; }
		}

		bool IControl.CanFocus
		{
			get { return CanFocus; }
		}

		bool IControl.CausesValidation
		{
			get { return CausesValidation; }
			set { CausesValidation = value; }
		}

		Rectangle IControl.ClientRectangle
		{
			get { return ClientRectangle; }
		}

		Size IControl.ClientSize
		{
			get { return ClientSize; }
			set { ClientSize = value; }
		}

		bool IControl.ContainsFocus
		{
			get { return ContainsFocus; }
		}

		bool IControl.Created
		{
			get { return Created; }
		}

		bool IControl.Disposing
		{
			get { return Disposing; }
		}

		bool IControl.Enabled
		{
			get { return Enabled; }
			set { Enabled = value; }
		}

		bool IControl.HasChildren
		{
			get { return HasChildren; }
		}

		int IControl.Height
		{
			get { return Height; }
			set { Height = value; }
		}

		ImeMode IControl.ImeMode
		{
			get { return ImeMode; }
			set { ImeMode = value; }
		}

		bool IControl.IsDisposed
		{
			get { return IsDisposed; }
		}

		int IControl.Left
		{
			get { return Left; }
			set { Left = value; }
		}

		Point IControl.Location
		{
			get { return Location; }
			set { Location = value; }
		}

		/// <summary>
		/// Writing Name through the interface replaces the id passed to the constructor.
		/// </summary>
		string IControl.Name
		{
			get { return Name; }
			set { Name = value; }
		}

		int IControl.Right
		{
			get { return Right; }
		}

		Size IControl.Size
		{
			get { return Size; }
			set { Size = value; }
		}

		int IControl.TabIndex
		{
			get { return TabIndex; }
			set { TabIndex = value; }
		}

		bool IControl.TabStop
		{
			get { return TabStop; }
			set { TabStop = value; }
		}

		object IControl.Tag
		{
			get { return Tag; }
			set { Tag = value; }
		}

		int IControl.Top
		{
			get { return Top; }
			set { Top = value; }
		}

		bool IControl.UseWaitCursor
		{
			get { return UseWaitCursor; }
			set { UseWaitCursor = value; }
		}

		bool IControl.Visible
		{
			get { return Visible; }
			set { Visible = value; }
		}

		int IControl.Width
		{
			get { return Width; }
			set { Width = value; }
		}

		/// <summary>
		/// Each event forwards add and remove to the Control event of the same name. Handlers
		/// attached through IControl and through the concrete type therefore share one invocation
		/// list.
		/// </summary>
		event EventHandler IControl.BackColorChanged
		{
			add { BackColorChanged += value; }
			remove { BackColorChanged -= value; }
		}

		event EventHandler IControl.BackgroundImageChanged
		{
			add { BackgroundImageChanged += value; }
			remove { BackgroundImageChanged -= value; }
		}

		event EventHandler IControl.BackgroundImageLayoutChanged
		{
			add { BackgroundImageLayoutChanged += value; }
			remove { BackgroundImageLayoutChanged -= value; }
		}

		event EventHandler IControl.Click
		{
			add { Click += value; }
			remove { Click -= value; }
		}

		event EventHandler IControl.ClientSizeChanged
		{
			add { ClientSizeChanged += value; }
			remove { ClientSizeChanged -= value; }
		}

		event EventHandler IControl.ContextMenuChanged
		{
			add { ContextMenuChanged += value; }
			remove { ContextMenuChanged -= value; }
		}

		event EventHandler IControl.CursorChanged
	    {
			add { CursorChanged += value; }
			remove { CursorChanged -= value; }
	    }

		event EventHandler IControl.DockChanged
		{
			add { DockChanged += value; }
			remove { DockChanged -= value; }
		}

		event EventHandler IControl.DoubleClick
		{
			add { DoubleClick += value; }
			remove { DoubleClick -= value; }
		}

		event DragEventHandler IControl.DragDrop
		{
			add { DragDrop += value; }
			remove { DragDrop -= value; }
		}

		event DragEventHandler IControl.DragEnter
		{
			add { DragEnter += value; }
			remove { DragEnter -= value; }
		}

		event EventHandler IControl.DragLeave
		{
			add { DragLeave += value; }
			remove { DragLeave -= value; }
		}

		event DragEventHandler IControl.DragOver
		{
			add { DragOver += value; }
			remove { DragOver -= value; }
		}

		event EventHandler IControl.EnabledChanged
		{
			add { EnabledChanged += value; }
			remove { EnabledChanged -= value; }
		}

		event EventHandler IControl.Enter
		{
			add { Enter += value; }
			remove { Enter -= value; }
		}

		event EventHandler IControl.FontChanged
		{
			add { FontChanged += value; }
			remove { FontChanged -= value; }
		}

		event EventHandler IControl.ForeColorChanged
		{
			add { ForeColorChanged += value; }
			remove { ForeColorChanged -= value; }
		}

		event GiveFeedbackEventHandler IControl.GiveFeedback
		{
			add { GiveFeedback += value; }
			remove { GiveFeedback -= value; }
		}

		event EventHandler IControl.GotFocus
		{
			add { GotFocus += value; }
			remove { GotFocus -= value; }
		}

		event HelpEventHandler IControl.HelpRequested
		{
			add { HelpRequested += value; }
			remove { HelpRequested -= value; }
		}

		event InvalidateEventHandler IControl.Invalidated
		{
			add { Invalidated += value; }
			remove { Invalidated -= value; }
		}

		event KeyEventHandler IControl.KeyDown
		{
			add { KeyDown += value; }
			remove { KeyDown -= value; }
		}

		event KeyEventHandler IControl.KeyUp
		{
			add { KeyUp += value; }
			remove { KeyUp -= value; }
		}

		event KeyPressEventHandler IControl.KeyPress
		{
			add { KeyPress += value; }
			remove { KeyPress -= value; }
		}

		event EventHandler IControl.Leave
		{
			add { Leave += value; }
			remove { Leave -= value; }
		}

		event EventHandler IControl.LostFocus
		{
			add { LostFocus += value; }
			remove { LostFocus -= value; }
		}

		event MouseEventHandler IControl.MouseClick
		{
			add { MouseClick += value; }
			remove { MouseClick -= value; }
		}

		event MouseEventHandler IControl.MouseDoubleClick
		{
			add { MouseDoubleClick += value; }
			remove { MouseDoubleClick -= value; }
		}

		event EventHandler IControl.MouseEnter
		{
			add { MouseEnter += value; }
			remove { MouseEnter -= value; }
		}

		event MouseEventHandler IControl.MouseDown
		{
			add { MouseDown += value; }
			remove { MouseDown -= value; }
		}

		event MouseEventHandler IControl.MouseUp
		{
			add { MouseUp += value; }
			remove { MouseUp -= value; }
		}

		event EventHandler IControl.MouseHover
		{
			add { MouseHover += value; }
			remove { MouseHover -= value; }
		}

		event EventHandler IControl.MouseLeave
		{
			add { MouseLeave += value; }
			remove { MouseLeave -= value; }
		}

		event MouseEventHandler IControl.MouseMove
		{
			add { MouseMove += value; }
			remove { MouseMove -= value; }
		}

		event MouseEventHandler IControl.MouseWheel
		{
			add { MouseWheel += value; }
			remove { MouseWheel -= value; }
		}

		event EventHandler IControl.ParentChanged
		{
			add { ParentChanged += value; }
			remove { ParentChanged -= value; }
		}

		event EventHandler IControl.RegionChanged
		{
			add { RegionChanged += value; }
			remove { RegionChanged -= value; }
		}

		event EventHandler IControl.Resize
		{
			add { Resize += value; }
			remove { Resize -= value; }
		}

		event EventHandler IControl.SizeChanged
		{
			add { SizeChanged += value; }
			remove { SizeChanged -= value; }
		}

		event EventHandler IControl.TabIndexChanged
		{
			add { TabIndexChanged += value; }
			remove { TabIndexChanged -= value; }
		}

		event EventHandler IControl.TabStopChanged
		{
			add { TabStopChanged += value; }
			remove { TabStopChanged -= value; }
		}

		event EventHandler IControl.TextChanged
		{
			add { TextChanged += value; }
			remove { TextChanged -= value; }
		}

		event EventHandler IControl.Validated
		{
			add { Validated += value; }
			remove { Validated -= value; }
		}

		event CancelEventHandler IControl.Validating
		{
			add { Validating += value; }
			remove { Validating -= value; }
		}

		event EventHandler IControl.VisibleChanged
		{
			add { VisibleChanged += value; }
			remove { VisibleChanged -= value; }
		}
		#endregion
	}
}
