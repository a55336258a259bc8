/*
 * Exposes a WinForms ToolStripDropDown through the project's IToolStripDropDown, IToolStrip and
 * IControl interfaces, so code that holds only those interfaces can open, close, position and
 * observe a drop-down. Nearly every member is an explicit interface implementation that forwards
 * straight to the inherited ToolStripDropDown or Control member, and every event accessor adds or
 * removes the caller's handler on the matching base event. The class declares no fields, so all
 * state lives in the base control. Where an interface uses its own types instead of WinForms ones
 * (context menus, parent, top-level control, the host passed to Show), the code converts with
 * casts, and those casts decide what happens for objects that are not real WinForms controls.
 * GetControlObj hands back the object itself for code that needs the concrete control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Because the forwarding members are explicit implementations, they can only be reached
    /// through a variable of the interface type. Code holding the class itself uses the inherited
    /// ToolStripDropDown members directly, except where a public member below hides one with new.
    /// </summary>
    public class FcuiToolStripDropDown : ToolStripDropDown, IToolStripDropDown, IToolStrip, IControl
    {
        #region IControl成员

        /// <summary>
        /// Hides the inherited ContextMenu with an interface-typed property. The getter's as-cast
        /// yields null both when no menu is set and when the stored menu does not implement
        /// IContextMenu. The setter's as-cast stores null for any value that is not a ContextMenu
        /// or subclass, so such a value clears the menu instead of setting it.
        /// </summary>
        new public IContextMenu ContextMenu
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
        /// Follows the same conversion rules as ContextMenu for the strip type: a read returns null
        /// unless the stored strip implements IContextMenuStrip, and assigning an IContextMenuStrip
        /// that is not a ContextMenuStrip leaves base.ContextMenuStrip null.
        /// </summary>
        new public IContextMenuStrip ContextMenuStrip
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
        /// Closes the drop-down through the inherited Close, which raises Closing before Closed, so
        /// a Closing handler that sets Cancel keeps it open.
        /// </summary>
        void IToolStripDropDown.Close()
        {
            base.Close();
        }
        /// <summary>
        /// Passes the caller's reason through, so Closing and Closed handlers see it as CloseReason
        /// in their event arguments.
        /// </summary>
        void IToolStripDropDown.Close(System.Windows.Forms.ToolStripDropDownCloseReason c)
        {
            base.Close(c);
        }

        /// <summary>
        /// Subscribing through the interface registers the handler on the inherited Closed event
        /// itself, so it fires exactly as for direct subscribers. Removal needs the same delegate,
        /// and removing a handler that was never added changes nothing.
        /// </summary>
        event ToolStripDropDownClosedEventHandler IToolStripDropDown.Closed
        {
            add
            {
                base.Closed += value;
            }
            remove
            {
                base.Closed -= value;
            }
        }

        /// <summary>
        /// Handlers receive a cancelable argument, and setting Cancel to true keeps the drop-down
        /// open.
        /// </summary>
        event ToolStripDropDownClosingEventHandler IToolStripDropDown.Closing
        {
            add
            {
                base.Closing += value;
            }
            remove
            {
                base.Closing -= value;
            }
        }

        /// <summary>
        /// Raised after the drop-down has become visible, which is after the Opening handlers have
        /// run without cancelling.
        /// </summary>
        event EventHandler IToolStripDropDown.Opened
        {
            add
            {
                base.Opened += value;
            }
            remove
            {
                base.Opened -= value;
            }
        }

        /// <summary>
        /// Uses the cancelable handler type: a subscriber that sets Cancel to true stops the
        /// drop-down from being shown, and Opened then does not fire.
        /// </summary>
        event System.ComponentModel.CancelEventHandler IToolStripDropDown.Opening
        {
            add
            {
                base.Opening += value;
            }
            remove
            {
                base.Opening -= value;
            }
        }

        /// <summary>
        /// The point is in screen coordinates, because no owning control is given that it could be
        /// relative to.
        /// </summary>
        void IToolStripDropDown.Show(Point c)
        {
            base.Show(c);
        }
        /// <summary>
        /// Screen-coordinate overload: Show(c, e) places the drop-down as Show(new Point(c, e))
        /// would.
        /// </summary>
        void IToolStripDropDown.Show(int c, int e)
        {
            base.Show(c, e);
        }
        /// <summary>
        /// The direction decides which way the drop-down extends from the screen point c. For
        /// example, AboveLeft places it above and to the left of c.
        /// </summary>
        void IToolStripDropDown.Show(Point c, ToolStripDropDownDirection e)
        {
            base.Show(c, e);
        }

        /// <summary>
        /// Ranges from 0.0, fully transparent, to 1.0, opaque.
        /// </summary>
        double IToolStripDropDown.Opacity
        {
            get
            {
                return base.Opacity;
            }
            set
            {
                base.Opacity = value;
            }
        }
        #endregion


        #region IToolStrip成员
        /// <summary>
        /// The point is in this strip's client coordinates. The result is null when no item covers
        /// it, so callers must check before using it.
        /// </summary>
        ToolStripItem IToolStrip.GetItemAt(Point c)
        {
            return base.GetItemAt(c);
        }

        /// <summary>
        /// Does the same lookup as the Point overload, with the x and y values given separately as
        /// c and e.
        /// </summary>
        ToolStripItem IToolStrip.GetItemAt(int c, int e)
        {
            return base.GetItemAt(c, e);
        }

        /// <summary>
        /// Controls whether ToolStripManager may merge this strip's items with those of another
        /// strip.
        /// </summary>
        bool IToolStrip.AllowMerge
        {
            get
            {
                return base.AllowMerge;
            }
            set
            {
                base.AllowMerge = value;
            }
        }

        /// <summary>
        /// Read-only here, as it is on the inherited ToolStrip.
        /// </summary>
        Orientation IToolStrip.Orientation
        {
            get
            {
                return base.Orientation;
            }
        }

        /// <summary>
        /// A change of value raises LayoutStyleChanged, which can be observed through the event
        /// forwarded below.
        /// </summary>
        ToolStripLayoutStyle IToolStrip.LayoutStyle
        {
            get
            {
                return base.LayoutStyle;
            }
            set
            {
                base.LayoutStyle = value;
            }
        }

        /// <summary>
        /// Only a getter is offered, so callers can change the returned button's settings but
        /// cannot replace it.
        /// </summary>
        ToolStripOverflowButton IToolStrip.OverflowButton
        {
            get
            {
                return base.OverflowButton;
            }
        }

        event EventHandler IToolStrip.AutoSizeChanged
        {
            add
            {
                base.AutoSizeChanged += value;
            }
            remove
            {
                base.AutoSizeChanged -= value;
            }
        }

        /// <summary>
        /// BeginDrag and EndDrag bracket a user drag of the strip, so code that pairs setup with
        /// cleanup must subscribe to both.
        /// </summary>
        event EventHandler IToolStrip.BeginDrag
        {
            add
            {
                base.BeginDrag += value;
            }
            remove
            {
                base.BeginDrag -= value;
            }
        }

        event EventHandler IToolStrip.CausesValidationChanged
        {
            add
            {
                base.CausesValidationChanged += value;
            }
            remove
            {
                base.CausesValidationChanged -= value;
            }
        }

        /// <summary>
        /// Fires when a child control is added to the strip's Controls collection.
        /// </summary>
        event ControlEventHandler IToolStrip.ControlAdded
        {
            add
            {
                base.ControlAdded += value;
            }
            remove
            {
                base.ControlAdded -= value;
            }
        }

        event ControlEventHandler IToolStrip.ControlRemoved
        {
            add
            {
                base.ControlRemoved += value;
            }
            remove
            {
                base.ControlRemoved -= value;
            }
        }

        event EventHandler IToolStrip.EndDrag
        {
            add
            {
                base.EndDrag += value;
            }
            remove
            {
                base.EndDrag -= value;
            }
        }

        /// <summary>
        /// The event arguments carry the clicked ToolStripItem, which lets one handler react to any
        /// item without wiring each item separately.
        /// </summary>
        event ToolStripItemClickedEventHandler IToolStrip.ItemClicked
        {
            add
            {
                base.ItemClicked += value;
            }
            remove
            {
                base.ItemClicked -= value;
            }
        }

        event ToolStripItemEventHandler IToolStrip.ItemRemoved
        {
            add
            {
                base.ItemRemoved += value;
            }
            remove
            {
                base.ItemRemoved -= value;
            }
        }

        /// <summary>
        /// Raised after the strip finishes laying out its items, at which point item bounds are
        /// current.
        /// </summary>
        event EventHandler IToolStrip.LayoutCompleted
        {
            add
            {
                base.LayoutCompleted += value;
            }
            remove
            {
                base.LayoutCompleted -= value;
            }
        }

        event EventHandler IToolStrip.LayoutStyleChanged
        {
            add
            {
                base.LayoutStyleChanged += value;
            }
            remove
            {
                base.LayoutStyleChanged -= value;
            }
        }

        /// <summary>
        /// The PaintEventArgs carry the Graphics that handlers use to draw the move grip.
        /// </summary>
        event PaintEventHandler IToolStrip.PaintGrip
        {
            add
            {
                base.PaintGrip += value;
            }
            remove
            {
                base.PaintGrip -= value;
            }
        }

        event EventHandler IToolStrip.RendererChanged
        {
            add
            {
                base.RendererChanged += value;
            }
            remove
            {
                base.RendererChanged -= value;
            }
        }

        #endregion

        #region IToolStripDropDown 成员

        public void UpdateSchema()
        {
            
        }

        #endregion

        #region IControl 成员


        /// <summary>
        /// Queues the delegate to run on the thread that owns the window handle and returns at
        /// once. The returned IAsyncResult can be passed to EndInvoke on the object that
        /// GetControlObj returns.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate c)
        {
            return base.BeginInvoke(c);
        }

        /// <summary>
        /// Moves the control to the front of its parent's z-order.
        /// </summary>
        void IControl.BringToFront()
        {
            base.BringToFront();
        }

        /// <summary>
        /// Renders the control into bitmap c within the bounds e, which captures the drop-down's
        /// appearance without a screen grab.
        /// </summary>
        void IControl.DrawToBitmap(System.Drawing.Bitmap c, System.Drawing.Rectangle e)
        {
            base.DrawToBitmap(c, e);
        }

        /// <summary>
        /// Starts a drag with c as the data and e as the allowed effects. The call returns once the
        /// drag ends, giving the effect that the drop target chose.
        /// </summary>
        DragDropEffects IControl.DoDragDrop(object c, DragDropEffects e)
        {
            return base.DoDragDrop(c, e);
        }

        /// <summary>
        /// Returns whether focus was actually set. False means the control could not take focus.
        /// </summary>
        bool IControl.Focus()
        {
            return base.Focus();
        }

        void IControl.Hide()
        {
            base.Hide();
        }

        /// <summary>
        /// Marks the whole client area for repainting. The paint happens later through the message
        /// loop unless Update is called.
        /// </summary>
        void IControl.Invalidate()
        {
            base.Invalidate();
        }

        /// <summary>
        /// Limits the repaint to rectangle c in client coordinates, which is cheaper when only part
        /// of the drop-down changed.
        /// </summary>
        void IControl.Invalidate(System.Drawing.Rectangle c)
        {
            base.Invalidate(c);
        }

        /// <summary>
        /// Forces layout to run now instead of waiting for the next layout pass.
        /// </summary>
        void IControl.PerformLayout()
        {
            base.PerformLayout();
        }

        /// <summary>
        /// Converts a screen point into this control's client coordinates. If the client area's
        /// top-left corner is at screen (100, 50), the screen point (130, 70) becomes (30, 20).
        /// </summary>
        Point IControl.PointToClient(Point c)
        {
            return base.PointToClient(c);
        }

        /// <summary>
        /// Is the inverse of PointToClient: with the same origin, the client point (30, 20) maps
        /// back to the screen point (130, 70).
        /// </summary>
        Point IControl.PointToScreen(Point c)
        {
            return base.PointToScreen(c);
        }

        /// <summary>
        /// Shifts the rectangle's location the same way PointToClient shifts a point and keeps its
        /// size, so a 40x10 rectangle at screen (130, 70) becomes a 40x10 rectangle at (30, 20).
        /// </summary>
        Rectangle IControl.RectangleToClient(Rectangle c)
        {
            return base.RectangleToClient(c);
        }

        /// <summary>
        /// Reverses RectangleToClient: the location moves back into screen coordinates and the size
        /// is kept.
        /// </summary>
        Rectangle IControl.RectangleToScreen(Rectangle c)
        {
            return base.RectangleToScreen(c);
        }

        /// <summary>
        /// Activates the control without the success flag that Focus returns.
        /// </summary>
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
        /// Each call needs a matching ResumeLayout on the object that GetControlObj returns. The
        /// calls nest, and layout stays suspended until every SuspendLayout has been matched.
        /// </summary>
        void IControl.SuspendLayout()
        {
            base.SuspendLayout();
        }

        /// <summary>
        /// Paints any invalidated region at once instead of waiting for the message loop.
        /// </summary>
        void IControl.Update()
        {
            base.Update();
        }

        /// <summary>
        /// Equals Top plus Height, so Top 10 and Height 40 give 50. The property is read-only, so
        /// the control is moved through Top or Location.
        /// </summary>
        int IControl.Bottom
        {
            get
            {
                return base.Bottom;
            }
        }

        bool IControl.CanFocus
        {
            get
            {
                return base.CanFocus;
            }
        }

        /// <summary>
        /// When true, moving focus into this control makes the control that is losing focus run its
        /// Validating and Validated events.
        /// </summary>
        bool IControl.CausesValidation
        {
            get
            {
                return base.CausesValidation;
            }
            set
            {
                base.CausesValidation = value;
            }
        }

        /// <summary>
        /// The location is always (0, 0) and the size matches ClientSize, the area inside the
        /// borders.
        /// </summary>
        Rectangle IControl.ClientRectangle
        {
            get
            {
                return base.ClientRectangle;
            }
        }

        /// <summary>
        /// Setting it resizes the whole control so that the inner area gets the requested size,
        /// which means Size also includes the borders.
        /// </summary>
        Size IControl.ClientSize
        {
            get
            {
                return base.ClientSize;
            }
            set
            {
                base.ClientSize = value;
            }
        }

        bool IControl.ContainsFocus
        {
            get
            {
                return base.ContainsFocus;
            }
        }

        bool IControl.Created
        {
            get
            {
                return base.Created;
            }
        }

        /// <summary>
        /// True only while disposal is in progress, whereas IsDisposed turns true after it
        /// finishes. Checking both tells a handler whether the control can still be used.
        /// </summary>
        bool IControl.Disposing
        {
            get
            {
                return base.Disposing;
            }
        }

        bool IControl.Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        /// <summary>
        /// True when the Controls collection holds at least one child control. Items that are not
        /// hosted controls do not count.
        /// </summary>
        bool IControl.HasChildren
        {
            get
            {
                return base.HasChildren;
            }
        }

        int IControl.Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }

        ImeMode IControl.ImeMode
        {
            get
            {
                return base.ImeMode;
            }
            set
            {
                base.ImeMode = value;
            }
        }

        bool IControl.IsDisposed
        {
            get
            {
                return base.IsDisposed;
            }
        }

        /// <summary>
        /// Hides the inherited Controls and returns the same collection typed as the non-generic
        /// IList.
        /// </summary>
        new public System.Collections.IList Controls
        {
            get { return base.Controls; }
        }

        /// <summary>
        /// Setting Left moves the control horizontally and keeps Width, so Right shifts by the same
        /// amount.
        /// </summary>
        int IControl.Left
        {
            get
            {
                return base.Left;
            }
            set
            {
                base.Left = value;
            }
        }

        Point IControl.Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
            }
        }

        string IControl.Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// Equals Left plus Width, so Left 20 and Width 150 give 170. The property is read-only.
        /// </summary>
        int IControl.Right
        {
            get
            {
                return base.Right;
            }
        }

        Size IControl.Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }

        int IControl.TabIndex
        {
            get
            {
                return base.TabIndex;
            }
            set
            {
                base.TabIndex = value;
            }
        }

        bool IControl.TabStop
        {
            get
            {
                return base.TabStop;
            }
            set
            {
                base.TabStop = value;
            }
        }

        /// <summary>
        /// Holds any object the caller chooses. The control only stores it and does not read it.
        /// </summary>
        object IControl.Tag
        {
            get
            {
                return base.Tag;
            }
            set
            {
                base.Tag = value;
            }
        }

        int IControl.Top
        {
            get
            {
                return base.Top;
            }
            set
            {
                base.Top = value;
            }
        }

        /// <summary>
        /// When true, the wait cursor is shown over this control and its children.
        /// </summary>
        bool IControl.UseWaitCursor
        {
            get
            {
                return base.UseWaitCursor;
            }
            set
            {
                base.UseWaitCursor = value;
            }
        }

        bool IControl.Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        int IControl.Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }

        event EventHandler IControl.BackColorChanged
        {
            add
            {
                base.BackColorChanged += value;
            }
            remove
            {
                base.BackColorChanged -= value;
            }
        }

        event EventHandler IControl.BackgroundImageChanged
        {
            add
            {
                base.BackgroundImageChanged += value;
            }
            remove
            {
                base.BackgroundImageChanged -= value;
            }
        }

        event EventHandler IControl.BackgroundImageLayoutChanged
        {
            add
            {
                base.BackgroundImageLayoutChanged += value;
            }
            remove
            {
                base.BackgroundImageLayoutChanged -= value;
            }
        }

        event EventHandler IControl.Click
        {
            add
            {
                base.Click += value;
            }
            remove
            {
                base.Click -= value;
            }
        }

        event EventHandler IControl.ClientSizeChanged
        {
            add
            {
                base.ClientSizeChanged += value;
            }
            remove
            {
                base.ClientSizeChanged -= value;
            }
        }

        event EventHandler IControl.ContextMenuChanged
        {
            add
            {
                base.ContextMenuChanged += value;
            }
            remove
            {
                base.ContextMenuChanged -= value;
            }
        }

        event EventHandler IControl.CursorChanged
        {
            add
            {
                base.CursorChanged += value;
            }
            remove
            {
                base.CursorChanged -= value;
            }
        }

        event EventHandler IControl.DockChanged
        {
            add
            {
                base.DockChanged += value;
            }
            remove
            {
                base.DockChanged -= value;
            }
        }

        event EventHandler IControl.DoubleClick
        {
            add
            {
                base.DoubleClick += value;
            }
            remove
            {
                base.DoubleClick -= value;
            }
        }

        /// <summary>
        /// DragDrop, DragEnter and DragOver only fire when AllowDrop is set on the underlying
        /// control.
        /// </summary>
        event DragEventHandler IControl.DragDrop
        {
            add
            {
                base.DragDrop += value;
            }
            remove
            {
                base.DragDrop -= value;
            }
        }

        event DragEventHandler IControl.DragEnter
        {
            add
            {
                base.DragEnter += value;
            }
            remove
            {
                base.DragEnter -= value;
            }
        }

        event EventHandler IControl.DragLeave
        {
            add
            {
                base.DragLeave += value;
            }
            remove
            {
                base.DragLeave -= value;
            }
        }

        event DragEventHandler IControl.DragOver
        {
            add
            {
                base.DragOver += value;
            }
            remove
            {
                base.DragOver -= value;
            }
        }

        event EventHandler IControl.EnabledChanged
        {
            add
            {
                base.EnabledChanged += value;
            }
            remove
            {
                base.EnabledChanged -= value;
            }
        }

        event EventHandler IControl.Enter
        {
            add
            {
                base.Enter += value;
            }
            remove
            {
                base.Enter -= value;
            }
        }

        event EventHandler IControl.FontChanged
        {
            add
            {
                base.FontChanged += value;
            }
            remove
            {
                base.FontChanged -= value;
            }
        }

        event EventHandler IControl.ForeColorChanged
        {
            add
            {
                base.ForeColorChanged += value;
            }
            remove
            {
                base.ForeColorChanged -= value;
            }
        }

        /// <summary>
        /// Raised on the drag source during DoDragDrop, so a handler can change the cursor as the
        /// drag proceeds.
        /// </summary>
        event GiveFeedbackEventHandler IControl.GiveFeedback
        {
            add
            {
                base.GiveFeedback += value;
            }
            remove
            {
                base.GiveFeedback -= value;
            }
        }

        /// <summary>
        /// A low-level focus event. Enter and Leave are the events that fit into the validation
        /// order.
        /// </summary>
        event EventHandler IControl.GotFocus
        {
            add
            {
                base.GotFocus += value;
            }
            remove
            {
                base.GotFocus -= value;
            }
        }

        event HelpEventHandler IControl.HelpRequested
        {
            add
            {
                base.HelpRequested += value;
            }
            remove
            {
                base.HelpRequested -= value;
            }
        }

        event InvalidateEventHandler IControl.Invalidated
        {
            add
            {
                base.Invalidated += value;
            }
            remove
            {
                base.Invalidated -= value;
            }
        }

        event KeyEventHandler IControl.KeyDown
        {
            add
            {
                base.KeyDown += value;
            }
            remove
            {
                base.KeyDown -= value;
            }
        }

        event KeyEventHandler IControl.KeyUp
        {
            add
            {
                base.KeyUp += value;
            }
            remove
            {
                base.KeyUp -= value;
            }
        }

        /// <summary>
        /// Carries the typed character rather than the key code, and fires only for keys that
        /// produce a character.
        /// </summary>
        event KeyPressEventHandler IControl.KeyPress
        {
            add
            {
                base.KeyPress += value;
            }
            remove
            {
                base.KeyPress -= value;
            }
        }

        event EventHandler IControl.Leave
        {
            add
            {
                base.Leave += value;
            }
            remove
            {
                base.Leave -= value;
            }
        }

        event EventHandler IControl.LostFocus
        {
            add
            {
                base.LostFocus += value;
            }
            remove
            {
                base.LostFocus -= value;
            }
        }

        event MouseEventHandler IControl.MouseClick
        {
            add
            {
                base.MouseClick += value;
            }
            remove
            {
                base.MouseClick -= value;
            }
        }

        event MouseEventHandler IControl.MouseDoubleClick
        {
            add
            {
                base.MouseDoubleClick += value;
            }
            remove
            {
                base.MouseDoubleClick -= value;
            }
        }

        event EventHandler IControl.MouseEnter
        {
            add
            {
                base.MouseEnter += value;
            }
            remove
            {
                base.MouseEnter -= value;
            }
        }

        event MouseEventHandler IControl.MouseDown
        {
            add
            {
                base.MouseDown += value;
            }
            remove
            {
                base.MouseDown -= value;
            }
        }

        event MouseEventHandler IControl.MouseUp
        {
            add
            {
                base.MouseUp += value;
            }
            remove
            {
                base.MouseUp -= value;
            }
        }

        event EventHandler IControl.MouseHover
        {
            add
            {
                base.MouseHover += value;
            }
            remove
            {
                base.MouseHover -= value;
            }
        }

        event EventHandler IControl.MouseLeave
        {
            add
            {
                base.MouseLeave += value;
            }
            remove
            {
                base.MouseLeave -= value;
            }
        }

        event MouseEventHandler IControl.MouseMove
        {
            add
            {
                base.MouseMove += value;
            }
            remove
            {
                base.MouseMove -= value;
            }
        }

        /// <summary>
        /// The event arguments' Delta is positive when the wheel turns away from the user and
        /// changes by 120 per notch, so two notches give 240.
        /// </summary>
        event MouseEventHandler IControl.MouseWheel
        {
            add
            {
                base.MouseWheel += value;
            }
            remove
            {
                base.MouseWheel -= value;
            }
        }

        event EventHandler IControl.ParentChanged
        {
            add
            {
                base.ParentChanged += value;
            }
            remove
            {
                base.ParentChanged -= value;
            }
        }

        event EventHandler IControl.RegionChanged
        {
            add
            {
                base.RegionChanged += value;
            }
            remove
            {
                base.RegionChanged -= value;
            }
        }

        event EventHandler IControl.Resize
        {
            add
            {
                base.Resize += value;
            }
            remove
            {
                base.Resize -= value;
            }
        }

        event EventHandler IControl.SizeChanged
        {
            add
            {
                base.SizeChanged += value;
            }
            remove
            {
                base.SizeChanged -= value;
            }
        }

        event EventHandler IControl.TabIndexChanged
        {
            add
            {
                base.TabIndexChanged += value;
            }
            remove
            {
                base.TabIndexChanged -= value;
            }
        }

        event EventHandler IControl.TabStopChanged
        {
            add
            {
                base.TabStopChanged += value;
            }
            remove
            {
                base.TabStopChanged -= value;
            }
        }

        event EventHandler IControl.TextChanged
        {
            add
            {
                base.TextChanged += value;
            }
            remove
            {
                base.TextChanged -= value;
            }
        }

        event EventHandler IControl.Validated
        {
            add
            {
                base.Validated += value;
            }
            remove
            {
                base.Validated -= value;
            }
        }

        /// <summary>
        /// A handler that sets Cancel to true keeps focus from leaving and stops Validated from
        /// firing.
        /// </summary>
        event System.ComponentModel.CancelEventHandler IControl.Validating
        {
            add
            {
                base.Validating += value;
            }
            remove
            {
                base.Validating -= value;
            }
        }

        event EventHandler IControl.VisibleChanged
        {
            add
            {
                base.VisibleChanged += value;
            }
            remove
            {
                base.VisibleChanged -= value;
            }
        }

        /// <summary>
        /// The getter returns null both when there is no parent and when the parent does not
        /// implement IControl. The setter's as-cast turns any IControl that is not a Control into
        /// null, which detaches the drop-down from its current parent.
        /// </summary>
        public IControl Parent
        {
            get
            {
                return base.Parent as IControl;
            }
            set
            {
                base.Parent = value as Control;
            }
        }

        /// <summary>
        /// Returns null both when the top-level control is missing and when it does not implement
        /// IControl.
        /// </summary>
        public IControl TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }

        /// <summary>
        /// Returns this same object, so code that holds only an IControl can cast the result back
        /// to a Control or ToolStripDropDown and use any of their members.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }

        #endregion

        /// <summary>
        /// Shows the drop-down next to control, with position in that control's client coordinates.
        /// The direct cast throws InvalidCastException when control is an IControl that is not a
        /// Control, unlike the as-casts used by Parent and the context-menu properties.
        /// </summary>
        public void Show(IControl control, System.Drawing.Point position)
        {
            Show((Control)control, position);
        }

        /// <summary>
        /// The direction sets which way the drop-down opens from position, for example BelowRight.
        /// The same cast rule as in the previous overload applies to control.
        /// </summary>
        public void Show(IControl control, System.Drawing.Point position, ToolStripDropDownDirection direction)
        {
            Show((Control)control, position, direction);
            
        }

        /// <summary>
        /// Same as the Point overload with x and y passed separately, so Show(host, 10, 20) opens
        /// at host's client point (10, 20).
        /// </summary>
        public void Show(IControl control, int x, int y)
        {
            Show((Control)control, x, y);
        }
    }
}
