/*
 * Wraps a WinForms StatusStrip so the rest of the program can use it through the IStatusStrip,
 * IToolStrip, IControl and IThemedControl interfaces. The constructor creates a
 * StatusStripRenderer bound to this strip and installs it as the Renderer. Theme, image,
 * layout-path and schema calls all go to that one renderer instance, which is the only state the
 * class keeps. Nearly every interface member is an explicit implementation that forwards to the
 * inherited member of the same name, and each interface event passes add and remove through to the
 * inherited event. A few `new` properties re-type base properties with `as` casts, so a value of
 * the wrong type reads or stores as null.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx {
	public class FcuiStatusStrip : StatusStrip, IStatusStrip, IToolStrip, IControl, IThemedControl {
		/// <summary>
		/// Kept alongside the inherited Renderer property, which is typed as ToolStripRenderer, so
		/// the theme and schema methods of the concrete renderer can be called. It is assigned only
		/// in the constructor.
		/// </summary>
		StatusStripRenderer _renderer;
		/// <summary>
		/// The renderer is created with this strip and assigned before the sizing flags are set.
		/// With AutoSize off, the height is not derived from the items, so the strip keeps whatever
		/// size or docking the caller gives it.
		/// </summary>
		public FcuiStatusStrip(string id) {
			Name = id;
			_renderer = new StatusStripRenderer(this);
			Renderer = _renderer;
			SizingGrip = false;
			AutoSize = false;
		}
		/// <summary>
		/// Mono's ToolStrip puts a strip it docks into a stacked layout; a status strip keeps its
		/// table layout, which its Spring labels need to take the free width. No stacked layout runs
		/// in between, as it would take the hidden items off the strip for good.
		/// </summary>
		public override DockStyle Dock {
			get { return base.Dock; }
			// SuspendLayout defers layout until ResumeLayout, so the Dock change and the return to
			// Table style are laid out together in one pass.
			set { SuspendLayout(); base.Dock = value; LayoutStyle = ToolStripLayoutStyle.Table; ResumeLayout(); }
		}
		/// <summary>
		/// Calls the renderer's SetTheme with this strip first, then UpdateTheme with a null
		/// parent. The public UpdateTheme instead passes the caller's parent through.
		/// </summary>
		public void SetTheme(Theme theme) {
			_renderer.SetTheme(theme, this);
			_renderer.UpdateTheme(theme, null);
		}
		/// <summary>
		/// Passes the name and image to the renderer and returns its result unchanged.
		/// </summary>
		public Image GetAppImage(string name, Image img) {
			return _renderer.GetAppImage(name, img);
		}
		/// <summary>
		/// Getter yields null when the base menu is not an IContextMenu. Setter stores null,
		/// clearing the menu, when the value is not a WinForms ContextMenu.
		/// </summary>
		public new IContextMenu ContextMenu {
			get { return base.ContextMenu as IContextMenu; }
			set { base.ContextMenu = value as System.Windows.Forms.ContextMenu; }
		}
		public new IContextMenuStrip ContextMenuStrip {
			get { return base.ContextMenuStrip as IContextMenuStrip; }
			set { base.ContextMenuStrip = value as System.Windows.Forms.ContextMenuStrip; }
		}
		/// <summary>
		/// Setting an IControl that is not a Control makes base.Parent null, which takes the strip
		/// out of its current parent.
		/// </summary>
		public new IControl Parent {
			get { return base.Parent as IControl; }
			set { base.Parent = value as Control; }
		}
		public new IControl TopLevelControl {
			get { return base.TopLevelControl as IControl; }
		}
		/// <summary>
		/// Returns the strip's own ControlCollection as a non-generic IList, so changes made
		/// through it act on the strip's child controls.
		/// </summary>
		public new IList Controls {
			get { return base.Controls; }
		}

		/// <summary>
		/// Lets a caller that holds only an interface reach the underlying WinForms control, which
		/// is this strip itself.
		/// </summary>
		public object GetControlObj() { return this; }
		public string LayoutPath {
			get { return _renderer.LayoutPath; }
		}
		/// <summary>
		/// A null theme is ignored and the current look stays. The parent is passed on as given and
		/// may be null.
		/// </summary>
		public void UpdateTheme(Theme theme, ThemeObject parent) {
			if (theme != null) _renderer.UpdateTheme(theme, parent);
		}
		public void UpdateSchema() { _renderer.UpdateSchema(); }

		// Interface IStatusStrip
		bool IStatusStrip.ShowItemToolTips {
			// Explicit IStatusStrip member that reads and writes the inherited ShowItemToolTips
			// property.
			get { return ShowItemToolTips; }
			set { ShowItemToolTips = value; }
		}

		// Interface IToolStrip
		ToolStripItem IToolStrip.GetItemAt(Point c) { return GetItemAt(c); }
		/// <summary>
		/// Both overloads hit-test through the inherited GetItemAt, which returns null where no
		/// item lies at the point.
		/// </summary>
		ToolStripItem IToolStrip.GetItemAt(int c, int e) { return GetItemAt(c, e); }
		bool IToolStrip.AllowMerge {
			get { return AllowMerge; }
			set { AllowMerge = value; }
		}
		Orientation IToolStrip.Orientation {
			get { return Orientation; }
		}
		ToolStripLayoutStyle IToolStrip.LayoutStyle {
			// Sets the inherited LayoutStyle directly without going through Dock. A non-Table
			// style set here therefore stays until Dock is next assigned, which puts Table back.
			get { return LayoutStyle; }
			set { LayoutStyle = value; }
		}
		/// <summary>
		/// Read-only here, because the strip creates the overflow button itself.
		/// </summary>
		ToolStripOverflowButton IToolStrip.OverflowButton {
			get { return OverflowButton; }
		}

		event EventHandler IToolStrip.AutoSizeChanged {
			// The handler is attached to the inherited event itself. Adding it through the
			// interface and removing it through the class, or the other way round, works on the
			// same invocation list.
			add { AutoSizeChanged += value; }
			remove { AutoSizeChanged -= value; }
		}
		event EventHandler IToolStrip.BeginDrag {
			add { BeginDrag += value; }
			remove { BeginDrag -= value; }
		}
		event EventHandler IToolStrip.CausesValidationChanged {
			add { CausesValidationChanged += value; }
			remove { CausesValidationChanged -= value; }
		}
		event ControlEventHandler IToolStrip.ControlAdded {
			add { ControlAdded += value; }
			remove { ControlAdded -= value; }
		}
		event ControlEventHandler IToolStrip.ControlRemoved {
			add { ControlRemoved += value; }
			remove { ControlRemoved -= value; }
		}
		event EventHandler IToolStrip.EndDrag {
			add { EndDrag += value; }
			remove { EndDrag -= value; }
		}
		event ToolStripItemClickedEventHandler IToolStrip.ItemClicked {
			add { ItemClicked += value; }
			remove { ItemClicked -= value; }
		}
		event ToolStripItemEventHandler IToolStrip.ItemRemoved {
			add { ItemRemoved += value; }
			remove { ItemRemoved -= value; }
		}
		event EventHandler IToolStrip.LayoutCompleted {
			add { LayoutCompleted += value; }
			remove { LayoutCompleted -= value; }
		}
		event EventHandler IToolStrip.LayoutStyleChanged {
			add { LayoutStyleChanged += value; }
			remove { LayoutStyleChanged -= value; }
		}
		event PaintEventHandler IToolStrip.PaintGrip {
			add { PaintGrip += value; }
			remove { PaintGrip -= value; }
		}
		/// <summary>
		/// The constructor assigns Renderer before any caller can subscribe. Handlers added here
		/// see only later renderer changes.
		/// </summary>
		event EventHandler IToolStrip.RendererChanged {
			add { RendererChanged += value; }
			remove { RendererChanged -= value; }
		}

		// Interface IControl
		IAsyncResult IControl.BeginInvoke(Delegate c) { return BeginInvoke(c); }
		void IControl.BringToFront() { BringToFront(); }
		void IControl.DrawToBitmap(Bitmap c, Rectangle e) { DrawToBitmap(c, e); }
		DragDropEffects IControl.DoDragDrop(object c, DragDropEffects e) { return DoDragDrop(c, e); }
		bool IControl.Focus() { return Focus(); }
		void IControl.Hide() { Hide(); }
		void IControl.Invalidate() { Invalidate(); }
		void IControl.Invalidate(Rectangle c) { Invalidate(c); }
		void IControl.PerformLayout() { PerformLayout(); }
		Point IControl.PointToClient(Point c) { return PointToClient(c); }
		Point IControl.PointToScreen(Point c) { return PointToScreen(c); }
		Rectangle IControl.RectangleToClient(Rectangle c) { return RectangleToClient(c); }
		Rectangle IControl.RectangleToScreen(Rectangle c) { return RectangleToScreen(c); }
		/// <summary>
		/// Calls the inherited Select explicitly through base.
		/// </summary>
		void IControl.Select() { base.Select(); }
		void IControl.SendToBack() { SendToBack(); }
		void IControl.Show() { Show(); }
		void IControl.SuspendLayout() { SuspendLayout(); }
		void IControl.Update() { Update(); }

		/// <summary>
		/// Read-only, equal to Top plus Height. For example, Top 10 and Height 22 give Bottom 32.
		/// </summary>
		int IControl.Bottom {
			get { return Bottom; }
		}
		bool IControl.CanFocus {
			get { return CanFocus; }
		}
		bool IControl.CausesValidation {
			get { return CausesValidation; }
			set { CausesValidation = value; }
		}
		Rectangle IControl.ClientRectangle {
			get { return ClientRectangle; }
		}
		Size IControl.ClientSize {
			get { return ClientSize; }
			set { ClientSize = value; }
		}
		bool IControl.ContainsFocus {
			get { return ContainsFocus; }
		}
		bool IControl.Created {
			get { return Created; }
		}
		bool IControl.Disposing {
			get { return Disposing; }
		}
		bool IControl.Enabled {
			get { return Enabled; }
			set { Enabled = value; }
		}
		bool IControl.HasChildren {
			get { return HasChildren; }
		}
		/// <summary>
		/// Because AutoSize is turned off in the constructor, a height set here is kept rather than
		/// recomputed from the items.
		/// </summary>
		int IControl.Height {
			get { return Height; }
			set { Height = value; }
		}
		ImeMode IControl.ImeMode {
			get { return ImeMode; }
			set { ImeMode = value; }
		}
		bool IControl.IsDisposed {
			get { return IsDisposed; }
		}
		int IControl.Left {
			get { return Left; }
			set { Left = value; }
		}
		Point IControl.Location {
			get { return Location; }
			set { Location = value; }
		}
		/// <summary>
		/// Writing the name here replaces the id that the constructor stored in Name.
		/// </summary>
		string IControl.Name {
			get { return Name; }
			set { Name = value; }
		}
		/// <summary>
		/// Read-only, equal to Left plus Width. For example, Left 0 and Width 300 give Right 300.
		/// </summary>
		int IControl.Right {
			get { return Right; }
		}
		Size IControl.Size {
			get { return Size; }
			set { Size = value; }
		}
		int IControl.TabIndex {
			get { return TabIndex; }
			set { TabIndex = value; }
		}
		bool IControl.TabStop {
			get { return TabStop; }
			set { TabStop = value; }
		}
		object IControl.Tag {
			get { return Tag; }
			set { Tag = value; }
		}
		int IControl.Top {
			get { return Top; }
			set { Top = value; }
		}
		bool IControl.UseWaitCursor {
			get { return UseWaitCursor; }
			set { UseWaitCursor = value; }
		}
		bool IControl.Visible {
			get { return Visible; }
			set { Visible = value; }
		}
		int IControl.Width {
			get { return Width; }
			set { Width = value; }
		}

		/// <summary>
		/// As with the tool-strip events, each control event below forwards add and remove to the
		/// inherited event of the same name.
		/// </summary>
		event EventHandler IControl.BackColorChanged {
			add { BackColorChanged += value; }
			remove { BackColorChanged -= value; }
		}
		event EventHandler IControl.BackgroundImageChanged {
			add { BackgroundImageChanged += value; }
			remove { BackgroundImageChanged -= value; }
		}
		event EventHandler IControl.BackgroundImageLayoutChanged {
			add { BackgroundImageLayoutChanged += value; }
			remove { BackgroundImageLayoutChanged -= value; }
		}
		event EventHandler IControl.Click {
			add { Click += value; }
			remove { Click -= value; }
		}
		event EventHandler IControl.ClientSizeChanged {
			add { ClientSizeChanged += value; }
			remove { ClientSizeChanged -= value; }
		}
		event EventHandler IControl.ContextMenuChanged {
			add { ContextMenuChanged += value; }
			remove { ContextMenuChanged -= value; }
		}
		event EventHandler IControl.CursorChanged {
			add { CursorChanged += value; }
			remove { CursorChanged -= value; }
		}
		/// <summary>
		/// Raised when the Dock setter above passes a new value to base.Dock.
		/// </summary>
		event EventHandler IControl.DockChanged {
			add { DockChanged += value; }
			remove { DockChanged -= value; }
		}
		event EventHandler IControl.DoubleClick {
			add { DoubleClick += value; }
			remove { DoubleClick -= value; }
		}
		event DragEventHandler IControl.DragDrop {
			add { DragDrop += value; }
			remove { DragDrop -= value; }
		}
		event DragEventHandler IControl.DragEnter {
			add { DragEnter += value; }
			remove { DragEnter -= value; }
		}
		event EventHandler IControl.DragLeave {
			add { DragLeave += value; }
			remove { DragLeave -= value; }
		}
		event DragEventHandler IControl.DragOver {
			add { DragOver += value; }
			remove { DragOver -= value; }
		}
		event EventHandler IControl.EnabledChanged {
			add { EnabledChanged += value; }
			remove { EnabledChanged -= value; }
		}
		event EventHandler IControl.Enter {
			add { Enter += value; }
			remove { Enter -= value; }
		}
		event EventHandler IControl.FontChanged {
			add { FontChanged += value; }
			remove { FontChanged -= value; }
		}
		event EventHandler IControl.ForeColorChanged {
			add { ForeColorChanged += value; }
			remove { ForeColorChanged -= value; }
		}
		event GiveFeedbackEventHandler IControl.GiveFeedback {
			add { GiveFeedback += value; }
			remove { GiveFeedback -= value; }
		}
		event EventHandler IControl.GotFocus {
			add { GotFocus += value; }
			remove { GotFocus -= value; }
		}
		event HelpEventHandler IControl.HelpRequested {
			add { HelpRequested += value; }
			remove { HelpRequested -= value; }
		}
		event InvalidateEventHandler IControl.Invalidated {
			add { Invalidated += value; }
			remove { Invalidated -= value; }
		}
		event KeyEventHandler IControl.KeyDown {
			add { KeyDown += value; }
			remove { KeyDown -= value; }
		}
		event KeyEventHandler IControl.KeyUp {
			add { KeyUp += value; }
			remove { KeyUp -= value; }
		}
		event KeyPressEventHandler IControl.KeyPress {
			add { KeyPress += value; }
			remove { KeyPress -= value; }
		}
		event EventHandler IControl.Leave {
			add { Leave += value; }
			remove { Leave -= value; }
		}
		event EventHandler IControl.LostFocus {
			add { LostFocus += value; }
			remove { LostFocus -= value; }
		}
		event MouseEventHandler IControl.MouseClick {
			add { MouseClick += value; }
			remove { MouseClick -= value; }
		}
		event MouseEventHandler IControl.MouseDoubleClick {
			add { MouseDoubleClick += value; }
			remove { MouseDoubleClick -= value; }
		}
		event EventHandler IControl.MouseEnter {
			add { MouseEnter += value; }
			remove { MouseEnter -= value; }
		}
		event MouseEventHandler IControl.MouseDown {
			add { MouseDown += value; }
			remove { MouseDown -= value; }
		}
		event MouseEventHandler IControl.MouseUp {
			add { MouseUp += value; }
			remove { MouseUp -= value; }
		}
		event EventHandler IControl.MouseHover {
			add { MouseHover += value; }
			remove { MouseHover -= value; }
		}
		event EventHandler IControl.MouseLeave {
			add { MouseLeave += value; }
			remove { MouseLeave -= value; }
		}
		event MouseEventHandler IControl.MouseMove {
			add { MouseMove += value; }
			remove { MouseMove -= value; }
		}
		event MouseEventHandler IControl.MouseWheel {
			add { MouseWheel += value; }
			remove { MouseWheel -= value; }
		}
		event EventHandler IControl.ParentChanged {
			add { ParentChanged += value; }
			remove { ParentChanged -= value; }
		}
		event EventHandler IControl.RegionChanged {
			add { RegionChanged += value; }
			remove { RegionChanged -= value; }
		}
		event EventHandler IControl.Resize {
			add { Resize += value; }
			remove { Resize -= value; }
		}
		event EventHandler IControl.SizeChanged {
			add { SizeChanged += value; }
			remove { SizeChanged -= value; }
		}
		event EventHandler IControl.TabIndexChanged {
			add { TabIndexChanged += value; }
			remove { TabIndexChanged -= value; }
		}
		event EventHandler IControl.TabStopChanged {
			add { TabStopChanged += value; }
			remove { TabStopChanged -= value; }
		}
		event EventHandler IControl.TextChanged {
			add { TextChanged += value; }
			remove { TextChanged -= value; }
		}
		event EventHandler IControl.Validated {
			add { Validated += value; }
			remove { Validated -= value; }
		}
		event CancelEventHandler IControl.Validating {
			add { Validating += value; }
			remove { Validating -= value; }
		}
		/// <summary>
		/// Raised when Visible changes, including through the Show and Hide members forwarded
		/// above.
		/// </summary>
		event EventHandler IControl.VisibleChanged {
			add { VisibleChanged += value; }
			remove { VisibleChanged -= value; }
		}
	}
}
