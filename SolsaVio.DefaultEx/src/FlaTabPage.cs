/*
 * Wraps a WinForms TabPage so it can be used through ITabPage, IPanel, IControl and
 * IThemedControl, forwarding most members to the inherited control. Unlike the tab control it
 * holds no theme adapter. Theme and schema updates arriving from the owning tab control are passed
 * straight to whichever direct children implement IThemedControl. Two colour fields give a
 * save-and-restore pair for ForeColor and BackColor; a Set call must come before the matching
 * Reset, or the restore writes an unset value. AddChild and ClearChild work directly on the base
 * control collection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

namespace SolsaVio.DefaultEx
{
	/// <summary>
	/// Internal to the assembly. FlaTabControl casts every page in its TabPages to this type during
	/// theme and schema updates.
	/// </summary>
	class FlaTabPage : TabPage, ITabPage, IThemedControl
	{
		/// <summary>
		/// Snapshots written only by SetForeColor and SetBackColor and read only by the two Reset
		/// methods. Until a Set call runs they hold default(Color), which is Color.Empty.
		/// </summary>
		private	Color _oldForeColor;
		private Color _oldBackColor;

		/// <summary>
		/// The id becomes the page's Name. Unlike FlaTabControl, no theme state is created here.
		/// </summary>
		public FlaTabPage(string id)
		{
			Name = id;
		}

		#region IControl Members

		/// <summary>
		/// Reading gives null when the menu does not implement IContextMenu. Assigning a value that
		/// is not a WinForms ContextMenu clears the menu.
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
		/// Same conversion for the strip: a value of another type reads as null, and assigning one
		/// detaches the current strip.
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
		/// A parent that is not an IControl reads as null; an owning FlaTabControl implements
		/// IControl, so it reads back normally. Assigning a value that is not a Control removes the
		/// page from its parent.
		/// </summary>
		public new IControl Parent
		{
			get{return base.Parent as IControl;}
			set{base.Parent = value as Control;}
		}

		public new IControl TopLevelControl
		{
			get{return base.TopLevelControl as IControl;}
		}

		/// <summary>
		/// Returns the live control collection. UpdateTheme and UpdateSchema enumerate it, so it
		/// includes the children added by AddChild.
		/// </summary>
		public new IList Controls
		{
			get {return base.Controls;}
		}

		/// <summary>
		/// Returns the page itself for callers that hold only an interface reference.
		/// </summary>
		public new object GetControlObj()
		{
			return this;
		}
		#endregion

		/// <summary>
		/// Records the current ForeColor so ResetDefaultForeColor can restore it; calling again
		/// overwrites the earlier snapshot. Example: ForeColor is Black, SetForeColor runs,
		/// ForeColor is later set to Red, and ResetDefaultForeColor sets it back to Black.
		/// </summary>
		public void SetForeColor(string appID)
		{
			_oldForeColor = ForeColor;
		}

		/// <summary>
		/// Records the current BackColor for ResetDefaultBackColor; a second call replaces the
		/// saved value.
		/// </summary>
		public void SetBackColor(string appID)
		{
			_oldBackColor = BackColor;
		}

		/// <summary>
		/// Without an earlier SetForeColor this assigns Color.Empty, which makes the page take the
		/// ambient colour from its parent.
		/// </summary>
		public void ResetDefaultForeColor()
		{
			ForeColor = _oldForeColor;
		}

		/// <summary>
		/// Same rule for BackColor: without an earlier SetBackColor it assigns Color.Empty.
		/// </summary>
		public void ResetDefaultBackColor()
		{
			BackColor = _oldBackColor;
		}

		/// <summary>
		/// Hard cast: an IControl that is not a WinForms Control throws InvalidCastException and
		/// nothing is added. A control that already has a parent elsewhere is moved onto this page.
		/// </summary>
		public void AddChild(IControl control)
		{
			base.Controls.Add((Control)control);
		}

		/// <summary>
		/// Removes every child from the page's base control collection.
		/// </summary>
		public void ClearChild()
		{
			base.Controls.Clear();
		}

		public string LayoutPath
		{
			get{return "";}
		}

		/// <summary>
		/// The page holds no theme state, so parent, which is the tab control's theme object, is
		/// passed unchanged to each direct child that implements IThemedControl. Other children are
		/// skipped, and the page does not search inside them for themed descendants.
		/// </summary>
		public void UpdateTheme(Theme theme, ThemeObject parent)
		{
			foreach(Control c in Controls)
			{
				if (c is IThemedControl)
					((IThemedControl)c).UpdateTheme(theme, parent);
			}
		}

		/// <summary>
		/// Same walk as UpdateTheme: only direct children that implement IThemedControl are
		/// updated, in collection order.
		/// </summary>
		public void UpdateSchema()
		{
			foreach(Control c in Controls)
			{
				if (c is IThemedControl)
					((IThemedControl)c).UpdateSchema();
			}
		}

		#region ITabPage Members

		/// <summary>
		/// The ITabPage members forward to the TabPage properties. ImageIndex and ImageKey pick
		/// images from the owning tab control's ImageList.
		/// </summary>
		int ITabPage.ImageIndex
		{
			get
			{
				return base.ImageIndex;
			}
			set
			{
				base.ImageIndex =  value;
			}
		}

		string ITabPage.ImageKey
		{
			get
			{
				return base.ImageKey;
			}
			set
			{
				base.ImageKey = value;
			}
		}

		string ITabPage.ToolTipText
		{
			get
			{
				return base.ToolTipText;
			}
			set
			{
				base.ToolTipText = value;
			}
		}

		bool ITabPage.UseVisualStyleBackColor
		{
			get
			{
				return base.UseVisualStyleBackColor;
			}
			set
			{
				base.UseVisualStyleBackColor = value;
			}
		}

		#endregion

		#region IPanel Explicit Implement
		/// <summary>
		/// Scroll state and the Scroll event come from the ScrollableControl that TabPage derives
		/// from.
		/// </summary>
		HScrollProperties IPanel.HorizontalScroll
		{
			get { return HorizontalScroll; }
		}

		VScrollProperties IPanel.VerticalScroll
		{
			get { return VerticalScroll; }
		}

		event ScrollEventHandler IPanel.Scroll
		{
			add { Scroll += value; }
			remove { Scroll -= value; }
		}
		#endregion

		#region IControl Explicit Implement
		/// <summary>
		/// As in FlaTabControl, unqualified names in these explicit members bind to the inherited
		/// Control members, so the calls do not loop back into the interface methods.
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
		/// Renaming through the interface replaces the id passed to the constructor.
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
		/// Add and remove go to the Control event of the same name. A handler attached through
		/// IControl and one attached on the concrete type therefore share one invocation list.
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
