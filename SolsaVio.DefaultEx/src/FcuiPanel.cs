/*
 * Presents a WinForms Panel through the IPanel, IControl and IThemedControl interfaces, so callers
 * work with those interfaces and not with WinForms types. Children passed to AddChild go to a
 * LayoutManager bound to this panel, and theme data reaches the panel through a ThemeAdapter
 * created for the "panel" entry. UpdateTheme updates the adapter first and the layout manager
 * second, then re-runs layout, and UpdateSchema refreshes the two in the same order. SetForeColor
 * and SetBackColor each store the colour they replace, so the matching Reset call can put it back.
 * Each explicit interface member further down forwards to the inherited Control member of the same
 * name, so those members behave as the base panel does.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Panel container that implements IPanel. Child placement goes through a LayoutManager and
    /// colours come from the theme entry "panel".
    /// </summary>
    public class FcuiPanel : Panel, IPanel, IThemedControl
    {
        /// <summary>
        /// Theme state for this panel, keyed to the "panel" entry. UpdateTheme passes its Object to
        /// the layout manager, SetForeColor and SetBackColor get their colours from it, and
        /// LayoutPath reads through it.
        /// </summary>
        private ThemeAdapter<ThemeElement> _theme;
        /// <summary>
        /// Bound to this panel in the constructor. It receives each child added through AddChild,
        /// and ClearChild empties it together with the WinForms child list.
        /// </summary>
        private LayoutManager _layout;
        /// <summary>
        /// One saved slot per colour, not a history: each Set call overwrites it. Until the first
        /// Set call it holds default(Color), which is Color.Empty.
        /// </summary>
        private Color _oldForeColor, _oldBackColor;

        /// <summary>
        /// Only creates the two helpers and sets Name. No theme is applied here, so the panel keeps
        /// the stock WinForms colours and layout until UpdateTheme is called.
        /// </summary>
        public FcuiPanel(string name)
        {
            _theme = new ThemeAdapter<ThemeElement>("panel");
            _layout = new LayoutManager(this);
            Name = name;
        }

        #region IPanel Members

        /// <summary>
        /// The cast uses as, so an IControl that is not a WinForms Control reaches the layout
        /// manager as null. This method adds nothing to Controls itself; putting the child on the
        /// panel is left to AddControl.
        /// </summary>
        public void AddChild(IControl control)
        {
            _layout.AddControl(control as Control);
        }

        public void ClearChild()
        {
            // The layout manager is cleared before the controls, so both lists end up empty
            // together. Controls here is the IList property below, which returns the base
            // ControlCollection, so Clear removes the real child controls. It removes them without
            // disposing them.
            _layout.ClearControl();
            Controls.Clear();
        }

        /// <summary>
        /// Runs on every background paint; the base class fills the area with BackColor, so
        /// colours from SetBackColor or ResetDefaultBackColor stay in effect.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }
        #endregion

        #region IControl Members

        /// <summary>
        /// Hides the WinForms ContextMenu property behind the interface type. Both directions use
        /// as. The getter returns null when the attached menu does not implement IContextMenu. The
        /// setter turns an IContextMenu that is not a ContextMenu into null, which removes any menu
        /// already attached.
        /// </summary>
        public IContextMenu ContextMenu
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
        /// Converts the same way as ContextMenu above. A strip that is not a WinForms
        /// ContextMenuStrip is stored as null, and a stored strip that does not implement
        /// IContextMenuStrip reads back as null.
        /// </summary>
        public IContextMenuStrip ContextMenuStrip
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
        /// The setter converts with as, so assigning an IControl that is not a WinForms Control
        /// sets base.Parent to null and detaches this panel from its current parent. The getter
        /// reads null whenever the parent is a plain WinForms control that does not implement
        /// IControl.
        /// </summary>
        public IControl Parent
        {
            get
            {
                return base.Parent as IControl;
            }
            set
            {
                base.Parent = value as System.Windows.Forms.Control;
            }
        }

        /// <summary>
        /// Reads null when the top-level window, for example a plain Form, does not implement
        /// IControl, even while the panel is hosted in it.
        /// </summary>
        public IControl TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }

        /// <summary>
        /// Returns the base ControlCollection itself through its non-generic IList view, not a
        /// copy, so changes made through it change the panel's real children. It hides
        /// Control.Controls wherever the type is seen as FcuiPanel, and that includes ClearChild
        /// above.
        /// </summary>
        public System.Collections.IList Controls
        {
            get { return base.Controls; }
        }
        #endregion

        #region IThemedControl Members

        /// <summary>
        /// Returns the panel itself as object, for callers that hold only IThemedControl but need
        /// the underlying WinForms control.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }

        /// <summary>
        /// Saves the current colour before replacing it, and also passes that current colour to
        /// GetAppColor as its second argument. Example: ForeColor is Black and SetForeColor("a")
        /// yields Red, so Black is saved. A second call that yields Blue saves Red, so
        /// ResetDefaultForeColor then restores Red, not Black.
        /// </summary>
        public void SetForeColor(string appID)
        {
            _oldForeColor = this.ForeColor;
            ForeColor = _theme.GetAppColor(appID, ForeColor);
        }

        /// <summary>
        /// Same save-then-apply rule as SetForeColor.
        /// </summary>
        public void SetBackColor(string appID)
        {
            _oldBackColor = this.BackColor;
            BackColor = _theme.GetAppColor(appID, BackColor);
        }

        /// <summary>
        /// Restores the colour saved by the last SetForeColor call and leaves the saved slot
        /// unchanged, so repeated calls give the same result. Before any SetForeColor call it
        /// assigns Color.Empty.
        /// </summary>
        public void ResetDefaultForeColor()
        {
            ForeColor = _oldForeColor;
        }

        /// <summary>
        /// Counterpart of ResetDefaultForeColor for BackColor. The base background painting above
        /// then fills with the restored colour.
        /// </summary>
        public void ResetDefaultBackColor()
        {
            BackColor = _oldBackColor;
        }

        /// <summary>
        /// Read-only pass-through of the theme adapter's value; the panel does not compute or cache
        /// it.
        /// </summary>
        public string LayoutPath
        {
            get { return _theme.LayoutPath; }
        }

        /// <summary>
        /// The order matters. The adapter is updated from the new theme first, and only then is its
        /// Object read for the layout manager, so the layout works with whatever object SetTheme
        /// left behind.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            // Suspends layout, so the property changes made while the theme is applied do not each
            // trigger a separate layout pass.
            SuspendLayout();
            _theme.SetTheme(theme, parent, this);
            _layout.UpdateTheme(theme, _theme.Object);
            _layout.Relayout(false);
            // ResumeLayout with no argument performs any pending layout. The explicit
            // PerformLayout after it runs one more pass even when nothing was pending.
            ResumeLayout();
            PerformLayout();
        }

        /// <summary>
        /// Refreshes the adapter from the schema before the layout manager, the same order as
        /// UpdateTheme. No layout pass is run here.
        /// </summary>
        public void UpdateSchema()
        {
            _theme.UpdateSchema(this);
            _layout.UpdateSchema();
        }
        #endregion

        #region IPanel Members

        /// <summary>
        /// Returns the panel's live scroll settings object, so changes made through it act on this
        /// panel directly.
        /// </summary>
        HScrollProperties IPanel.HorizontalScroll
        {
            get
            {
                return this.HorizontalScroll;
            }
        }

        VScrollProperties IPanel.VerticalScroll
        {
            get
            {
                return this.VerticalScroll;
            }
        }

        /// <summary>
        /// Handlers are attached to the inherited Scroll event itself, so a handler can only be
        /// removed by passing an equal delegate.
        /// </summary>
        event ScrollEventHandler IPanel.Scroll
        {
            add
            {
                this.Scroll += value;
            }
            remove
            {
                this.Scroll -= value;
            }
        }
        #endregion

        #region IControl Members

        /// <summary>
        /// Inside an explicit interface member, this.BeginInvoke binds to the public Control
        /// method, because explicit members can only be reached through the interface. The call
        /// therefore does not loop back here, and every forwarder below relies on the same rule.
        /// BeginInvoke queues the delegate for the thread that owns the panel's handle.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate c)
        {
            return this.BeginInvoke(c);
        }

        void IControl.BringToFront()
        {
            this.BringToFront();
        }

        /// <summary>
        /// Renders the panel into the given bitmap, inside the given rectangle.
        /// </summary>
        void IControl.DrawToBitmap(Bitmap c, Rectangle e)
        {
            this.DrawToBitmap(c, e);
        }

        DragDropEffects IControl.DoDragDrop(object c, DragDropEffects e)
        {
            return this.DoDragDrop(c, e);
        }

        /// <summary>
        /// Returns what Control.Focus returns, which is false when the panel could not take focus.
        /// </summary>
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

        /// <summary>
        /// Marks only the given rectangle for repaint, unlike the overload above, which marks the
        /// whole panel.
        /// </summary>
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

        /// <summary>
        /// Repaints any invalidated area at once instead of waiting for the next paint message.
        /// </summary>
        void IControl.Update()
        {
            this.Update();
        }

        /// <summary>
        /// WinForms computes this as Top plus Height: Top 10 and Height 50 give 60. It is read-only
        /// here.
        /// </summary>
        int IControl.Bottom
        {
            get
            {
                return this.Bottom;
            }
        }

        bool IControl.CanFocus
        {
            get
            {
                return this.CanFocus;
            }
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

        /// <summary>
        /// The client area excludes borders and any visible scroll bars.
        /// </summary>
        Rectangle IControl.ClientRectangle
        {
            get
            {
                return this.ClientRectangle;
            }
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

        /// <summary>
        /// True when the panel or any of its child controls holds the focus.
        /// </summary>
        bool IControl.ContainsFocus
        {
            get
            {
                return this.ContainsFocus;
            }
        }

        bool IControl.Created
        {
            get
            {
                return this.Created;
            }
        }

        /// <summary>
        /// Disposing is true only while Dispose is running; IsDisposed below stays true afterwards.
        /// </summary>
        bool IControl.Disposing
        {
            get
            {
                return this.Disposing;
            }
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
            get
            {
                return this.HasChildren;
            }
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
            get
            {
                return this.IsDisposed;
            }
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

        /// <summary>
        /// WinForms computes this as Left plus Width: Left 20 and Width 100 give 120.
        /// </summary>
        int IControl.Right
        {
            get
            {
                return this.Right;
            }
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

        /// <summary>
        /// TabStop without this still binds to the inherited property, by the same rule as the
        /// members above.
        /// </summary>
        bool IControl.TabStop
        {
            get
            {
                return TabStop;
            }
            set
            {
                TabStop = value;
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
        /// From here on, each event forwards add and remove to the inherited WinForms event of the
        /// same name, so handlers are called with the panel as sender, as WinForms raises them.
        /// </summary>
        event EventHandler IControl.BackColorChanged
        {
            add
            {
                this.BackColorChanged += value;
            }
            remove
            {
                this.BackColorChanged -= value;
            }
        }

        event EventHandler IControl.BackgroundImageChanged
        {
            add
            {
                this.BackgroundImageChanged += value;
            }
            remove
            {
                this.BackgroundImageChanged -= value;
            }
        }

        event EventHandler IControl.BackgroundImageLayoutChanged
        {
            add
            {
                this.BackgroundImageLayoutChanged += value;
            }
            remove
            {
                this.BackgroundImageLayoutChanged -= value;
            }
        }

        event EventHandler IControl.Click
        {
            add
            {
                this.Click += value;
            }
            remove
            {
                this.Click -= value;
            }
        }

        event EventHandler IControl.ClientSizeChanged
        {
            add
            {
                this.ClientSizeChanged += value;
            }
            remove
            {
                this.ClientSizeChanged -= value;
            }
        }

        event EventHandler IControl.ContextMenuChanged
        {
            add
            {
                this.ContextMenuChanged += value;
            }
            remove
            {
                this.ContextMenuChanged -= value;
            }
        }

        event EventHandler IControl.CursorChanged
        {
            add
            {
                this.CursorChanged += value;
            }
            remove
            {
                this.CursorChanged -= value;
            }
        }

        event EventHandler IControl.DockChanged
        {
            add
            {
                this.DockChanged += value;
            }
            remove
            {
                this.DockChanged -= value;
            }
        }

        event EventHandler IControl.DoubleClick
        {
            add
            {
                this.DoubleClick += value;
            }
            remove
            {
                this.DoubleClick -= value;
            }
        }

        event DragEventHandler IControl.DragDrop
        {
            add
            {
                this.DragDrop += value;
            }
            remove
            {
                this.DragDrop -= value;
            }
        }

        event DragEventHandler IControl.DragEnter
        {
            add
            {
                this.DragEnter += value;
            }
            remove
            {
                this.DragEnter -= value;
            }
        }

        event EventHandler IControl.DragLeave
        {
            add
            {
                this.DragLeave += value;
            }
            remove
            {
                this.DragLeave -= value;
            }
        }

        event DragEventHandler IControl.DragOver
        {
            add
            {
                this.DragOver += value;
            }
            remove
            {
                this.DragOver -= value;
            }
        }

        event EventHandler IControl.EnabledChanged
        {
            add
            {
                this.EnabledChanged += value;
            }
            remove
            {
                this.EnabledChanged -= value;
            }
        }

        event EventHandler IControl.Enter
        {
            add
            {
                this.Enter += value;
            }
            remove
            {
                this.Enter -= value;
            }
        }

        event EventHandler IControl.FontChanged
        {
            add
            {
                this.FontChanged += value;
            }
            remove
            {
                this.FontChanged -= value;
            }
        }

        event EventHandler IControl.ForeColorChanged
        {
            add
            {
                this.ForeColorChanged += value;
            }
            remove
            {
                this.ForeColorChanged -= value;
            }
        }

        event GiveFeedbackEventHandler IControl.GiveFeedback
        {
            add
            {
                this.GiveFeedback += value;
            }
            remove
            {
                this.GiveFeedback -= value;
            }
        }

        event EventHandler IControl.GotFocus
        {
            add
            {
                this.GotFocus += value;
            }
            remove
            {
                this.GotFocus -= value;
            }
        }

        event HelpEventHandler IControl.HelpRequested
        {
            add
            {
                this.HelpRequested += value;
            }
            remove
            {
                this.HelpRequested -= value;
            }
        }

        event InvalidateEventHandler IControl.Invalidated
        {
            add
            {
                this.Invalidated += value;
            }
            remove
            {
                this.Invalidated -= value;
            }
        }

        event KeyEventHandler IControl.KeyDown
        {
            add
            {
                this.KeyDown += value;
            }
            remove
            {
                this.KeyDown -= value;
            }
        }

        event KeyEventHandler IControl.KeyUp
        {
            add
            {
                this.KeyUp += value;
            }
            remove
            {
                this.KeyUp -= value;
            }
        }

        event KeyPressEventHandler IControl.KeyPress
        {
            add
            {
                this.KeyPress += value;
            }
            remove
            {
                this.KeyPress -= value;
            }
        }

        event EventHandler IControl.Leave
        {
            add
            {
                this.Leave += value;
            }
            remove
            {
                this.Leave -= value;
            }
        }

        event EventHandler IControl.LostFocus
        {
            add
            {
                this.LostFocus += value;
            }
            remove
            {
                this.LostFocus -= value;
            }
        }

        event MouseEventHandler IControl.MouseClick
        {
            add
            {
                this.MouseClick += value;
            }
            remove
            {
                this.MouseClick -= value;
            }
        }

        event MouseEventHandler IControl.MouseDoubleClick
        {
            add
            {
                this.MouseDoubleClick += value;
            }
            remove
            {
                this.MouseDoubleClick -= value;
            }
        }

        event EventHandler IControl.MouseEnter
        {
            add
            {
                this.MouseEnter += value;
            }
            remove
            {
                this.MouseEnter -= value;
            }
        }

        event MouseEventHandler IControl.MouseDown
        {
            add
            {
                this.MouseDown += value;
            }
            remove
            {
                this.MouseDown -= value;
            }
        }

        event MouseEventHandler IControl.MouseUp
        {
            add
            {
                this.MouseUp += value;
            }
            remove
            {
                this.MouseUp -= value;
            }
        }

        event EventHandler IControl.MouseHover
        {
            add
            {
                this.MouseHover += value;
            }
            remove
            {
                this.MouseHover -= value;
            }
        }

        event EventHandler IControl.MouseLeave
        {
            add
            {
                this.MouseLeave += value;
            }
            remove
            {
                this.MouseLeave -= value;
            }
        }

        event MouseEventHandler IControl.MouseMove
        {
            add
            {
                this.MouseMove += value;
            }
            remove
            {
                this.MouseMove -= value;
            }
        }

        event MouseEventHandler IControl.MouseWheel
        {
            add
            {
                this.MouseWheel += value;
            }
            remove
            {
                this.MouseWheel -= value;
            }
        }

        event EventHandler IControl.ParentChanged
        {
            add
            {
                this.ParentChanged += value;
            }
            remove
            {
                this.ParentChanged -= value;
            }
        }

        event EventHandler IControl.RegionChanged
        {
            add
            {
                this.RegionChanged += value;
            }
            remove
            {
                this.RegionChanged -= value;
            }
        }

        event EventHandler IControl.Resize
        {
            add
            {
                this.Resize += value;
            }
            remove
            {
                this.Resize -= value;
            }
        }

        event EventHandler IControl.SizeChanged
        {
            add
            {
                this.SizeChanged += value;
            }
            remove
            {
                this.SizeChanged -= value;
            }
        }

        event EventHandler IControl.TabIndexChanged
        {
            add
            {
                this.TabIndexChanged += value;
            }
            remove
            {
                this.TabIndexChanged -= value;
            }
        }

        event EventHandler IControl.TabStopChanged
        {
            add
            {
                this.TabStopChanged += value;
            }
            remove
            {
                this.TabStopChanged -= value;
            }
        }

        event EventHandler IControl.TextChanged
        {
            add
            {
                this.TextChanged += value;
            }
            remove
            {
                this.TextChanged -= value;
            }
        }

        event EventHandler IControl.Validated
        {
            add
            {
                this.Validated += value;
            }
            remove
            {
                this.Validated -= value;
            }
        }

        /// <summary>
        /// Validating handlers can set Cancel on the event arguments to keep the focus on the
        /// panel.
        /// </summary>
        event CancelEventHandler IControl.Validating
        {
            add
            {
                this.Validating += value;
            }
            remove
            {
                this.Validating -= value;
            }
        }

        /// <summary>
        /// Last forwarded event. Subscribing through IControl or directly on the panel reaches the
        /// same handler list.
        /// </summary>
        event EventHandler IControl.VisibleChanged
        {
            add
            {
                this.VisibleChanged += value;
            }
            remove
            {
                this.VisibleChanged -= value;
            }
        }
        #endregion
    }
}
