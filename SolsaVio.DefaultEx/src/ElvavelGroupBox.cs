/*
 * Draws a group-box style container on a Panel: a rectangle border inset from every edge and an
 * auto-sized title Label that sits across the top border line. Children are handed to a
 * LayoutManager built over the panel. UpdateTheme and UpdateSchema push changes into the
 * ThemeAdapter first and then into that manager. The border colour is read from the adapter's
 * current element at paint time. The remaining members re-expose the inherited Panel through
 * IControl by forwarding calls, properties and events, and wrap parent, menu and child access in
 * interface types.
 */
#region using namespace

using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

#endregion

#pragma warning disable 1591

namespace SolsaVio.DefaultEx {
	/// <summary>
	/// Inherits Panel, so Controls, Padding and the paint cycle are the standard WinForms ones;
	/// members declared with new further down hide the Panel versions only for callers typed as
	/// this class.
	/// </summary>
	public class ElvavelGroupBox: Panel, IGroupBox, IControl, IThemedControl
	{
		#region 字段

		/// <summary>
		/// 绘制文本边框时四周留出的空隙大小
		/// </summary>
		private const int _iPadding = 14;

		/// <summary>
		/// 主题适配器。
		/// </summary>
		private ThemeAdapter<ThemeElement> _theme;

		/// <summary>
		/// 布局管理器。
		/// </summary>
		private LayoutManager _layout;

		/// <summary>
		/// 标题文本
		/// </summary>
		private Label _lblTitle;

		#endregion

		/// <summary>
		/// The title label is built and added to Controls before the theme adapter and layout
		/// manager exist, so it is already a child when the LayoutManager is created over this
		/// panel.
		/// </summary>
		public ElvavelGroupBox(string name)
			: base() {
			Name = name;
			_lblTitle = new Label();
			_lblTitle.AutoSize = true;
			// Left, right and bottom use _iPadding (14), the same inset the border is drawn at;
			// top is 20 to leave more room under the title that straddles the top border.
			this.Padding = new Padding(_iPadding, 20, _iPadding, _iPadding);
			this.Controls.Add(_lblTitle);
			// The adapter is keyed by the string "group-box"; OnPaint later reads its
			// AvailableElement, and UpdateTheme reads its Object.
			this._theme = new ThemeAdapter<ThemeElement>("group-box");
			this._layout = new LayoutManager(this);
		}

		#region 方法
		public void AddChild(IControl control)
		{
			// The as-conversion yields null for an IControl that is not a WinForms Control, and
			// that null is what reaches the layout manager.
			_layout.AddControl(control as Control);
		}
		#endregion

		#region IThemedControl 成员

		/// <summary>
		/// Read straight from the theme adapter; the panel keeps no copy of its own.
		/// </summary>
		public string LayoutPath {
			get { return _theme.LayoutPath; }
		}

		/// <summary>
		/// Order matters: the adapter must take the new theme before the layout manager reads
		/// _theme.Object. The relayout runs between SuspendLayout and ResumeLayout, so the Panel's
		/// own layout waits until ResumeLayout, and PerformLayout then forces one more pass even if
		/// nothing was pending.
		/// </summary>
		public void UpdateTheme(Theme theme, ThemeObject parent)
		{
			this.SuspendLayout();
			// 更新主题适配器
			this._theme.SetTheme(theme, parent, this);
			this._layout.UpdateTheme(theme, this._theme.Object);

			// 重新布局
			this._layout.Relayout(false);

			this.ResumeLayout();
			this.PerformLayout();
		}

		/// <summary>
		/// Same order as UpdateTheme, adapter first and then layout manager, but with no layout
		/// suspension or relayout.
		/// </summary>
		public void UpdateSchema()
		{
			_theme.UpdateSchema(this);
			this._layout.UpdateSchema();
		}

		#endregion

		/// <summary>
		/// The border rectangle comes from the full control size, not the client area, inset by
		/// _iPadding on each side. Example: a 200×100 box gives rc = (14, 14, 172, 72), and the
		/// title is moved to (28, 7), so it starts 7 pixels above the border line at y = 14.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle rc;
			rc = new Rectangle(0, 0, this.Width, this.Height);
			rc.X += _iPadding;
			rc.Y += _iPadding;
			rc.Width -= _iPadding * 2;	// 减去左右的Padding
			rc.Height -= _iPadding * 2;	// 减去上下的Padding

			// The themed colour is used only while the control is enabled and the element's
			// BorderColor is non-zero; a disabled box or a zero colour falls back to
			// SystemColors.Control. The pen is disposed right after the one DrawRectangle call.
			using (Pen pen = new Pen(this.Enabled && this._theme.AvailableElement.BorderColor != 0 ? this._theme.GetColor(this._theme.AvailableElement.BorderColor) : SystemColors.Control))
			{
				e.Graphics.DrawRectangle(pen, rc);
			}
			// The title is positioned during painting, so it follows the border only when the box
			// repaints.
			this._lblTitle.Location = new Point(rc.X + _iPadding, rc.Y - 7);
		}

		/// <summary>
		/// Declared without "new", so this hides Control.Text only for callers typed as
		/// ElvavelGroupBox. It reads and writes the title label, while base Text and the
		/// IControl.TextChanged event, which is wired to the base, stay separate from it.
		/// </summary>
		public string Text {
			get { return _lblTitle.Text; }
			set { _lblTitle.Text = value; }
		}

		#region IControl
		#region 方法
		/// <summary>
		/// Returns the panel itself, so callers holding only the interface can reach the underlying
		/// Control.
		/// </summary>
		public object GetControlObj()
		{
			return this;
		}

