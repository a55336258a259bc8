/*
 * Adapts the WinForms ToolStripDropDownMenu to the project's IControl, IToolStrip,
 * IToolStripDropDown and IToolStripDropDownMenu interfaces, so callers can drive a drop-down menu
 * without referencing the concrete WinForms type. Nearly every member is an explicit interface
 * implementation that forwards to the base member of the same name, so all state lives in the base
 * control and no fields are added. Where an interface uses IControl in place of Control, the code
 * crosses that boundary in two ways. GetControlObj unwraps an IControl for the Show overloads,
 * while the hidden Parent, ContextMenu and ContextMenuStrip properties convert with as-casts and
 * yield null when the types do not line up. The menu's Name is seeded from the id passed to the
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Because the interface members are implemented explicitly, they can be reached only through
    /// an interface-typed reference. Code holding a FcuiToolStripDropDownMenu variable calls the
    /// inherited WinForms members directly, except for the members declared public here, which hide
    /// the base ones.
    /// </summary>
    public class FcuiToolStripDropDownMenu : ToolStripDropDownMenu, IToolStripDropDownMenu, IToolStripDropDown, IToolStrip, IControl
    {
        /// <summary>
        /// 初始化 FcuiToolStripDropDownMenu 类型的实例。
        /// </summary>
        /// <param name="id">菜单的唯一标识。</param>
        public FcuiToolStripDropDownMenu(String id)
        {
            // The id becomes the WinForms Name, which IControl.Name below also reads and writes,
            // so renaming through the interface replaces this id; nothing here checks the id for
            // null or for duplicates.
            Name = id;
        }

        public void UpdateSchema()
        {
        }

        // Properties
        public new IContextMenu ContextMenu
        {
            // The new modifier hides the base property only for callers typed as this class; a
            // caller holding a Control reference still sees the WinForms ContextMenu. The as-cast
            // gives null both when no menu is set and when the assigned menu does not implement
            // IContextMenu, so a null result does not prove the base property is empty.
            get
            {
                return (base.ContextMenu as IContextMenu);
            }
            // An argument that does not derive from the WinForms ContextMenu becomes null here,
            // which clears any existing menu rather than leaving it in place.
            set
            {
                base.ContextMenu = value as ContextMenu;
            }
        }

        public new IContextMenuStrip ContextMenuStrip
        {
            get
            {
                // Same conversion as ContextMenu: a base strip that does not implement
                // IContextMenuStrip reads as null.
                return (base.ContextMenuStrip as IContextMenuStrip);
            }
            set
            {
                // A value that is not a WinForms ContextMenuStrip clears the base property instead
                // of being ignored.
                base.ContextMenuStrip = value as ContextMenuStrip;
            }
        }

        public new IControl Parent
        {
            get
            {
                // Returns null both for a menu with no parent and for a parent that does not
                // implement IControl.
                return (base.Parent as IControl);
            }
            set
            {
                // Unlike the Show overloads, this setter does not call GetControlObj; the argument
                // itself must derive from Control, otherwise the parent is set to null.
                base.Parent = value as Control;
            }
        }

        public new IControl TopLevelControl
        {
            get
            {
                // Read-only; gives null when the base top-level control is missing or does not
                // implement IControl.
                return (base.TopLevelControl as IControl);
            }
        }

        public IList Controls
        {
            get
            {
                // Exposed as the non-generic IList that the base collection implements, so items
                // come back typed as object and a caller must cast them to Control.
                return base.Controls;
            }
        }

        /// <summary>
        /// Returns the instance itself so that code holding only an IControl can recover the
        /// concrete WinForms control; the Show overloads below need this method on their target
        /// argument to return a Control-derived object.
        /// </summary>
        public Object GetControlObj()
        {
            return this;
        }

        /// <summary>
        /// The target is unwrapped through its own GetControlObj and cast to Control. A null
        /// control throws NullReferenceException, and an object that is not a Control throws
        /// InvalidCastException before anything is shown. The position is taken relative to that
        /// control, as in the WinForms overload.
        /// </summary>
        void IToolStripDropDown.Show(IControl control, Point position)
        {
            base.Show((Control)control.GetControlObj(), position);
        }

        /// <summary>
        /// Same unwrapping and failure cases as above; direction picks which side of the point the
        /// menu opens toward, for example AboveLeft places it above and to the left.
        /// </summary>
        void IToolStripDropDown.Show(IControl control, Point position, ToolStripDropDownDirection direction)
        {
            base.Show((Control)control.GetControlObj(), position, direction);
        }

        /// <summary>
        /// x and y are the Point overload's offset split in two, so Show(c, 10, 20) places the menu
        /// as Show(c, new Point(10, 20)) does.
        /// </summary>
        void IToolStripDropDown.Show(IControl control, Int32 x, Int32 y)
        {
            base.Show((Control)control.GetControlObj(), x, y);
        }

        /// <summary>
        /// No copy of the flag is kept, so a value set through the interface is exactly what the
        /// base property reports.
        /// </summary>
        Boolean IToolStripDropDownMenu.ShowCheckMargin
        {
            get
            {
                return base.ShowCheckMargin;
            }
            set
            {
                base.ShowCheckMargin = value;
            }
        }

        /// <summary>
        /// The image column is toggled independently of the check column above, so both, either or
        /// neither can be shown.
        /// </summary>
        Boolean IToolStripDropDownMenu.ShowImageMargin
        {
            get
            {
                return base.ShowImageMargin;
            }
            set
            {
                base.ShowImageMargin = value;
            }
        }

        /// <summary>
        /// Closes with the base class's default reason; it goes through the same Closing and Closed
        /// events wired below.
        /// </summary>
        void IToolStripDropDown.Close()
        {
            base.Close();
        }

        /// <summary>
        /// The reason reaches Closing and Closed handlers in their event arguments, letting a
        /// handler tell, for example, an item click from a programmatic close.
        /// </summary>
        void IToolStripDropDown.Close(ToolStripDropDownCloseReason c)
        {
            base.Close(c);
        }

        /// <summary>
        /// Unlike the overloads that take an IControl, this point is in screen coordinates, so a
        /// caller starting from a control's client position should convert it first, for example
        /// with PointToScreen below.
        /// </summary>
        void IToolStripDropDown.Show(Point c)
        {
            base.Show(c);
        }

        /// <summary>
        /// Screen coordinates again; Show(100, 200) opens at the same spot as Show(new Point(100,
        /// 200)).
        /// </summary>
        void IToolStripDropDown.Show(Int32 c, Int32 e)
        {
            base.Show(c, e);
        }

        /// <summary>
        /// The direction decides which side of the screen point the menu grows toward.
        /// </summary>
        void IToolStripDropDown.Show(Point c, ToolStripDropDownDirection e)
        {
            base.Show(c, e);
        }

        /// <summary>
        /// Forwarded unchanged with no range check in this layer; 1.0 is fully opaque and 0.0 fully
        /// transparent.
        /// </summary>
        Double IToolStripDropDown.Opacity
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

        /// <summary>
        /// Each add and remove works on the base event, so a handler attached through the interface
        /// can be removed through the class and the reverse, and it runs alongside handlers
        /// attached either way.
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
        /// Handlers receive cancelable arguments; setting Cancel keeps the menu open.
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
        /// Raised after the menu has appeared, whereas Opening below comes before it.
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
        /// Setting Cancel in the arguments stops the menu from showing, so Opened does not follow.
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
        /// The point is in this menu's client coordinates; the result is null when no item lies
        /// under it.
        /// </summary>
        ToolStripItem IToolStrip.GetItemAt(Point c)
        {
            return base.GetItemAt(c);
        }

        /// <summary>
        /// Same lookup with the coordinates split, so GetItemAt(5, 30) equals GetItemAt(new
        /// Point(5, 30)).
        /// </summary>
        ToolStripItem IToolStrip.GetItemAt(Int32 c, Int32 e)
        {
            return base.GetItemAt(c, e);
        }

        /// <summary>
        /// Decides whether ToolStripManager may merge items into or out of this strip.
        /// </summary>
        Boolean IToolStrip.AllowMerge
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
        /// Only a getter is exposed, so interface callers can read the orientation but not change
        /// it directly.
        /// </summary>
        Orientation IToolStrip.Orientation
        {
            get
            {
                return base.Orientation;
            }
        }

        /// <summary>
        /// A new style makes the base raise LayoutStyleChanged, which interface handlers receive
        /// through the event forwarded below.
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
        /// Read-only; hands back the base button object rather than a wrapper.
        /// </summary>
        ToolStripOverflowButton IToolStrip.OverflowButton
        {
            get
            {
                return base.OverflowButton;
            }
        }

        /// <summary>
        /// Like the drop-down events above, each IToolStrip event from here on stores its handlers
        /// on the matching base event and keeps no list of its own.
        /// </summary>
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
        /// Handlers find the clicked ToolStripItem in the event arguments, which is how a menu
        /// choice is usually handled.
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

        /// <summary>
        /// Raised by the base when an item leaves the Items collection, with that item in the
        /// arguments.
        /// </summary>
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
        /// Forwarded like the others; handlers draw the grip area with the Graphics object in the
        /// arguments.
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

        /// <summary>
        /// Queues the delegate to run on the thread that owns this control's window handle and
        /// returns at once; the base throws if no handle has been created yet.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate c)
        {
            return base.BeginInvoke(c);
        }

        void IControl.BringToFront()
        {
            base.BringToFront();
        }

        /// <summary>
        /// Renders the control into the given bitmap, limited to the given rectangle.
        /// </summary>
        void IControl.DrawToBitmap(Bitmap c, Rectangle e)
        {
            base.DrawToBitmap(c, e);
        }

        /// <summary>
        /// Blocks until the drag ends and returns the effect the drop target chose.
        /// </summary>
        DragDropEffects IControl.DoDragDrop(Object c, DragDropEffects e)
        {
            return base.DoDragDrop(c, e);
        }

        /// <summary>
        /// Returns false when focus could not be moved here; CanFocus below lets a caller check
        /// beforehand.
        /// </summary>
        Boolean IControl.Focus()
        {
            return base.Focus();
        }

        void IControl.Hide()
        {
            base.Hide();
        }

        void IControl.Invalidate()
        {
            base.Invalidate();
        }

        /// <summary>
        /// Repaints only the given rectangle, in client coordinates, instead of the whole surface
        /// as the overload above does.
        /// </summary>
        void IControl.Invalidate(Rectangle c)
        {
            base.Invalidate(c);
        }

        void IControl.PerformLayout()
        {
            base.PerformLayout();
        }

        /// <summary>
        /// This and PointToScreen undo each other, so PointToClient(PointToScreen(p)) gives back p
        /// while the menu stays in place.
        /// </summary>
        Point IControl.PointToClient(Point c)
        {
            return base.PointToClient(c);
        }

        Point IControl.PointToScreen(Point c)
        {
            return base.PointToScreen(c);
        }

        /// <summary>
        /// Rectangle version of the same conversion; only the location moves, the size stays as
        /// given.
        /// </summary>
        Rectangle IControl.RectangleToClient(Rectangle c)
        {
            return base.RectangleToClient(c);
        }

        Rectangle IControl.RectangleToScreen(Rectangle c)
        {
            return base.RectangleToScreen(c);
        }

        void IControl.Select()
        {
            base.Select();
        }

        void IControl.SendToBack()
        {
            base.SendToBack();
        }

        /// <summary>
        /// Distinct from the IToolStripDropDown.Show overloads: it takes no position and shows the
        /// menu where it already is.
        /// </summary>
        void IControl.Show()
        {
            base.Show();
        }

        /// <summary>
        /// Layout stays suspended until ResumeLayout is called on the base control.
        /// </summary>
        void IControl.SuspendLayout()
        {
            base.SuspendLayout();
        }

        void IControl.Update()
        {
            base.Update();
        }

        /// <summary>
        /// Bottom and Right are read-only derived values, Top plus Height and Left plus Width; with
        /// Top 40 and Height 120, Bottom reads 160.
        /// </summary>
        Int32 IControl.Bottom
        {
            get
            {
                return base.Bottom;
            }
        }

        Boolean IControl.CanFocus
        {
            get
            {
                return base.CanFocus;
            }
        }

        Boolean IControl.CausesValidation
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

        Rectangle IControl.ClientRectangle
        {
            get
            {
                return base.ClientRectangle;
            }
        }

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

        Boolean IControl.ContainsFocus
        {
            get
            {
                return base.ContainsFocus;
            }
        }

        Boolean IControl.Created
        {
            get
            {
                return base.Created;
            }
        }

        /// <summary>
        /// True only while disposal is running; IsDisposed below turns true once it has finished.
        /// </summary>
        Boolean IControl.Disposing
        {
            get
            {
                return base.Disposing;
            }
        }

        Boolean IControl.Enabled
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

        Boolean IControl.HasChildren
        {
            get
            {
                return base.HasChildren;
            }
        }

        Int32 IControl.Height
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

        Boolean IControl.IsDisposed
        {
            get
            {
                return base.IsDisposed;
            }
        }

        Int32 IControl.Left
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

        /// <summary>
        /// Shares storage with the id given to the constructor, so setting it here replaces that
        /// id.
        /// </summary>
        String IControl.Name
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

        Int32 IControl.Right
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

        Int32 IControl.TabIndex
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

        Boolean IControl.TabStop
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
        /// Stored by the base as any object; nothing here reads or interprets it.
        /// </summary>
        Object IControl.Tag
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

        Int32 IControl.Top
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

        Boolean IControl.UseWaitCursor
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

        Boolean IControl.Visible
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

        Int32 IControl.Width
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
        
        /// <summary>
        /// From here each IControl event is wired to the base event of the same name, adding and
        /// removing handlers exactly as the drop-down events above do.
        /// </summary>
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

        /// <summary>
        /// Forwarded as is; the menu's items usually report clicks through ItemClicked above
        /// instead.
        /// </summary>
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
        /// The drag events below are raised by the base, for example when another control's
        /// DoDragDrop passes over this menu.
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
    
        /// <summary>
        /// For one keystroke the base raises KeyDown, then KeyPress for a character key, then
        /// KeyUp.
        /// </summary>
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

        /// <summary>
        /// MouseClick carries button and position in its arguments, whereas Click above carries
        /// none.
        /// </summary>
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
        /// Handlers read the scroll amount from the Delta of the arguments.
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
        /// Setting Cancel in a handler stops Validated above from being raised.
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

        /// <summary>
        /// Last of the forwarded events; raised when Visible changes, including when the menu is
        /// shown or closed.
        /// </summary>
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
    }
}
