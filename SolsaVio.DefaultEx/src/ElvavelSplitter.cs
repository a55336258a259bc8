/*
 * Adapts a WinForms Splitter to the ISplitter and IControl interfaces so code written against
 * those interfaces can place, size and listen to a splitter bar. All behaviour is inherited from
 * Splitter, and the class itself only forwards calls. The public ISplitter members translate
 * between interface types and WinForms types, and return null where an object does not implement
 * the wanted interface. The IControl members are implemented explicitly, so they are reachable
 * only through an IControl reference, and each one calls the inherited Control member of the same
 * name. GetControlObj hands back the splitter itself for callers that need the concrete control.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx {
    /// <summary>
    /// Derives from Splitter instead of wrapping one, so this instance is itself the control that
    /// goes into a parent's Controls collection.
    /// </summary>
    public class ElvavelSplitter : Splitter, ISplitter, IControl {
        /// <summary>
        /// The given name is stored in Control.Name, the same value IControl.Name later reads and
        /// writes.
        /// </summary>
        public ElvavelSplitter(string name) {
            Name = name;
        }

        #region ISplitter Members
        /// <summary>
        /// This property has the same name as Control.ContextMenu, so the base property is reached
        /// by casting this to Control. An unqualified ContextMenu here would re-enter this
        /// property. The setter uses as, so any value that is not a WinForms ContextMenu, including
        /// null, clears the menu.
        /// </summary>
        public IContextMenu ContextMenu {
            get => ((Control)this).ContextMenu as IContextMenu;
            set => ((Control)this).ContextMenu = value as System.Windows.Forms.ContextMenu;
        }

        /// <summary>
        /// Uses the same pattern as ContextMenu: the getter returns null unless the attached strip
        /// also implements IContextMenuStrip, and a non-WinForms value clears the strip.
        /// </summary>
        public IContextMenuStrip ContextMenuStrip {
            get => ((Control)this).ContextMenuStrip as IContextMenuStrip;
            set => ((Control)this).ContextMenuStrip = value as System.Windows.Forms.ContextMenuStrip;
        }

        /// <summary>
        /// Setting an IControl that is not a WinForms Control assigns null, which takes the
        /// splitter out of its current parent.
        /// </summary>
        public IControl Parent {
            get => base.Parent as IControl;
            set => base.Parent = value as Control;
        }

        /// <summary>
        /// Returns null while the splitter has no top-level control, or when that control, such as
        /// the hosting form, does not implement IControl.
        /// </summary>
        public IControl TopLevelControl => base.TopLevelControl as IControl;

        /// <summary>
        /// Exposes the live ControlCollection through its IList interface, so changes made through
        /// it alter the splitter's children directly.
        /// </summary>
        public IList Controls => base.Controls;

        /// <summary>
        /// Returns this instance, which is the object to pass wherever a concrete Control is
        /// needed.
        /// </summary>
        public object GetControlObj() {
            return this;
        }

        /// <summary>
        /// Forwards ISplitter subscriptions to Splitter.SplitterMoved, raised once the bar has been
        /// moved, and to SplitterMoving, raised while it is being dragged.
        /// </summary>
        event SplitterEventHandler ISplitter.SplitterMoved {
            add => SplitterMoved += value;
            remove => SplitterMoved -= value;
        }

        event SplitterEventHandler ISplitter.SplitterMoving {
            add => SplitterMoving += value;
            remove => SplitterMoving -= value;
        }

        #endregion

        #region IControl Members
        /// <summary>
        /// Inside each explicit implementation the unqualified call binds to the inherited Control
        /// member, because explicit members are not visible by simple name, so nothing recurses.
        /// BeginInvoke queues the delegate on the thread that owns the window handle and needs that
        /// handle to exist.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate c) {
            return BeginInvoke(c);
        }

        void IControl.BringToFront() {
            BringToFront();
        }

        /// <summary>
        /// Renders the splitter into the given bitmap within the given rectangle.
        /// </summary>
        void IControl.DrawToBitmap(Bitmap c, Rectangle e) {
            DrawToBitmap(c, e);
        }

        /// <summary>
        /// Starts a drag operation from this control and returns the effect chosen by the drop
        /// target.
        /// </summary>
        DragDropEffects IControl.DoDragDrop(object c, DragDropEffects e) {
            return DoDragDrop(c, e);
        }

        /// <summary>
        /// Returns false when the control could not take focus, for example while it is hidden or
        /// disabled.
        /// </summary>
        bool IControl.Focus() {
            return Focus();
        }

        void IControl.Hide() {
            Hide();
        }

        void IControl.Invalidate() {
            Invalidate();
        }

        /// <summary>
        /// The rectangle is in client coordinates, and only that area is marked for repainting.
        /// </summary>
        void IControl.Invalidate(Rectangle c) {
            Invalidate(c);
        }

        void IControl.PerformLayout() {
            PerformLayout();
        }

        /// <summary>
        /// Converts between screen and client coordinates. For example, with the client origin at
        /// screen point (100, 50), PointToClient maps (110, 60) to (10, 10), and PointToScreen maps
        /// it back.
        /// </summary>
        Point IControl.PointToClient(Point c) {
            return PointToClient(c);
        }

        Point IControl.PointToScreen(Point c) {
            return PointToScreen(c);
        }

        /// <summary>
        /// Applies the same conversion to a rectangle's location and leaves its size unchanged.
        /// </summary>
        Rectangle IControl.RectangleToClient(Rectangle c) {
            return RectangleToClient(c);
        }

        Rectangle IControl.RectangleToScreen(Rectangle c) {
            return RectangleToScreen(c);
        }

        void IControl.Select() {
            Select();
        }

        void IControl.SendToBack() {
            SendToBack();
        }

        void IControl.Show() {
            Show();
        }

        /// <summary>
        /// SuspendLayout defers layout logic on this control until layout is resumed on it.
        /// PerformLayout forces a layout pass at once.
        /// </summary>
        void IControl.SuspendLayout() {
            SuspendLayout();
        }

        /// <summary>
        /// Repaints any invalidated region immediately instead of waiting for the next paint
        /// message.
        /// </summary>
        void IControl.Update() {
            Update();
        }

        /// <summary>
        /// Bottom and Right are read-only and derived from position plus size, so Top 10 with
        /// Height 4 gives Bottom 14.
        /// </summary>
        int IControl.Bottom => Bottom;

        bool IControl.CanFocus => CanFocus;

        bool IControl.CausesValidation {
            get => CausesValidation;
            set => CausesValidation = value;
        }

        Rectangle IControl.ClientRectangle => ClientRectangle;

        Size IControl.ClientSize {
            get => ClientSize;
            set => ClientSize = value;
        }

        bool IControl.ContainsFocus => ContainsFocus;

        bool IControl.Created => Created;

        /// <summary>
        /// Disposing is true only while disposal is in progress, and IsDisposed becomes true once
        /// it has finished.
        /// </summary>
        bool IControl.Disposing => Disposing;

        bool IControl.Enabled {
            get => Enabled;
            set => Enabled = value;
        }

        bool IControl.HasChildren => HasChildren;

        int IControl.Height {
            get => Height;
            set => Height = value;
        }

        ImeMode IControl.ImeMode {
            get => ImeMode;
            set => ImeMode = value;
        }

        bool IControl.IsDisposed => IsDisposed;

        int IControl.Left {
            get => Left;
            set => Left = value;
        }

        /// <summary>
        /// Location, Size, Left, Top, Width and Height write through to the control's bounds. While
        /// the splitter is docked, the parent's layout can overwrite the values written here.
        /// </summary>
        Point IControl.Location {
            get => Location;
            set => Location = value;
        }

        /// <summary>
        /// Reads and writes the same Control.Name that the constructor set.
        /// </summary>
        string IControl.Name {
            get => Name;
            set => Name = value;
        }

        int IControl.Right => Right;

        Size IControl.Size {
            get => Size;
            set => Size = value;
        }

        int IControl.TabIndex {
            get => TabIndex;
            set => TabIndex = value;
        }

        bool IControl.TabStop {
            get => TabStop;
            set => TabStop = value;
        }

        object IControl.Tag {
            get => Tag;
            set => Tag = value;
        }

        int IControl.Top {
            get => Top;
            set => Top = value;
        }

        bool IControl.UseWaitCursor {
            get => UseWaitCursor;
            set => UseWaitCursor = value;
        }

        bool IControl.Visible {
            get => Visible;
            set => Visible = value;
        }

        int IControl.Width {
            get => Width;
            set => Width = value;
        }

        /// <summary>
        /// Each event below passes subscriptions on to the inherited Control event of the same
        /// name. Control therefore stores and raises the handlers, and they receive this splitter
        /// as sender.
        /// </summary>
        event System.EventHandler IControl.BackColorChanged {
            add => BackColorChanged += value;
            remove => BackColorChanged -= value;
        }

        event System.EventHandler IControl.BackgroundImageChanged {
            add => BackgroundImageChanged += value;
            remove => BackgroundImageChanged -= value;
        }

        event System.EventHandler IControl.BackgroundImageLayoutChanged {
            add => BackgroundImageLayoutChanged += value;
            remove => BackgroundImageLayoutChanged -= value;
        }

        event System.EventHandler IControl.Click {
            add => Click += value;
            remove => Click -= value;
        }

        event System.EventHandler IControl.ClientSizeChanged {
            add => ClientSizeChanged += value;
            remove => ClientSizeChanged -= value;
        }

        event System.EventHandler IControl.ContextMenuChanged {
            add => ContextMenuChanged += value;
            remove => ContextMenuChanged -= value;
        }

        event System.EventHandler IControl.CursorChanged {
            add => CursorChanged += value;
            remove => CursorChanged -= value;
        }

        event System.EventHandler IControl.DockChanged {
            add => DockChanged += value;
            remove => DockChanged -= value;
        }

        event System.EventHandler IControl.DoubleClick {
            add => DoubleClick += value;
            remove => DoubleClick -= value;
        }

        event DragEventHandler IControl.DragDrop {
            add => DragDrop += value;
            remove => DragDrop -= value;
        }

        event DragEventHandler IControl.DragEnter {
            add => DragEnter += value;
            remove => DragEnter -= value;
        }

        event System.EventHandler IControl.DragLeave {
            add => DragLeave += value;
            remove => DragLeave -= value;
        }

        event DragEventHandler IControl.DragOver {
            add => DragOver += value;
            remove => DragOver -= value;
        }

        event System.EventHandler IControl.EnabledChanged {
            add => EnabledChanged += value;
            remove => EnabledChanged -= value;
        }

        event System.EventHandler IControl.Enter {
            add => Enter += value;
            remove => Enter -= value;
        }

        event System.EventHandler IControl.FontChanged {
            add => FontChanged += value;
            remove => FontChanged -= value;
        }

        event System.EventHandler IControl.ForeColorChanged {
            add => ForeColorChanged += value;
            remove => ForeColorChanged -= value;
        }

        /// <summary>
        /// Raised on this control while a drag it started with DoDragDrop is in progress, so the
        /// cursor feedback can be adjusted.
        /// </summary>
        event GiveFeedbackEventHandler IControl.GiveFeedback {
            add => GiveFeedback += value;
            remove => GiveFeedback -= value;
        }

        event System.EventHandler IControl.GotFocus {
            add => GotFocus += value;
            remove => GotFocus -= value;
        }

        event HelpEventHandler IControl.HelpRequested {
            add => HelpRequested += value;
            remove => HelpRequested -= value;
        }

        /// <summary>
        /// The event args carry the rectangle that was invalidated.
        /// </summary>
        event InvalidateEventHandler IControl.Invalidated {
            add => Invalidated += value;
            remove => Invalidated -= value;
        }

        event KeyEventHandler IControl.KeyDown {
            add => KeyDown += value;
            remove => KeyDown -= value;
        }

        event KeyEventHandler IControl.KeyUp {
            add => KeyUp += value;
            remove => KeyUp -= value;
        }

        /// <summary>
        /// KeyPress delivers the typed character, while KeyDown and KeyUp deliver key codes and
        /// modifier state.
        /// </summary>
        event KeyPressEventHandler IControl.KeyPress {
            add => KeyPress += value;
            remove => KeyPress -= value;
        }

        event System.EventHandler IControl.Leave {
            add => Leave += value;
            remove => Leave -= value;
        }

        event System.EventHandler IControl.LostFocus {
            add => LostFocus += value;
            remove => LostFocus -= value;
        }

        event MouseEventHandler IControl.MouseClick {
            add => MouseClick += value;
            remove => MouseClick -= value;
        }

        event MouseEventHandler IControl.MouseDoubleClick {
            add => MouseDoubleClick += value;
            remove => MouseDoubleClick -= value;
        }

        event System.EventHandler IControl.MouseEnter {
            add => MouseEnter += value;
            remove => MouseEnter -= value;
        }

        event MouseEventHandler IControl.MouseDown {
            add => MouseDown += value;
            remove => MouseDown -= value;
        }

        event MouseEventHandler IControl.MouseUp {
            add => MouseUp += value;
            remove => MouseUp -= value;
        }

        event System.EventHandler IControl.MouseHover {
            add => MouseHover += value;
            remove => MouseHover -= value;
        }

        event System.EventHandler IControl.MouseLeave {
            add => MouseLeave += value;
            remove => MouseLeave -= value;
        }

        event MouseEventHandler IControl.MouseMove {
            add => MouseMove += value;
            remove => MouseMove -= value;
        }

        /// <summary>
        /// The args carry Delta, a signed count of wheel movement that is positive when the wheel
        /// is rolled away from the user.
        /// </summary>
        event MouseEventHandler IControl.MouseWheel {
            add => MouseWheel += value;
            remove => MouseWheel -= value;
        }

        event System.EventHandler IControl.ParentChanged {
            add => ParentChanged += value;
            remove => ParentChanged -= value;
        }

        event System.EventHandler IControl.RegionChanged {
            add => RegionChanged += value;
            remove => RegionChanged -= value;
        }

        event System.EventHandler IControl.Resize {
            add => Resize += value;
            remove => Resize -= value;
        }

        event System.EventHandler IControl.SizeChanged {
            add => SizeChanged += value;
            remove => SizeChanged -= value;
        }

        event System.EventHandler IControl.TabIndexChanged {
            add => TabIndexChanged += value;
            remove => TabIndexChanged -= value;
        }

        event System.EventHandler IControl.TabStopChanged {
            add => TabStopChanged += value;
            remove => TabStopChanged -= value;
        }

        event System.EventHandler IControl.TextChanged {
            add => TextChanged += value;
            remove => TextChanged -= value;
        }

        event System.EventHandler IControl.Validated {
            add => Validated += value;
            remove => Validated -= value;
        }

        /// <summary>
        /// A Validating handler that sets Cancel to true keeps focus on the control and suppresses
        /// Validated.
        /// </summary>
        event System.ComponentModel.CancelEventHandler IControl.Validating {
            add => Validating += value;
            remove => Validating -= value;
        }

        /// <summary>
        /// Also raised when the IControl Show or Hide methods above change visibility.
        /// </summary>
        event System.EventHandler IControl.VisibleChanged {
            add => VisibleChanged += value;
            remove => VisibleChanged -= value;
        }

        #endregion
    }
}
