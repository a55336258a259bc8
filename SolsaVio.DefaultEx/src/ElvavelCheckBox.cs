/*
 * Wraps a standard WinForms check box so that other code can use it through the ICheckBox,
 * IControl and IThemedControl interfaces instead of the concrete control type. The constructor
 * creates a theme adapter and sets an initial look. UpdateTheme then applies a theme through that
 * adapter, takes its background image as the check box image, and refreshes colours through
 * UpdateSchema. Almost every interface member passes straight through to the inherited CheckBox or
 * Control member of the same name. Members whose interface type differs from the base type convert
 * with `as`, so a value of the wrong type becomes null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx {
	/// <summary>
	/// CheckBox用
	/// </summary>
	public class ElvavelCheckBox : CheckBox, ICheckBox, IControl, IThemedControl {
		/// <summary>
		/// Theme adapter created once in the constructor and used by LayoutPath, UpdateTheme and
		/// UpdateSchema, so it is never null after construction.
		/// </summary>
		ThemeAdapter<ThemeElement> _theme;
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="name">コンポーネント名</param>
		public ElvavelCheckBox(string name) {
			this.Name = name;
			// The "check-box" key is handed to the adapter, and LayoutPath returns the adapter's
			// path.
			_theme = new ThemeAdapter<ThemeElement>("check-box");
			// Blue text and flat style are the starting look and stay until a later call such as
			// UpdateTheme or UpdateSchema changes them.
			this.ForeColor = Color.Blue;
			this.FlatStyle = FlatStyle.Flat;
		}

		/// <summary>
		/// コンテキストメニューを取得します。
		/// </summary>
		public IContextMenu ContextMenu {
			// Returns null when there is no menu or when the inherited menu does not implement
			// IContextMenu.
			get { return base.ContextMenu as IContextMenu; }
			// An IContextMenu that is not a System.Windows.Forms.ContextMenu converts to null, so
			// assigning one clears the control's menu rather than throwing.
			set { base.ContextMenu = value as System.Windows.Forms.ContextMenu; }
		}

		/// <summary>
		/// コンテキストメニューストリップを取得します。
		/// </summary>
		public IContextMenuStrip ContextMenuStrip {
			// Returns null when the inherited strip does not implement IContextMenuStrip.
			get { return base.ContextMenuStrip as IContextMenuStrip; }
			// As with ContextMenu, a value of any other type converts to null and removes the
			// current strip.
			set { base.ContextMenuStrip = value as System.Windows.Forms.ContextMenuStrip; }
		}

		/// <summary>
		/// 親コントロール
		/// </summary>
		public new IControl Parent {
			// Hides the base Parent, so code holding the control as a Control or CheckBox still
			// reaches the base property; the getter returns null when the parent does not
			// implement IControl.
			get { return base.Parent as IControl; }
			// An IControl that is not a Control converts to null, which detaches this check box
			// from its current parent.
			set { base.Parent = value as Control; }
		}

		/// <summary>
		/// 上位コントロールを取得します。
		/// </summary>
		public new IControl TopLevelControl {
			// Null when the top-level control does not implement IControl, for example a plain
			// Form.
			get { return base.TopLevelControl as IControl; }
		}

		/// <summary>
		/// 子コントロールのコレクション
		/// </summary>
		public new IList Controls {
			// Gives back the inherited ControlCollection typed as IList; ControlCollection
			// implements IList, so callers can enumerate and index it.
			get { return base.Controls; }
		}

		/// <summary>
		/// コントロールのオブジェクトインスタンスを返します。
		/// </summary>
		/// <returns>コントロールのオブジェクトインスタンス</returns>
		public object GetControlObj() {
			// Lets code that holds only an interface reach the concrete control, for example to
			// add it to a WinForms container.
			return this;
		}

		/// <summary>
		/// パーツカスタマイズ情報へのパスを取得します
		/// </summary>
		public string LayoutPath {
			get { return _theme.LayoutPath; }
		}

		/// <summary>
		/// テーマ情報を更新します
		/// </summary>
		public void UpdateTheme(Theme theme, ThemeObject parent) {
			// SetTheme must run first, so that AvailableElement describes the new theme when its
			// background image is read on the next line.
			_theme.SetTheme(theme, parent, this);
			// The image becomes the check box's Image, drawn beside the check mark, not a
			// background fill.
			this.Image = _theme.GetImage(_theme.AvailableElement.bgImage);
			// Colours are applied last, after the theme and image are in place.
			UpdateSchema();
		}

		/// <summary>
		/// 色設定を更新します
		/// </summary>
		public void UpdateSchema() {
			// Only passes this control to the adapter, which decides which colours to apply.
			_theme.UpdateSchema(this);
		}

		#region ICheckBox member

		/// <summary>
		/// The ICheckBox members are explicit implementations, so they can be reached only through
		/// an ICheckBox reference, and each reads or writes the inherited CheckBox property.
		/// </summary>
		bool ICheckBox.AutoEllipsis {
			get { return this.AutoEllipsis; }
			set { this.AutoEllipsis = value; }
		}
		ContentAlignment ICheckBox.CheckAlign {
			get { return this.CheckAlign; }
			set { this.CheckAlign = value; }
		}
		/// <summary>
		/// Writing Checked here also changes CheckState and raises the same events as setting the
		/// property directly.
		/// </summary>
		bool ICheckBox.Checked {
			get { return this.Checked; }
			set { this.Checked = value; }
		}
		CheckState ICheckBox.CheckState {
			get { return this.CheckState; }
			set { this.CheckState = value; }
		}
		/// <summary>
		/// Reads and writes the same Image that UpdateTheme sets, so a later theme update replaces
		/// a value set here.
		/// </summary>
		Image ICheckBox.Image {
			get { return this.Image; }
			set { this.Image = value; }
		}
		ContentAlignment ICheckBox.ImageAlign {
			get { return this.ImageAlign; }
			set { this.ImageAlign = value; }
		}
		int ICheckBox.ImageIndex {
			get { return this.ImageIndex; }
			set { this.ImageIndex = value; }
		}
		ImageList ICheckBox.ImageList {
			get { return this.ImageList; }
			set { this.ImageList = value; }
		}

		/// <summary>
		/// Handlers added through the interface attach to the control's own event, so the event
		/// raises them and they can be removed through either path.
		/// </summary>
		event EventHandler ICheckBox.CheckedChanged {
			add { this.CheckedChanged += value; }
			remove { this.CheckedChanged -= value; }
		}
		event EventHandler ICheckBox.CheckStateChanged {
			add { this.CheckStateChanged += value; }
			remove { this.CheckStateChanged -= value; }
		}

		#endregion

		#region IControl メンバ

		/// <summary>
		/// The IControl methods pass straight to the inherited Control methods; BeginInvoke still
		/// posts the delegate to the thread that owns the control's handle.
		/// </summary>
		IAsyncResult IControl.BeginInvoke(Delegate c) { return this.BeginInvoke(c); }
		void IControl.BringToFront() { this.BringToFront(); }
		void IControl.DrawToBitmap(Bitmap c, Rectangle e) { this.DrawToBitmap(c, e); }
		DragDropEffects IControl.DoDragDrop(object c, DragDropEffects e) { return this.DoDragDrop(c, e); }
		bool IControl.Focus() { return this.Focus(); }
		void IControl.Hide() { this.Hide(); }
		void IControl.Invalidate() { this.Invalidate(); }
		void IControl.Invalidate(Rectangle c) { this.Invalidate(c); }
		void IControl.PerformLayout() { this.PerformLayout(); }
		Point IControl.PointToClient(Point c) { return this.PointToClient(c); }
		Point IControl.PointToScreen(Point c) { return this.PointToScreen(c); }
		Rectangle IControl.RectangleToClient(Rectangle c) { return this.RectangleToClient(c); }
		Rectangle IControl.RectangleToScreen(Rectangle c) { return this.RectangleToScreen(c); }
		void IControl.Select() { this.Select(); }
		void IControl.SendToBack() { this.SendToBack(); }
		void IControl.Show() { this.Show(); }
		void IControl.SuspendLayout() { this.SuspendLayout(); }
		void IControl.Update() { this.Update(); }

		/// <summary>
		/// Read-only interface properties such as Bottom and Right stay read-only because the base
		/// values are derived from location and size.
		/// </summary>
		int IControl.Bottom { get { return this.Bottom; } }
		bool IControl.CanFocus { get { return this.CanFocus; } }
		bool IControl.CausesValidation { get { return this.CausesValidation; } set { this.CausesValidation = value; } }
		Rectangle IControl.ClientRectangle { get { return this.ClientRectangle; } }
		Size IControl.ClientSize { get { return this.ClientSize; } set { this.ClientSize = value; } }
		bool IControl.ContainsFocus { get { return this.ContainsFocus; } }
		bool IControl.Created { get { return this.Created; } }
		bool IControl.Disposing { get { return this.Disposing; } }
		bool IControl.Enabled { get { return this.Enabled; } set { this.Enabled = value; } }
		bool IControl.HasChildren { get { return this.HasChildren; } }
		int IControl.Height { get { return this.Height; } set { this.Height = value; } }
		ImeMode IControl.ImeMode { get { return this.ImeMode; } set { this.ImeMode = value; } }
		bool IControl.IsDisposed { get { return this.IsDisposed; } }
		int IControl.Left { get { return this.Left; } set { this.Left = value; } }
		Point IControl.Location { get { return this.Location; } set { this.Location = value; } }
		string IControl.Name { get { return this.Name; } set { this.Name = value; } }
		int IControl.Right { get { return this.Right; } }
		Size IControl.Size { get { return this.Size; } set { this.Size = value; } }
		int IControl.TabIndex { get { return this.TabIndex; } set { this.TabIndex = value; } }
		bool IControl.TabStop { get { return this.TabStop; } set { this.TabStop = value; } }
		object IControl.Tag { get { return this.Tag; } set { this.Tag = value; } }
		int IControl.Top { get { return this.Top; } set { this.Top = value; } }
		bool IControl.UseWaitCursor { get { return this.UseWaitCursor; } set { this.UseWaitCursor = value; } }
		bool IControl.Visible { get { return this.Visible; } set { this.Visible = value; } }
		int IControl.Width { get { return this.Width; } set { this.Width = value; } }

		/// <summary>
		/// Each IControl event forwards add and remove to the inherited event of the same name, so
		/// subscribers are raised with the control itself as sender.
		/// </summary>
		event EventHandler IControl.BackColorChanged { add { this.BackColorChanged += value; } remove { this.BackColorChanged -= value; } }
		event EventHandler IControl.BackgroundImageChanged { add { this.BackgroundImageChanged += value; } remove { this.BackgroundImageChanged -= value; } }
		event EventHandler IControl.BackgroundImageLayoutChanged { add { this.BackgroundImageLayoutChanged += value; } remove { this.BackgroundImageLayoutChanged -= value; } }
		event EventHandler IControl.Click { add { this.Click += value; } remove { this.Click -= value; } }
		event EventHandler IControl.ClientSizeChanged { add { this.ClientSizeChanged += value; } remove { this.ClientSizeChanged -= value; } }
		event EventHandler IControl.ContextMenuChanged { add { this.ContextMenuChanged += value; } remove { this.ContextMenuChanged -= value; } }
		event EventHandler IControl.CursorChanged { add { this.CursorChanged += value; } remove { this.CursorChanged -= value; } }
		event EventHandler IControl.DockChanged { add { this.DockChanged += value; } remove { this.DockChanged -= value; } }
		event EventHandler IControl.DoubleClick { add { this.DoubleClick += value; } remove { this.DoubleClick -= value; } }
		event DragEventHandler IControl.DragDrop { add { this.DragDrop += value; } remove { this.DragDrop -= value; } }
		event DragEventHandler IControl.DragEnter { add { this.DragEnter += value; } remove { this.DragEnter -= value; } }
		event EventHandler IControl.DragLeave { add { this.DragLeave += value; } remove { this.DragLeave -= value; } }
		event DragEventHandler IControl.DragOver { add { this.DragOver += value; } remove { this.DragOver -= value; } }
		event EventHandler IControl.EnabledChanged { add { this.EnabledChanged += value; } remove { this.EnabledChanged -= value; } }
		event EventHandler IControl.Enter { add { this.Enter += value; } remove { this.Enter -= value; } }
		event EventHandler IControl.FontChanged { add { this.FontChanged += value; } remove { this.FontChanged -= value; } }
		event EventHandler IControl.ForeColorChanged { add { this.ForeColorChanged += value; } remove { this.ForeColorChanged -= value; } }
		event GiveFeedbackEventHandler IControl.GiveFeedback { add { this.GiveFeedback += value; } remove { this.GiveFeedback -= value; } }
		event EventHandler IControl.GotFocus { add { this.GotFocus += value; } remove { this.GotFocus -= value; } }
		event HelpEventHandler IControl.HelpRequested { add { this.HelpRequested += value; } remove { this.HelpRequested -= value; } }
		event InvalidateEventHandler IControl.Invalidated { add { this.Invalidated += value; } remove { this.Invalidated -= value; } }
		event KeyEventHandler IControl.KeyDown { add { this.KeyDown += value; } remove { this.KeyDown -= value; } }
		event KeyEventHandler IControl.KeyUp { add { this.KeyUp += value; } remove { this.KeyUp -= value; } }
		event KeyPressEventHandler IControl.KeyPress { add { this.KeyPress += value; } remove { this.KeyPress -= value; } }
		event EventHandler IControl.Leave { add { this.Leave += value; } remove { this.Leave -= value; } }
		event EventHandler IControl.LostFocus { add { this.LostFocus += value; } remove { this.LostFocus -= value; } }
		event MouseEventHandler IControl.MouseClick { add { this.MouseClick += value; } remove { this.MouseClick -= value; } }
		event MouseEventHandler IControl.MouseDoubleClick { add { this.MouseDoubleClick += value; } remove { this.MouseDoubleClick -= value; } }
		event EventHandler IControl.MouseEnter { add { this.MouseEnter += value; } remove { this.MouseEnter -= value; } }
		event MouseEventHandler IControl.MouseDown { add { this.MouseDown += value; } remove { this.MouseDown -= value; } }
		event MouseEventHandler IControl.MouseUp { add { this.MouseUp += value; } remove { this.MouseUp -= value; } }
		event EventHandler IControl.MouseHover { add { this.MouseHover += value; } remove { this.MouseHover -= value; } }
		event EventHandler IControl.MouseLeave { add { this.MouseLeave += value; } remove { this.MouseLeave -= value; } }
		event MouseEventHandler IControl.MouseMove { add { this.MouseMove += value; } remove { this.MouseMove -= value; } }
		event MouseEventHandler IControl.MouseWheel { add { this.MouseWheel += value; } remove { this.MouseWheel -= value; } }
		event EventHandler IControl.ParentChanged { add { this.ParentChanged += value; } remove { this.ParentChanged -= value; } }
		event EventHandler IControl.RegionChanged { add { this.RegionChanged += value; } remove { this.RegionChanged -= value; } }
		event EventHandler IControl.Resize { add { this.Resize += value; } remove { this.Resize -= value; } }
		event EventHandler IControl.SizeChanged { add { this.SizeChanged += value; } remove { this.SizeChanged -= value; } }
		event EventHandler IControl.TabIndexChanged { add { this.TabIndexChanged += value; } remove { this.TabIndexChanged -= value; } }
		event EventHandler IControl.TabStopChanged { add { this.TabStopChanged += value; } remove { this.TabStopChanged -= value; } }
		event EventHandler IControl.TextChanged { add { this.TextChanged += value; } remove { this.TextChanged -= value; } }
		event EventHandler IControl.Validated { add { this.Validated += value; } remove { this.Validated -= value; } }
		event CancelEventHandler IControl.Validating { add { this.Validating += value; } remove { this.Validating -= value; } }
		event EventHandler IControl.VisibleChanged { add { this.VisibleChanged += value; } remove { this.VisibleChanged -= value; } }
		#endregion
	}
}
