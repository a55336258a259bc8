/*
 * Extends the standard DomainUpDown with a themed one-pixel border and exposes it through
 * IDomainUpDown, IControl and IThemedControl. The theme is held in a ThemeAdapter created in the
 * constructor. UpdateTheme passes a new theme and parent into the adapter and then refreshes the
 * schema, and the border colour is read from the adapter's AvailableElement at paint time. After
 * each WM_PAINT or WM_CTLCOLOREDIT message, WndProc lets the base control paint first and then
 * draws the border over it, but only while BorderStyle is FixedSingle. Every other member forwards
 * to the inherited DomainUpDown or Control member of the same name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using System.Drawing;

    /// <summary>
    /// The interface-typed ContextMenuStrip, Parent, TopLevelControl and Controls properties hide
    /// the base members with the same null-on-mismatch casts used in ElvavelControl.
    /// </summary>
    internal class ElvavelDomainUpDown : DomainUpDown, IDomainUpDown, IControl, IThemedControl
    {
        /// <summary>
        /// These are the Win32 message identifiers checked in WndProc. WM_PAINT is the window's own
        /// paint request, and WM_CTLCOLOREDIT is sent to a window before a child edit control is
        /// drawn.
        /// </summary>
        private const int WM_PAINT = 0x000F;
        private const int WM_CTLCOLOREDIT = 0x0133;

        /// <summary>
        /// This adapter is created once per instance and kept for its lifetime. OnDrawBorder,
        /// LayoutPath, UpdateTheme and UpdateSchema all read through it, so it must exist before
        /// the first paint message arrives.
        /// </summary>
        private ThemeAdapter<ThemeElement> _theme;

        /// <summary>
        /// The key string is passed to the adapter unchanged. BorderStyle is set to FixedSingle
        /// here because WndProc draws the themed border only in that style; without this line no
        /// custom border would appear.
        /// </summary>
        public ElvavelDomainUpDown(string name)
        {
            this.Name = name;
            this._theme = new ThemeAdapter<ThemeElement>("domain-updown");
            this.BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// Same null rules as in ElvavelControl: the getter returns null for a menu that does not
        /// implement IContextMenu, and a value that is not a ContextMenu clears the menu.
        /// </summary>
        public IContextMenu ContextMenu
        {
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as ContextMenu; }
        }

        public IContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as ContextMenuStrip; }
        }

        public IControl Parent
        {
            get { return base.Parent as IControl; }
            set { base.Parent = value as Control; }
        }

        public IControl TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }

        public new System.Collections.IList Controls
        {
            get { return base.Controls; }
        }

        #region IThemedControl Members

        /// <summary>
        /// Returns this same instance typed as object, so interface-based callers can reach the
        /// concrete DomainUpDown.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }

        /// <summary>
        /// The value is read straight from the adapter on each call; nothing is cached in this
        /// class.
        /// </summary>
        public string LayoutPath
        {
            get { return this._theme.LayoutPath; }
        }

        /// <summary>
        /// SetTheme must run before UpdateSchema, so that the schema refresh works against the new
        /// theme and parent. Calling UpdateSchema alone leaves the adapter's current theme in
        /// place, because it passes no theme.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            this._theme.SetTheme(theme, parent, this);
            this.UpdateSchema();
        }

        /// <summary>
        /// Passes only this control to the adapter. It can therefore be called on its own whenever
        /// the schema should be reapplied from the adapter's existing theme.
        /// </summary>
        public void UpdateSchema()
        {
            this._theme.UpdateSchema(this);
        }

        #endregion

        /// <summary>
        /// Takes ownership of g and disposes it at the end whether or not a border is drawn, so
        /// callers must not use it afterwards. An override that replaces this body has to dispose
        /// it too, because WndProc never does. A BorderColor of 0 draws nothing; any other value is
        /// turned into a Color by the adapter's GetColor.
        /// </summary>
        protected virtual void OnDrawBorder(Graphics g)
        {
            if (g == null) return;

            if (this._theme.AvailableElement.BorderColor != 0)
            {
                using (Pen p = new Pen(this._theme.GetColor(this._theme.AvailableElement.BorderColor)))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    // Width - 1 and Height - 1 keep the right and bottom edges inside the window,
                    // because DrawRectangle with a one-pixel pen covers width + 1 pixels. For a
                    // 120 by 22 control, the outline runs from 0,0 to 119,21.
                    g.DrawRectangle(p, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                }
            }
            // This line is reached even when no border colour is set, so the Graphics created in
            // WndProc is released on every path except a null argument.
            g.Dispose();
        }

        protected override void WndProc(ref Message m)
        {
            // Base handling runs first so the native control has painted its own content. The
            // border is then drawn on top; in the other order the base paint would cover it.
            base.WndProc(ref m);

            // Both messages trigger a redraw, so the border is restored after the window paints
            // and also after its edit part is drawn.
            if (WM_PAINT == m.Msg || WM_CTLCOLOREDIT == m.Msg)
            {
                if (BorderStyle.FixedSingle == this.BorderStyle)
                {
                    // A new Graphics is made for each qualifying message and handed to
                    // OnDrawBorder, which disposes it. The handle is guaranteed to exist here
                    // because the window is receiving messages.
                    Graphics g = Graphics.FromHwnd(this.Handle);

                    this.OnDrawBorder(g);
                }
            }
        }

        /// <summary>
        /// Returns the live item collection. Adding, removing or reordering through it changes the
        /// control's choices immediately.
        /// </summary>
        System.Windows.Forms.DomainUpDown.DomainUpDownItemCollection IDomainUpDown.Items
        {
            get { return base.Items; }
        }

        Padding IDomainUpDown.Padding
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

        /// <summary>
        /// DomainUpDown accepts -1 for no selection and throws ArgumentOutOfRangeException below -1
        /// or at Items.Count and above. For example, with 3 items only -1 through 2 are valid.
        /// </summary>
        int IDomainUpDown.SelectedIndex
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

        /// <summary>
        /// DomainUpDown keeps this property in step with SelectedIndex, so reading one after
        /// setting the other reflects the same entry.
        /// </summary>
        object IDomainUpDown.SelectedItem
        {
            get
            {
                return base.SelectedItem;
            }
            set
            {
                base.SelectedItem = value;
            }
        }

        /// <summary>
        /// When true, DomainUpDown keeps Items in sorted order, so indexes taken before an insert
        /// may no longer point at the same item.
        /// </summary>
        bool IDomainUpDown.Sorted
        {
            get
            {
                return base.Sorted;
            }
            set
            {
                base.Sorted = value;
            }
        }

        /// <summary>
        /// When true, stepping beyond either end of Items wraps to the other end. When false,
        /// stepping stops at the first or last item.
        /// </summary>
        bool IDomainUpDown.Wrap
        {
            get
            {
                return base.Wrap;
            }
            set
            {
                base.Wrap = value;
            }
        }

        /// <summary>
        /// Both accessors go through base, so these handlers share the invocation list of the
        /// inherited PaddingChanged and SelectedItemChanged events.
        /// </summary>
        event EventHandler IDomainUpDown.PaddingChanged
        {
            add { base.PaddingChanged += value; }
            remove { base.PaddingChanged -= value; }
        }

        event EventHandler IDomainUpDown.SelectedItemChanged
        {
            add { base.SelectedItemChanged += value; }
            remove { base.SelectedItemChanged -= value; }
        }

        #region IControl Members

        /// <summary>
        /// As in ElvavelControl, this.X inside an explicit member binds to the public inherited
        /// method, not back to the interface member, so none of these forwards recurse.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate c)
        {
            return this.BeginInvoke(c);
        }

        void IControl.BringToFront()
        {
            this.BringToFront();
        }

        void IControl.DrawToBitmap(Bitmap c, Rectangle e)
        {
            this.DrawToBitmap(c, e);
        }

        DragDropEffects IControl.DoDragDrop(object c, DragDropEffects e)
        {
            return this.DoDragDrop(c, e);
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

        void IControl.Invalidate(Rectangle c)
        {
            this.Invalidate(c);
        }

        void IControl.PerformLayout()
        {
            this.PerformLayout();
        }

        Point IControl.PointToClient(Point c)
        {
            return this.PointToClient(c);
        }

        Point IControl.PointToScreen(Point c)
        {
            return this.PointToScreen(c);
        }

        Rectangle IControl.RectangleToClient(Rectangle c)
        {
            return this.RectangleToClient(c);
        }

        Rectangle IControl.RectangleToScreen(Rectangle c)
        {
            return this.RectangleToScreen(c);
        }

        /// <summary>
        /// This member calls base.Select() where the others use this. Because this class declares
        /// no Select of its own, both forms reach the same inherited method.
        /// </summary>
        void IControl.Select()
        {
            base.Select();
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

        /// <summary>
        /// Bottom and Right are computed by Control from Top + Height and Left + Width, which is
        /// why the interface offers no setter for them.
        /// </summary>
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

        /// <summary>
        /// Disposing and IsDisposed let interface callers stop before painting or invoking on a
        /// control that is being torn down. This matters here because WndProc creates a Graphics
        /// from the handle.
        /// </summary>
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

        /// <summary>
        /// Writes to Height, Width, Left, Top, Location and Size all go through the inherited
        /// bounds logic of DomainUpDown.
        /// </summary>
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

        System.Windows.Forms.ImeMode IControl.ImeMode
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

        /// <summary>
        /// A write here replaces the name given to the constructor; the theme key passed to the
        /// adapter stays the same.
        /// </summary>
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
        /// Each event accessor below adds or removes the handler on the inherited event of the same
        /// name. Handlers attached through IControl and directly therefore share one invocation
        /// list.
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

        /// <summary>
        /// Validating is raised before Validated, and only when the control gaining focus has
        /// CausesValidation set. Setting Cancel keeps focus on this control.
        /// </summary>
        event System.ComponentModel.CancelEventHandler IControl.Validating
        {
            add { this.Validating += value; }
            remove { this.Validating -= value; }
        }

        event EventHandler IControl.VisibleChanged
        {
            add { this.VisibleChanged += value; }
            remove { this.VisibleChanged -= value; }
        }

        #endregion
    }
}
