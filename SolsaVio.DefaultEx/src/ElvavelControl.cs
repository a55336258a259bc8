/*
 * Wraps a plain Windows Forms Control so other code can handle it through the IControl interface
 * instead of the concrete class. The constructor only stores the name. Every other member forwards
 * to the inherited Control member of the same name, so state such as size, focus and attached
 * handlers lives in the base control and nothing is cached here. The four interface-typed
 * properties convert between interface and concrete types with 'as' casts, so a value of the wrong
 * type becomes null instead of throwing. GetControlObj hands back the concrete object for code
 * that needs the real Control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Implements IControl partly through public members and mostly through explicit interface
    /// members. Callers holding an ElvavelControl see the normal Control API, while the explicit
    /// members can be reached only through an IControl reference.
    /// </summary>
    internal class ElvavelControl : Control, IControl
    {
        /// <summary>
        /// The name is written to Control.Name, so it is what IControl.Name returns. No other setup
        /// is done, so size, location and parent keep their Control defaults until they are set.
        /// </summary>
        public ElvavelControl(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Hides the inherited ContextMenu with an interface-typed one. The getter yields null when
        /// no menu is set or when the attached menu does not implement IContextMenu. The setter
        /// clears the menu, without an error, when given null or an object that is not a
        /// ContextMenu.
        /// </summary>
        public IContextMenu ContextMenu
        {
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as ContextMenu; }
        }

        /// <summary>
        /// Follows the same cast rules as ContextMenu: a strip that is not a ContextMenuStrip
        /// clears the strip, and reading gives null unless the attached strip implements
        /// IContextMenuStrip.
        /// </summary>
        public IContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as ContextMenuStrip; }
        }

        /// <summary>
        /// Setting a Parent that is not a Control detaches this control from its current parent,
        /// because the cast yields null. Reading it gives null when the actual parent does not
        /// implement IControl, for example a standard Form or Panel.
        /// </summary>
        public IControl Parent
        {
            get { return base.Parent as IControl; }
            set { base.Parent = value as Control; }
        }

        /// <summary>
        /// This property is read only. Like Parent, it returns null unless the top-level container
        /// itself implements IControl.
        /// </summary>
        public IControl TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }

        /// <summary>
        /// Exposes the live ControlCollection as a non-generic IList. Adding or removing through it
        /// changes this control's children directly.
        /// </summary>
        public new System.Collections.IList Controls
        {
            get { return base.Controls; }
        }

        /// <summary>
        /// Returns this same instance typed as object. Interface-based callers use it to reach the
        /// concrete Control, for example to add it to a container's Controls.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }

        #region IControl Members

        /// <summary>
        /// Inside the class, this.BeginInvoke binds to the public Control method rather than back
        /// to this explicit member, so these forwards do not recurse. The same holds for every
        /// explicit member below. Control.BeginInvoke posts the delegate to the handle's owning
        /// thread and throws if no handle has been created yet.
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
        /// Renders the control into the given bitmap at the given target rectangle, following
        /// Control.DrawToBitmap's own bounds rules.
        /// </summary>
        void IControl.DrawToBitmap(Bitmap c, Rectangle e)
        {
            this.DrawToBitmap(c, e);
        }

        /// <summary>
        /// Blocks until the drag operation ends, then returns the effect that was finally
        /// performed.
        /// </summary>
        DragDropEffects IControl.DoDragDrop(object c, DragDropEffects e)
        {
            return this.DoDragDrop(c, e);
        }

        /// <summary>
        /// Returns false when the control cannot take focus, for instance while it is hidden or
        /// disabled.
        /// </summary>
        bool IControl.Focus()
        {
            return this.Focus();
        }

        void IControl.Hide()
        {
            this.Hide();
        }

        /// <summary>
        /// Marks the whole client area for repaint, while the Rectangle overload below marks only
        /// that region. Neither overload paints at once; Update forces the paint.
        /// </summary>
        void IControl.Invalidate()
        {
            this.Invalidate();
        }

        void IControl.Invalidate(Rectangle c)
        {
            this.Invalidate(c);
        }

        /// <summary>
        /// Runs layout logic immediately. This uses Control's own PerformLayout with no affected
        /// control named.
        /// </summary>
        void IControl.PerformLayout()
        {
            this.PerformLayout();
        }

        /// <summary>
        /// PointToClient, PointToScreen and the two Rectangle conversions below map between screen
        /// coordinates and this control's client coordinates, where 0,0 is the top-left of the
        /// client area.
        /// </summary>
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

        /// <summary>
        /// Calls nest inside Control. Each SuspendLayout needs a matching ResumeLayout on the
        /// control before layout logic runs again.
        /// </summary>
        void IControl.SuspendLayout()
        {
            this.SuspendLayout();
        }

        /// <summary>
        /// Paints any invalidated region synchronously, which is the counterpart of the Invalidate
        /// members above.
        /// </summary>
        void IControl.Update()
        {
            this.Update();
        }

        /// <summary>
        /// Bottom and Right are read only because Control computes them as Top + Height and Left +
        /// Width. For example, Top 10 with Height 25 gives a Bottom of 35.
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

        /// <summary>
        /// The client rectangle always starts at 0,0 in client coordinates. Its size matches
        /// ClientSize.
        /// </summary>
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

        /// <summary>
        /// Created, Disposing and IsDisposed let a caller check the handle and disposal state
        /// before calling members that need a live handle, such as BeginInvoke.
        /// </summary>
        bool IControl.Created
        {
            get { return this.Created; }
        }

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
        /// Height, Width, Left, Top, Location and Size all write the same bounds. Changing Width or
        /// Height also changes Size and raises Resize and SizeChanged.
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
        /// A write here replaces the name that was passed to the constructor.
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

        /// <summary>
        /// TabIndex orders focus movement among siblings. TabStop decides whether the Tab key stops
        /// at this control at all.
        /// </summary>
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

        /// <summary>
        /// This property holds any caller object. This class never reads it.
        /// </summary>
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
        /// Each event accessor below adds or removes the handler on the Control event of the same
        /// name. As a result, handlers attached through IControl and those attached directly share
        /// one invocation list and can be removed from either side.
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

        /// <summary>
        /// DragDrop, DragEnter, DragOver and DragLeave are raised on a drop target only while
        /// AllowDrop is true on that control.
        /// </summary>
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

        /// <summary>
        /// This event is raised on the drag source while a DoDragDrop call is running.
        /// </summary>
        event GiveFeedbackEventHandler IControl.GiveFeedback
        {
            add { this.GiveFeedback += value; }
            remove { this.GiveFeedback -= value; }
        }

        /// <summary>
        /// GotFocus and LostFocus are the low-level focus events. Enter and Leave are the ones
        /// Control raises in its focus and validation sequence.
        /// </summary>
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

        /// <summary>
        /// For a single keystroke, Control raises KeyDown, then KeyPress for character keys, then
        /// KeyUp.
        /// </summary>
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

        /// <summary>
        /// This event is raised only while the control has focus.
        /// </summary>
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

        /// <summary>
        /// Validating runs before Validated, and only when the control receiving focus has
        /// CausesValidation set. Setting Cancel in a Validating handler keeps focus here and skips
        /// Validated.
        /// </summary>
        event EventHandler IControl.Validated
        {
            add { this.Validated += value; }
            remove { this.Validated -= value; }
        }

        event CancelEventHandler IControl.Validating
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
