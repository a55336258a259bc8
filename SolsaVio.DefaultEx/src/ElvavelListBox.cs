/*
 * Wraps the WinForms ListBox so the rest of the program can drive it through the IListBox,
 * IControl and IThemedControl interfaces instead of the concrete type. Theming goes through one
 * ThemeAdapter created in the constructor. UpdateTheme hands the adapter a theme and a parent,
 * then UpdateSchema lets the adapter apply them to this control, and OnDrawBorder reads the
 * adapter's current element to pick a border color. The properties hidden with new convert between
 * the interface types and the WinForms types with as-casts. The long run of explicit interface
 * members forwards each call or event subscription straight to the inherited ListBox or Control
 * member, so apart from the adapter the class keeps no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx {
    /// <include file='XMLSummary.xml' path='SolsaVio_DefaultEx/ElvavelListBox/CtlDesc' />
    public class ElvavelListBox : ListBox, IListBox, IControl, IThemedControl {
        /// <summary>
        /// Holds the theme state for this control. It is created once in the constructor and not
        /// reassigned in this class, so UpdateTheme, UpdateSchema, LayoutPath and OnDrawBorder all
        /// work on the same adapter instance.
        /// </summary>
        private ThemeAdapter<ThemeElement> _theme;
        /// <include file='XMLSummary.xml' path='SolsaVio_DefaultEx/ElvavelListBox/Ctor' />
        public ElvavelListBox(string name) {
            // Stores the caller's name on the control; the explicit IControl.Name property later
            // reads and writes this same value.
            this.Name = name;
            // The adapter exists from construction onward, so LayoutPath and UpdateSchema can be
            // called before any UpdateTheme without hitting a null field; what they yield in that
            // state depends on the adapter.
            this._theme = new ThemeAdapter<ThemeElement>("list-box");
            this.BorderStyle = BorderStyle.FixedSingle;
        }
        /// <include file='XMLSummary.xml' path='SolsaVio_DefaultEx/ElvavelListBox/ContextMenu' />
        public new IContextMenu ContextMenu {
            // The as-cast returns null when the base menu is a ContextMenu that does not implement
            // IContextMenu, so a null here does not prove that no menu is attached.
            get { return base.ContextMenu as IContextMenu; }
            // Assigning an IContextMenu that is not a WinForms ContextMenu makes the cast yield
            // null, which clears the base menu rather than throwing.
            set { base.ContextMenu = value as ContextMenu; }
        }
        /// <include file='XMLSummary.xml' path='SolsaVio_DefaultEx/ElvavelListBox/ContextMenuStrip' />
        public new IContextMenuStrip ContextMenuStrip {
            // Same conversion as ContextMenu: a null result can mean the attached strip simply
            // lacks the interface.
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            // A value that is not a ContextMenuStrip becomes null and removes any strip already
            // set.
            set { base.ContextMenuStrip = value as ContextMenuStrip; }
        }
        /// <include file='XMLSummary.xml' path='SolsaVio_DefaultEx/ElvavelListBox/Parent' />
        public new IControl Parent {
            // Returns null if the parent is a plain WinForms control that does not implement
            // IControl, even though this control is parented.
            get { return base.Parent as IControl; }
            // A value that is not a Control is cast to null, which detaches this control from its
            // current parent.
            set { base.Parent = value as Control; }
        }
        /// <include file='XMLSummary.xml' path='SolsaVio_DefaultEx/ElvavelListBox/TopLevelControl' />
        public new IControl TopLevelControl {
            // A top-level form that does not implement IControl yields null here, as does a
            // control that has no top-level ancestor.
            get { return base.TopLevelControl as IControl; }
        }
        /// <include file='XMLSummary.xml' path='SolsaVio_DefaultEx/ElvavelListBox/Controls' />
        public new System.Collections.IList Controls {
            // Returns the base control collection typed as the non-generic IList, so callers can
            // add or remove child controls without referencing WinForms collection types.
            get { return base.Controls; }
        }

        /// <include file='XMLSummary.xml' path='SolsaVio_DefaultEx/ElvavelListBox/GetControlObj' />
        public object GetControlObj() { return this; }
        /// <include file='XMLSummary.xml' path='SolsaVio_DefaultEx/ElvavelListBox/LayoutPath' />
        public string LayoutPath { get { return this._theme.LayoutPath; } }
        /// <include file='XMLSummary.xml' path='SolsaVio_DefaultEx/ElvavelListBox/UpdateTheme' />
        public void UpdateTheme(Theme theme, ThemeObject parent) {
            // SetTheme receives the theme, the parent theme object and this control. UpdateSchema
            // runs afterwards; moving it before SetTheme would apply the schema with the adapter's
            // previous theme and parent.
            this._theme.SetTheme(theme, parent, this);
            this.UpdateSchema();
        }
        /// <include file='XMLSummary.xml' path='SolsaVio_DefaultEx/ElvavelListBox/UpdateSchema' />
        public void UpdateSchema() {
            // Passes this control to the adapter as the styling target. Callers can use it on its
            // own to reapply the current theme without supplying a new one.
            this._theme.UpdateSchema(this);
        }
        /// <include file='XMLSummary.xml' path='SolsaVio_DefaultEx/ElvavelListBox/OnDrawBorder' />
        protected virtual void OnDrawBorder(Graphics g) {
            // A null Graphics returns at once, so nothing is drawn.
            if(g == null) { return; }
            // A BorderColor of zero skips the pen and the rectangle entirely, leaving the control
            // without a themed outline.
            if(this._theme.AvailableElement.BorderColor != 0) {
                // GetColor turns the element's stored BorderColor into a Color for the pen, and
                // the using block disposes the pen once the rectangle is drawn.
                using(var pen = new Pen(this._theme.GetColor(this._theme.AvailableElement.BorderColor))) {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    // Width and height are reduced by one because DrawRectangle with a one-pixel
                    // pen also covers the far edge. For a 100 by 50 control the outline runs from
                    // (0,0) to (99,49), which are the last visible pixels.
                    g.DrawRectangle(pen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                }
            }
            g.Dispose();
        }
        /// <include file='XMLSummary.xml' path='SolsaVio_DefaultEx/ElvavelListBox/WndProc' />
        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);
        }

        /// <summary>
        /// Explicit IListBox implementations: each member forwards to the ListBox member with the
        /// same name. Because they are explicit, they are reachable only through an IListBox
        /// reference, so this.BeginUpdate() here binds to the inherited method instead of
        /// recursing.
        /// </summary>
        void IListBox.BeginUpdate() { this.BeginUpdate(); }
        void IListBox.ClearSelected() { this.ClearSelected(); }
        void IListBox.EndUpdate() { this.EndUpdate(); }
        /// <summary>
        /// FindString and FindStringExact pass the text and the optional start index through
        /// unchanged, so the ListBox search rules and its ListBox.NoMatches result reach the caller
        /// as they are.
        /// </summary>
        int IListBox.FindString(string c) { return this.FindString(c); }
        int IListBox.FindString(string c, int e) { return this.FindString(c, e); }
        int IListBox.FindStringExact(string c) { return this.FindStringExact(c); }
        int IListBox.FindStringExact(string c, int e) { return this.FindStringExact(c, e); }
        int IListBox.GetItemHeight(int c) { return this.GetItemHeight(c); }
        Rectangle IListBox.GetItemRectangle(int c) { return this.GetItemRectangle(c); }
        string IListBox.GetItemText(object c) { return this.GetItemText(c); }
        bool IListBox.GetSelected(int c) { return this.GetSelected(c); }
        /// <summary>
        /// Property setters write straight to the base control, so assigning DataSource,
        /// DisplayMember or ValueMember through the interface has the same binding effects as
        /// setting them on the ListBox.
        /// </summary>
        int IListBox.ColumnWidth { get { return this.ColumnWidth; } set { this.ColumnWidth = value; } }
        ListBox.IntegerCollection IListBox.CustomTabOffsets { get { return this.CustomTabOffsets; } }
        object IListBox.DataSource { get { return this.DataSource; } set { this.DataSource = value; } }
        string IListBox.DisplayMember { get { return this.DisplayMember; } set { this.DisplayMember = value; } }
        int IListBox.HorizontalExtent { get { return this.HorizontalExtent; } set { this.HorizontalExtent = value; } }
        bool IListBox.HorizontalScrollbar { get { return this.HorizontalScrollbar; } set { this.HorizontalScrollbar = value; } }
        /// <summary>
        /// Items, SelectedIndices and SelectedItems hand out the control's own collections, so
        /// changes made through them act on the list itself.
        /// </summary>
        ListBox.ObjectCollection IListBox.Items { get { return this.Items; } }
        bool IListBox.MultiColumn { get { return this.MultiColumn; } set { this.MultiColumn = value; } }
        bool IListBox.ScrollAlwaysVisible { get { return this.ScrollAlwaysVisible; } set { this.ScrollAlwaysVisible = value; } }
        ListBox.SelectedIndexCollection IListBox.SelectedIndices { get { return this.SelectedIndices; } }
        object IListBox.SelectedItem { get { return this.SelectedItem; } set { this.SelectedItem = value; } }
        ListBox.SelectedObjectCollection IListBox.SelectedItems { get { return this.SelectedItems; } }
        object IListBox.SelectedValue { get { return this.SelectedValue; } set { this.SelectedValue = value; } }
        bool IListBox.Sorted { get { return this.Sorted; } set { this.Sorted = value; } }
        string IListBox.ValueMember { get { return this.ValueMember; } set { this.ValueMember = value; } }
        bool IListBox.UseTabStops { get { return this.UseTabStops; } set { this.UseTabStops = value; } }
        /// <summary>
        /// Event accessors attach and detach handlers on the base events, so removing a handler
        /// through the interface removes the same delegate whether it was added through the
        /// interface or directly on the control.
        /// </summary>
        event EventHandler IListBox.ValueMemberChanged { add { this.ValueMemberChanged += value; } remove { this.ValueMemberChanged -= value; } }
        event EventHandler IListBox.SelectedIndexChanged { add { this.SelectedIndexChanged += value; } remove { this.SelectedIndexChanged -= value; } }

        /// <summary>
        /// Explicit IControl implementations follow the same pattern as IListBox: each call goes to
        /// the inherited Control member, keeping the interface a thin view over the real control.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate c) { return this.BeginInvoke(c); }
        void IControl.BringToFront() { this.BringToFront(); }
        void IControl.DrawToBitmap(Bitmap c, Rectangle e) { this.DrawToBitmap(c, e); }
        DragDropEffects IControl.DoDragDrop(object c, DragDropEffects e) { return this.DoDragDrop(c, e); }
        /// <summary>
        /// Returns the base result, which is false when the control cannot take focus.
        /// </summary>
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
        /// Each IControl event subscription is forwarded to the matching Control event, including
        /// those with specific handler types such as DragEventHandler and KeyEventHandler.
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
        event System.ComponentModel.CancelEventHandler IControl.Validating { add { this.Validating += value; } remove { this.Validating -= value; } }
        event EventHandler IControl.VisibleChanged { add { this.VisibleChanged += value; } remove { this.VisibleChanged -= value; } }
        /// <summary>
        /// Bottom, Right, Created, IsDisposed and similar members expose only getters because the
        /// base properties they forward to are read-only.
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
    }
}
