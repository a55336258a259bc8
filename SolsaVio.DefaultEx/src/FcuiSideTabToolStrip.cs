/*
 * Provides a ToolStrip that paints through its own FcuiSideTabToolStripRender and can be used
 * through the IToolStrip and IControl interfaces. The renderer is created in the constructor and
 * kept for the strip's lifetime. Theme updates, schema updates and LayoutPath all go through that
 * renderer. The rest of the class forwards each interface member straight to the matching
 * ToolStrip or Control member, so calls made through an interface and calls made on the control
 * itself act on the same state. Properties declared with `new` convert between the interface types
 * and the WinForms types with `as`, so a value of the wrong type becomes null.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;

using SolsaVio;
using System.Drawing.Drawing2D;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// ToolStrip basic class.
    /// </summary>
    public class FcuiSideTabToolStrip : ToolStrip, IThemedControl, IToolStrip
    {
        /// <summary>
        /// The strip's renderer, created once in the constructor and never replaced here; theme,
        /// schema and LayoutPath calls all go to it.
        /// </summary>
        private FcuiSideTabToolStripRender _renderer;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Toolstrip name.</param>
        public FcuiSideTabToolStrip(string name)
        {
            // The renderer is built first and given this strip, so it exists before it is
            // installed as Renderer below.
            _renderer = new FcuiSideTabToolStripRender(this);
            Name = name;

            // Installing the renderer makes ToolStrip route all painting through it instead of the
            // default renderer.
            Renderer = _renderer;
            // With AutoSize off, the strip keeps the size set by its container or caller instead
            // of growing to fit its items; margin and padding are zeroed so nothing is added
            // around it.
            AutoSize = false;
            Margin = new Padding(0);
            Padding = new Padding(0);
        }
        //
        // properties
        //
        /// <summary>
        /// Layout path
        /// </summary>
        public string LayoutPath { get { return _renderer.LayoutPath; } }

        //
        //interface IThemedControl
        //
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            // A null theme is ignored, so the renderer keeps the theme it already has.
            if (theme != null)
                _renderer.UpdateTheme(theme, parent);
        }

        /// <summary>
        /// Passes straight to the renderer, with no null or state check.
        /// </summary>
        public void UpdateSchema()
        {
            _renderer.UpdateSchema();
        }


        #region wrapper ToolStrip, Control

        //
        //IControl
        //

        #region override Control's Property

        public new IContextMenu ContextMenu
        {
            // Getter: a menu that does not implement IContextMenu reads as null. Setter: a value
            // that is not a WinForms ContextMenu is stored as null, which clears the menu.
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as ContextMenu; }
        }

        /// <summary>
        /// Same conversion rules as ContextMenu: a mismatched type reads as null, or is stored as
        /// null and clears the strip menu.
        /// </summary>
        public new IContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as ContextMenuStrip; }
        }

        /// <summary>
        /// Setting a value that is not a Control sets the base Parent to null, which removes the
        /// strip from its current parent.
        /// </summary>
        public new IControl Parent
        {
            get { return base.Parent as IControl; }
            set { base.Parent = value as Control; }
        }

        /// <summary>
        /// Read-only; null when there is no top-level control or it does not implement IControl.
        /// </summary>
        public new IControl TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }
        #endregion

        /// <summary>
        /// Returns the live ControlCollection typed as IList, so changes made through it act
        /// directly on this strip's children.
        /// </summary>
        public new IList Controls
        {
            get { return base.Controls; }
        }

        /// <summary>
        /// Gives interface users the concrete control object, for APIs that need a real Control.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }


        /// <summary>
        /// Returns the live ToolStripItemCollection as IList; items added or removed through it
        /// change the strip at once.
        /// </summary>
        public new IList Items
        {
            get { return base.Items; }
        }

        /// <summary>
        /// Explicit implementation, so IToolStrip callers reach ToolStrip.GetItemAt; the point is
        /// in the strip's client coordinates, and the result is null where no item is found.
        /// </summary>
        ToolStripItem IToolStrip.GetItemAt(Point point)
        {
            return base.GetItemAt(point);
        }

        /// <summary>
        /// Same as the Point overload, with the coordinates passed as separate x and y values.
        /// </summary>
        ToolStripItem IToolStrip.GetItemAt(int x, int y)
        {
            return base.GetItemAt(x, y);
        }

        /// <summary>
        /// Forwards to ToolStrip.AllowMerge, so the interface and the control read and write the
        /// same flag.
        /// </summary>
        bool IToolStrip.AllowMerge
        {
            get { return base.AllowMerge; }
            set { base.AllowMerge = value; }
        }
        /// <summary>
        /// Read-only here, because ToolStrip derives its orientation from LayoutStyle.
        /// </summary>
        Orientation IToolStrip.Orientation
        {
            get { return base.Orientation; }
        }
        /// <summary>
        /// Setting the layout style through the interface also changes the Orientation reported
        /// above.
        /// </summary>
        ToolStripLayoutStyle IToolStrip.LayoutStyle
        {
            get { return base.LayoutStyle; }
            set { base.LayoutStyle = value; }
        }
        /// <summary>
        /// Exposes the strip's own overflow button, not a copy.
        /// </summary>
        ToolStripOverflowButton IToolStrip.OverflowButton
        {
            get { return base.OverflowButton; }
        }

        #endregion

        #region eliminate ambigous in interface IToolStrip

        /// <summary>
        /// Each explicit event here forwards add and remove to the base ToolStrip event, so a
        /// handler added through IToolStrip fires on the same event as one added directly and can
        /// be removed either way.
        /// </summary>
        event EventHandler IToolStrip.AutoSizeChanged
        {
            add { base.AutoSizeChanged += value; }
            remove { base.AutoSizeChanged -= value; }
        }

        event EventHandler IToolStrip.BeginDrag
        {
            add { base.BeginDrag += value; }
            remove { base.BeginDrag -= value; }
        }

        event EventHandler IToolStrip.CausesValidationChanged
        {
            add { base.CausesValidationChanged += value; }
            remove { base.CausesValidationChanged -= value; }
        }

        event ControlEventHandler IToolStrip.ControlAdded
        {
            add { base.ControlAdded += value; }
            remove { base.ControlAdded -= value; }
        }

        event ControlEventHandler IToolStrip.ControlRemoved
        {
            add { base.ControlRemoved += value; }
            remove { base.ControlRemoved -= value; }
        }

        event EventHandler IToolStrip.EndDrag
        {
            add { base.EndDrag += value; }
            remove { base.EndDrag -= value; }
        }

        /// <summary>
        /// Raised by ToolStrip when an item is clicked; the arguments carry the clicked item.
        /// </summary>
        event ToolStripItemClickedEventHandler IToolStrip.ItemClicked
        {
            add { base.ItemClicked += value; }
            remove { base.ItemClicked -= value; }
        }

        event ToolStripItemEventHandler IToolStrip.ItemRemoved
        {
            add { base.ItemRemoved += value; }
            remove { base.ItemRemoved -= value; }
        }

        event EventHandler IToolStrip.LayoutCompleted
        {
            add { base.LayoutCompleted += value; }
            remove { base.LayoutCompleted -= value; }
        }

        event EventHandler IToolStrip.LayoutStyleChanged
        {
            add { base.LayoutStyleChanged += value; }
            remove { base.LayoutStyleChanged -= value; }
        }

        /// <summary>
        /// Handlers receive the PaintEventArgs for the grip area and draw there.
        /// </summary>
        event PaintEventHandler IToolStrip.PaintGrip
        {
            add { base.PaintGrip += value; }
            remove { base.PaintGrip -= value; }
        }

        /// <summary>
        /// Fires when the Renderer property changes, including the assignment made in the
        /// constructor.
        /// </summary>
        event EventHandler IToolStrip.RendererChanged
        {
            add { base.RendererChanged += value; }
            remove { base.RendererChanged -= value; }
        }
        #endregion
        #region simple wrapper

        /// <summary>
        /// Queues the delegate to run on the thread that owns the control's handle; this requires
        /// the handle to have been created.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate method)
        { return base.BeginInvoke(method); }

        void IControl.BringToFront()
        { base.BringToFront(); }

        /// <summary>
        /// Renders the strip into the given bitmap within the given rectangle.
        /// </summary>
        void IControl.DrawToBitmap(Bitmap bitmap, Rectangle rect)
        { base.DrawToBitmap(bitmap, rect); }

        /// <summary>
        /// Starts a drag-and-drop operation and blocks until it ends, returning the effect that was
        /// performed.
        /// </summary>
        DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects)
        { return base.DoDragDrop(data, allowedEffects); }

        /// <summary>
        /// Returns false when the control cannot take focus.
        /// </summary>
        bool IControl.Focus()
        { return base.Focus(); }
        void IControl.Hide()
        { base.Hide(); }

        void IControl.Invalidate()
        { base.Invalidate(); }
        void IControl.Invalidate(Rectangle rect)
        { base.Invalidate(rect); }
        /// <summary>
        /// Forces an immediate layout pass of the strip and its items.
        /// </summary>
        void IControl.PerformLayout()
        { base.PerformLayout(); }

        /// <summary>
        /// Converts a screen point to this strip's client coordinates.
        /// </summary>
        Point IControl.PointToClient(Point p)
        { return base.PointToClient(p); }

        /// <summary>
        /// Converts a client point of this strip to screen coordinates.
        /// </summary>
        Point IControl.PointToScreen(Point p)
        { return base.PointToScreen(p); }

        Rectangle IControl.RectangleToClient(Rectangle r)
        { return base.RectangleToClient(r); }

        Rectangle IControl.RectangleToScreen(Rectangle r)
        { return base.RectangleToScreen(r); }

        void IControl.Select()
        { base.Select(); }

        void IControl.SendToBack()
        { base.SendToBack(); }

        void IControl.Show()
        { base.Show(); }

        /// <summary>
        /// Forwards to Control.SuspendLayout; layout stays suspended until the base ResumeLayout is
        /// called.
        /// </summary>
        void IControl.SuspendLayout()
        { base.SuspendLayout(); }

        /// <summary>
        /// Repaints invalidated regions synchronously instead of waiting for the next paint
        /// message.
        /// </summary>
        void IControl.Update()
        { base.Update(); }
        #endregion

        #region property wrapper
        /// <summary>
        /// Each property below reads or writes the matching base Control property, so the interface
        /// view and the control always agree.
        /// </summary>
        int IControl.Bottom { get { return base.Bottom; } }

        bool IControl.CanFocus
        { get { return base.CanFocus; } }

        bool IControl.CausesValidation
        {
            get { return base.CausesValidation; }
            set { base.CausesValidation = value; }
        }

        Rectangle IControl.ClientRectangle
        { get { return base.ClientRectangle; } }

        Size IControl.ClientSize
        {
            get { return base.ClientSize; }
            set { base.ClientSize = value; }
        }

        bool IControl.ContainsFocus
        { get { return base.ContainsFocus; } }

        bool IControl.Created
        { get { return base.Created; } }

        /// <summary>
        /// True only while the base control is being disposed.
        /// </summary>
        bool IControl.Disposing
        { get { return base.Disposing; } }

        bool IControl.Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        bool IControl.HasChildren
        { get { return base.HasChildren; } }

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
        { get { return base.IsDisposed; } }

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

        /// <summary>
        /// Same value as the Name assigned in the constructor.
        /// </summary>
        string IControl.Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        int IControl.Right
        { get { return base.Right; } }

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
        /// Reads the base Visible, which is false when the strip or any of its ancestors is hidden.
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
        #endregion

        #region event wrapper

        /// <summary>
        /// Each event below adds and removes handlers on the control's own event of the same name,
        /// so subscribing through IControl is the same as subscribing directly.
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

        /// <summary>
        /// Concerns the classic ContextMenu property, not ContextMenuStrip.
        /// </summary>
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

        /// <summary>
        /// Handlers can set Handled on the arguments to stop further processing of the help
        /// request.
        /// </summary>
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

        /// <summary>
        /// Wheel messages reach this event only while the strip has focus or the mouse is over it.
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

        event EventHandler IControl.Validated
        {
            add { this.Validated += value; }
            remove { this.Validated -= value; }
        }

        /// <summary>
        /// A handler can set Cancel to true to reject validation and keep focus on the control.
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