		/// <summary>
		/// The explicit IControl members from here on forward to the inherited Control members.
		/// Calls written without base., such as DoDragDrop and PointToClient, still bind to the
		/// Control member by simple name and not back to the explicit implementation, so none of
		/// them recurse.
		/// </summary>
		IAsyncResult IControl.BeginInvoke(Delegate method)
		{
			return base.BeginInvoke(method);
		}

		void IControl.BringToFront()
		{
			base.BringToFront();
		}

		void IControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
		{
			base.DrawToBitmap(bitmap, targetBounds);
		}

		DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects)
		{
			return DoDragDrop(data, allowedEffects);
		}

		bool IControl.Focus()
		{
			return base.Focus();
		}

		void IControl.Hide()
		{
			base.Hide();
		}

		void IControl.Invalidate()
		{
			base.Invalidate();
		}

		void IControl.Invalidate(Rectangle rc)
		{
			base.Invalidate(rc);
		}

		void IControl.PerformLayout()
		{
			base.PerformLayout();
		}

		Point IControl.PointToClient(Point p)
		{
			return PointToClient(p);
		}

		Point IControl.PointToScreen(Point p)
		{
			return PointToScreen(p);
		}

		Rectangle IControl.RectangleToClient(Rectangle r)
		{
			return RectangleToClient(r);
		}

		Rectangle IControl.RectangleToScreen(Rectangle r)
		{
			return RectangleToScreen(r);
		}

		void IControl.Select()
		{
			base.Select();
		}

		void IControl.SendToBack()
		{
			base.SendToBack();
		}

		void IControl.Show()
		{
			base.Show();
		}

		void IControl.SuspendLayout()
		{
			base.SuspendLayout();
		}

		void IControl.Update()
		{
			base.Update();
		}

		#endregion

		#region 属性

		/// <summary>
		/// Read-only properties return the Control values unchanged; settable ones write through,
		/// so base side effects such as Resize and SizeChanged still fire.
		/// </summary>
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
			get { return base.CausesValidation; }
			set { base.CausesValidation = value; }
		}

		System.Drawing.Rectangle IControl.ClientRectangle
		{
			get { return base.ClientRectangle; }
		}

		System.Drawing.Size IControl.ClientSize
		{
			get { return base.ClientSize; }
			set { base.ClientSize = value; }
		}

		bool IControl.ContainsFocus
		{
			get { return ContainsFocus; }
		}

		bool IControl.Created
		{
			get { return base.Created; }
		}

		bool IControl.Disposing
		{
			get { return base.Disposing; }
		}

		bool IControl.Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		bool IControl.HasChildren
		{
			get { return base.HasChildren; }
		}

		int IControl.Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}

		System.Windows.Forms.ImeMode IControl.ImeMode
		{
			get { return base.ImeMode; }
			set { base.ImeMode = value; }
		}

		bool IControl.IsDisposed
		{
			get { return IsDisposed; }
		}

		int IControl.Left
		{
			get { return base.Left; }
			set { base.Left = value; }
		}

		System.Drawing.Point IControl.Location
		{
			get { return base.Location; }
			set { base.Location = value; }
		}

		/// <summary>
		/// Resolves to Control.Name, the same property the constructor sets.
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


		System.Drawing.Size IControl.Size
		{
			get { return base.Size; }
			set { base.Size = value; }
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
			get { return base.UseWaitCursor; }
			set { base.UseWaitCursor = value; }
		}

		bool IControl.Visible
		{
			get { return Visible; }
			set { Visible = value; }
		}

		int IControl.Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		#endregion

		#region 事件集合

		/// <summary>
		/// Each accessor adds or removes the handler on the matching Control event, so subscribing
		/// through IControl or on the panel reaches the same handlers.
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
			add { base.KeyDown += value; }
			remove { base.KeyDown -= value; }
		}

		event KeyEventHandler IControl.KeyUp
		{
			add { base.KeyUp += value; }
			remove { base.KeyUp -= value; }
		}

		event KeyPressEventHandler IControl.KeyPress
		{
			add { base.KeyPress += value; }
			remove { base.KeyPress -= value; }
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
			add { base.ParentChanged += value; }
			remove { base.ParentChanged -= value; }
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
			add { base.TextChanged += value; }
			remove { base.TextChanged -= value; }
		}

		event EventHandler IControl.Validated
		{
			add { Validated += value; }
			remove { Validated -= value; }
		}

		event System.ComponentModel.CancelEventHandler IControl.Validating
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

		/// <summary>
		/// The as-conversions make these getters return null when the base value does not implement
		/// the interface, and make the setters store null for an object of another type, which
		/// clears the base property.
		/// </summary>
		public new IContextMenu ContextMenu
		{
			get { return base.ContextMenu as IContextMenu; }
			set { base.ContextMenu = value as System.Windows.Forms.ContextMenu; }
		}

		public new IContextMenuStrip ContextMenuStrip
		{
			get { return base.ContextMenuStrip as IContextMenuStrip; }
			set { base.ContextMenuStrip = value as System.Windows.Forms.ContextMenuStrip; }
		}

		/// <summary>
		/// Assigning an IControl that is not a Control sets base.Parent to null, which detaches the
		/// panel from its current parent.
		/// </summary>
		public new IControl Parent
		{
			get { return base.Parent as IControl; }
			set { base.Parent = value as Control; }
		}
		#endregion

		/// <summary>
		/// Null when the top-level control, such as a plain Form, does not implement IControl.
		/// </summary>
		public new IControl TopLevelControl
		{
			get { return base.TopLevelControl as IControl; }
		}

		/// <summary>
		/// Returns the base ControlCollection typed as IList; it holds the title label added in the
		/// constructor as well as every other child.
		/// </summary>
		public new IList Controls
		{
			get { return base.Controls; }
		}
	}
}
