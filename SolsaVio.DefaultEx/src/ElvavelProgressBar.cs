/*
 * Wraps the standard WinForms progress bar so it can be handled through the program's own control
 * interfaces and theme system. The constructor gives the control its name and a theme adapter
 * keyed "progress-bar". UpdateTheme hands a theme to that adapter, and UpdateSchema applies it to
 * the control. Every IProgressBar and IControl member is implemented explicitly and forwards
 * straight to the inherited ProgressBar or Control member of the same name. Code holding only an
 * interface reference therefore gets base WinForms behaviour, and GetControlObj returns the
 * concrete control when it is needed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Callers typed as ElvavelProgressBar see both the base members and the hiding members below.
    /// Callers typed as an interface reach only the explicit forwarders, which carry no logic of
    /// their own.
    /// </summary>
    public class ElvavelProgressBar : System.Windows.Forms.ProgressBar, IProgressBar, IControl, IThemedControl
    {
        /// <summary>
        /// Holds the theme state for this control. LayoutPath, UpdateTheme and UpdateSchema all
        /// read or write through this one adapter, which is created once per control in the
        /// constructor.
        /// </summary>
        private ThemeAdapter<ThemeElement> _theme;

        /// <summary>
        /// The name given here is also what IControl.Name returns, since that property forwards to
        /// base.Name.
        /// </summary>
        public ElvavelProgressBar(string name)
        {
            this.Name = name;
            _theme = new ThemeAdapter<ThemeElement>("progress-bar");
        }

        /// <summary>
        /// The getter returns null whenever the attached menu does not implement IContextMenu. The
        /// setter clears the menu when given a value that is not a WinForms ContextMenu, because
        /// the as-cast yields null.
        /// </summary>
        public new IContextMenu ContextMenu
            {
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as System.Windows.Forms.ContextMenu; }
            }

        /// <summary>
        /// Follows the same conversion rule as ContextMenu: a value of the wrong type reads back as
        /// null and is stored as null.
        /// </summary>
        public new IContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as System.Windows.Forms.ContextMenuStrip; }
        }

        /// <summary>
        /// Reading gives null when the real parent does not implement IControl, even though the
        /// control is still parented. Assigning an IControl that is not a WinForms Control stores
        /// null, which detaches this control from its current parent.
        /// </summary>
        public new IControl Parent
            {
            get { return base.Parent as IControl; }
            set { base.Parent = value as System.Windows.Forms.Control; }
            }

        /// <summary>
        /// Read-only. It is null when the top-level window, for example a plain Form, does not
        /// implement IControl.
        /// </summary>
        public new IControl TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }

        /// <summary>
        /// Exposes the live base child collection through the non-generic IList, so adding or
        /// removing through it changes the real children.
        /// </summary>
        public new IList Controls
            {
            get { return base.Controls; }
        }

        /// <summary>
        /// Returns the concrete WinForms control for callers that hold only the interface and must
        /// pass a real Control, for example when adding it to a form's collection.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }

        #region IThemedControl 接口__________________________

        /// <summary>
        /// Read from the theme adapter; this control stores no path of its own.
        /// </summary>
        public string LayoutPath
        {
            get { return _theme.LayoutPath; }
        }

        /// <summary>
        /// SetTheme must run first so the adapter knows the theme, the parent theme object and this
        /// control. UpdateSchema then applies that state, and calling it alone reapplies whatever
        /// the adapter already holds.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            _theme.SetTheme(theme, parent, this);
            UpdateSchema();
        }

        public void UpdateSchema()
        {
            _theme.UpdateSchema(this);
        }
             
        #endregion

        #region IProgressBar 接口_____________________________

        /// <summary>
        /// Forwards to base Increment, which clamps the result to Minimum..Maximum. For example,
        /// with Value 95 and Maximum 100, Increment(10) leaves Value at 100.
        /// </summary>
        void IProgressBar.Increment(int value)
        {
            base.Increment(value);
        }

        /// <summary>
        /// The step size that the base control's PerformStep adds to Value.
        /// </summary>
        int IProgressBar.Step
        {
            get { return base.Step; }
            set { base.Step = value; }
        }

        /// <summary>
        /// In Marquee style the base control animates continuously and does not draw Value.
        /// </summary>
        ProgressBarStyle IProgressBar.Style
        {
            get { return base.Style; }
            set { base.Style = value; }
        }

        /// <summary>
        /// Unlike Increment, the base setter does not clamp: a value outside Minimum..Maximum
        /// throws ArgumentOutOfRangeException, so with Maximum 100, setting 101 fails.
        /// </summary>
        int IProgressBar.Value
        {
            get { return base.Value; }
            set { base.Value = value; }
        }

        /// <summary>
        /// The base setter rejects negative values. Setting Maximum below Minimum lowers Minimum to
        /// match, and a Value above the new Maximum is pulled down to it.
        /// </summary>
        int IProgressBar.Maximum
        {
            get { return base.Maximum; }
            set { base.Maximum = value; }
        }

        /// <summary>
        /// The base setter rejects negative values. Setting Minimum above Maximum raises Maximum to
        /// match, and a Value below the new Minimum is pulled up to it.
        /// </summary>
        int IProgressBar.Minimum
        {
            get { return base.Minimum; }
            set { base.Minimum = value; }
        }
        #endregion

        #region IControl 接口_____________________________

        /// <summary>
        /// Queues the delegate to run on the thread that owns the control's window handle, so the
        /// handle must already exist.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate method)
        {
            return base.BeginInvoke(method);
        }

        void IControl.BringToFront()
        {
            base.BringToFront();
        }

        /// <summary>
        /// Paints the control into the caller's bitmap within targetBounds, without showing it on
        /// screen.
        /// </summary>
        void IControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            base.DrawToBitmap(bitmap, targetBounds);
        }

        DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects)
        {
            return base.DoDragDrop(data, allowedEffects);
        }

        bool IControl.Focus()
        {
            return base.Focus();
        }

        void IControl.Hide()
        {
            base.Hide();
        }

        /// <summary>
        /// Marks the whole control for repainting; the paint happens later from the message loop.
        /// </summary>
        void IControl.Invalidate()
        {
            base.Invalidate();
        }

        /// <summary>
        /// Limits the pending repaint to the given client-area rectangle.
        /// </summary>
        void IControl.Invalidate(Rectangle rect)
        {
            base.Invalidate(rect);
        }

        /// <summary>
        /// Forces a layout pass now, even while layout is suspended.
        /// </summary>
        void IControl.PerformLayout()
        {
            base.PerformLayout();
        }

        /// <summary>
        /// Converts a screen coordinate into this control's client coordinates.
        /// </summary>
        Point IControl.PointToClient(Point p)
        {
            return base.PointToClient(p);
        }

        /// <summary>
        /// Converts a client coordinate of this control into screen coordinates.
        /// </summary>
        Point IControl.PointToScreen(Point p)
        {
            return base.PointToScreen(p);
        }

        Rectangle IControl.RectangleToClient(Rectangle r)
        {
            return base.RectangleToClient(r);
        }

        Rectangle IControl.RectangleToScreen(Rectangle r)
        {
            return base.RectangleToScreen(r);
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

        /// <summary>
        /// Layout stays suspended until ResumeLayout is called on the base control, for example
        /// through the object from GetControlObj.
        /// </summary>
        void IControl.SuspendLayout()
        {
            base.SuspendLayout();
        }

        /// <summary>
        /// Paints any invalidated region right away, instead of waiting for the message loop as
        /// Invalidate does.
        /// </summary>
        void IControl.Update()
        {
            base.Update();
        }

        /// <summary>
        /// Computed by the base control as Top + Height, so with Top 10 and Height 23 it returns
        /// 33.
        /// </summary>
        int IControl.Bottom
        {
            get { return base.Bottom; }
        }

        bool IControl.CanFocus
        {
            get { return base.CanFocus; }
        }

        bool IControl.CausesValidation
        {
            get { return base.CausesValidation; }
            set { base.CausesValidation = value; }
        }

        Rectangle IControl.ClientRectangle
        {
            get { return base.ClientRectangle; }
        }

        Size IControl.ClientSize
        {
            get { return base.ClientSize; }
            set { base.ClientSize = value; }
        }

        bool IControl.ContainsFocus
        {
            get { return base.ContainsFocus; }
        }

        /// <summary>
        /// True once the base control has created its window handle.
        /// </summary>
        bool IControl.Created
        {
            get { return base.Created; }
        }

        bool IControl.Disposing
        {
            get { return base.Disposing; }
        }

        /// <summary>
        /// Disabling the base control also disables its children and stops its mouse and keyboard
        /// input.
        /// </summary>
        bool IControl.Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        bool IControl.HasChildren
        {
            get { return base.HasChildren; }
        }

        /// <summary>
        /// Geometry setters move or resize the real control immediately and raise the matching base
        /// events such as Resize and SizeChanged.
        /// </summary>
        int IControl.Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }

        ImeMode IControl.ImeMode
        {
            get { return base.ImeMode; }
            set { base.ImeMode = value; }
        }

        bool IControl.IsDisposed
        {
            get { return base.IsDisposed; }
        }

        int IControl.Left
        {
            get { return base.Left; }
            set { base.Left = value; }
        }

        Point IControl.Location
        {
            get { return base.Location; }
            set { base.Location = value; }
        }

        string IControl.Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        /// <summary>
        /// Computed by the base control as Left + Width.
        /// </summary>
        int IControl.Right
        {
            get { return base.Right; }
        }

        Size IControl.Size
        {
            get { return base.Size; }
            set { base.Size = value; }
        }

        int IControl.TabIndex
        {
            get { return base.TabIndex; }
            set { base.TabIndex = value; }
        }

        bool IControl.TabStop
        {
            get { return base.TabStop; }
            set { base.TabStop = value; }
        }

        /// <summary>
        /// Free slot for caller data; the base control never reads it.
        /// </summary>
        object IControl.Tag
        {
            get { return base.Tag; }
            set { base.Tag = value; }
        }

        int IControl.Top
        {
            get { return base.Top; }
            set { base.Top = value; }
        }

        bool IControl.UseWaitCursor
        {
            get { return base.UseWaitCursor; }
            set { base.UseWaitCursor = value; }
        }

        /// <summary>
        /// The getter also returns false when any parent is hidden, so it can differ from the value
        /// last assigned.
        /// </summary>
        bool IControl.Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }

        int IControl.Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }

        /// <summary>
        /// Each event accessor adds or removes the handler on the base event itself. The sender
        /// seen by handlers is this control, and removing through the interface detaches the same
        /// delegate.
        /// </summary>
        event EventHandler IControl.BackColorChanged
        {
            add { base.BackColorChanged += value; }
            remove { base.BackColorChanged -= value; }
        }

        event EventHandler IControl.BackgroundImageChanged
        {
            add { base.BackgroundImageChanged += value; }
            remove { base.BackgroundImageChanged -= value; }
        }

        event EventHandler IControl.BackgroundImageLayoutChanged
        {
            add { base.BackgroundImageLayoutChanged += value; }
            remove { base.BackgroundImageLayoutChanged -= value; }
        }

        event EventHandler IControl.Click
        {
            add { base.Click += value; }
            remove { base.Click -= value; }
        }

        event EventHandler IControl.ClientSizeChanged
        {
            add { base.ClientSizeChanged += value; }
            remove { base.ClientSizeChanged -= value; }
        }

        event EventHandler IControl.ContextMenuChanged
        {
            add { base.ContextMenuChanged += value; }
            remove { base.ContextMenuChanged -= value; }
        }

        event EventHandler IControl.CursorChanged
        {
            add { base.CursorChanged += value; }
            remove { base.CursorChanged -= value; }
        }

        event EventHandler IControl.DockChanged
        {
            add { base.DockChanged += value; }
            remove { base.DockChanged -= value; }
        }

        event EventHandler IControl.DoubleClick
        {
            add { base.DoubleClick += value; }
            remove { base.DoubleClick -= value; }
        }

        /// <summary>
        /// The drag events fire only when AllowDrop is set on the base control.
        /// </summary>
        event DragEventHandler IControl.DragDrop
        {
            add { base.DragDrop += value; }
            remove { base.DragDrop -= value; }
        }

        event DragEventHandler IControl.DragEnter
        {
            add { base.DragEnter += value; }
            remove { base.DragEnter -= value; }
        }

        event EventHandler IControl.DragLeave
        {
            add { base.DragLeave += value; }
            remove { base.DragLeave -= value; }
        }

        event DragEventHandler IControl.DragOver
        {
            add { base.DragOver += value; }
            remove { base.DragOver -= value; }
        }

        event EventHandler IControl.EnabledChanged
        {
            add { base.EnabledChanged += value; }
            remove { base.EnabledChanged -= value; }
        }

        event EventHandler IControl.Enter
        {
            add { base.Enter += value; }
            remove { base.Enter -= value; }
        }

        event EventHandler IControl.FontChanged
        {
            add { base.FontChanged += value; }
            remove { base.FontChanged -= value; }
        }

        event EventHandler IControl.ForeColorChanged
        {
            add { base.ForeColorChanged += value; }
            remove { base.ForeColorChanged -= value; }
        }

        event GiveFeedbackEventHandler IControl.GiveFeedback
        {
            add { base.GiveFeedback += value; }
            remove { base.GiveFeedback -= value; }
        }

        /// <summary>
        /// GotFocus and LostFocus are the lower-level focus events; Enter and Leave are the ones
        /// tied to focus moving between controls.
        /// </summary>
        event EventHandler IControl.GotFocus
        {
            add { base.GotFocus += value; }
            remove { base.GotFocus -= value; }
        }

        event HelpEventHandler IControl.HelpRequested
        {
            add { base.HelpRequested += value; }
            remove { base.HelpRequested -= value; }
        }

        /// <summary>
        /// Raised by the base control each time Invalidate is called, with the invalidated
        /// rectangle.
        /// </summary>
        event InvalidateEventHandler IControl.Invalidated
        {
            add { base.Invalidated += value; }
            remove { base.Invalidated -= value; }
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
            add { base.Leave += value; }
            remove { base.Leave -= value; }
        }

        event EventHandler IControl.LostFocus
        {
            add { base.LostFocus += value; }
            remove { base.LostFocus -= value; }
        }

        event MouseEventHandler IControl.MouseClick
        {
            add { base.MouseClick += value; }
            remove { base.MouseClick -= value; }
        }

        event MouseEventHandler IControl.MouseDoubleClick
        {
            add { base.MouseDoubleClick += value; }
            remove { base.MouseDoubleClick -= value; }
        }

        event EventHandler IControl.MouseEnter
        {
            add { base.MouseEnter += value; }
            remove { base.MouseEnter -= value; }
        }

        event MouseEventHandler IControl.MouseDown
        {
            add { base.MouseDown += value; }
            remove { base.MouseDown -= value; }
        }

        event MouseEventHandler IControl.MouseUp
        {
            add { base.MouseUp += value; }
            remove { base.MouseUp -= value; }
        }

        event EventHandler IControl.MouseHover
        {
            add { base.MouseHover += value; }
            remove { base.MouseHover -= value; }
        }

        event EventHandler IControl.MouseLeave
        {
            add { base.MouseLeave += value; }
            remove { base.MouseLeave -= value; }
        }

        event MouseEventHandler IControl.MouseMove
        {
            add { base.MouseMove += value; }
            remove { base.MouseMove -= value; }
        }

        event MouseEventHandler IControl.MouseWheel
        {
            add { base.MouseWheel += value; }
            remove { base.MouseWheel -= value; }
        }

        event EventHandler IControl.ParentChanged
        {
            add { base.ParentChanged += value; }
            remove { base.ParentChanged -= value; }
        }

        event EventHandler IControl.RegionChanged
        {
            add { base.RegionChanged += value; }
            remove { base.RegionChanged -= value; }
        }

        event EventHandler IControl.Resize
        {
            add { base.Resize += value; }
            remove { base.Resize -= value; }
        }

        event EventHandler IControl.SizeChanged
        {
            add { base.SizeChanged += value; }
            remove { base.SizeChanged -= value; }
        }

        event EventHandler IControl.TabIndexChanged
        {
            add { base.TabIndexChanged += value; }
            remove { base.TabIndexChanged -= value; }
        }

        event EventHandler IControl.TabStopChanged
        {
            add { base.TabStopChanged += value; }
            remove { base.TabStopChanged -= value; }
        }

        event EventHandler IControl.TextChanged
        {
            add { base.TextChanged += value; }
            remove { base.TextChanged -= value; }
        }

        event EventHandler IControl.Validated
        {
            add { base.Validated += value; }
            remove { base.Validated -= value; }
        }

        /// <summary>
        /// A handler that sets Cancel keeps focus on this control, and Validated is then not
        /// raised.
        /// </summary>
        event System.ComponentModel.CancelEventHandler IControl.Validating
        {
            add { base.Validating += value; }
            remove { base.Validating -= value; }
        }

        /// <summary>
        /// Raised when the base control's own Visible value changes, and also when a parent's
        /// visibility changes it.
        /// </summary>
        event EventHandler IControl.VisibleChanged
        {
            add { base.VisibleChanged += value; }
            remove { base.VisibleChanged -= value; }
        }
        #endregion
    }
}
