/*
 * Provides a themed WinForms menu strip that other code can use through the project's own control
 * interfaces instead of the framework types. The constructor creates one FcuiMainMenuRenderer
 * bound to the strip and installs it as the strip's Renderer. Theme and schema updates therefore
 * reach the same object that paints the menu, and LayoutPath is read back from that object. Every
 * other member forwards to the inherited MenuStrip, ToolStrip or Control member of the same name
 * and keeps no state of its own. Properties typed with project interfaces convert to and from the
 * framework types with as-casts, so an object of the wrong kind becomes null.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Explicitly implemented members below let the strip satisfy IToolStrip and IControl without
    /// changing its public WinForms surface. Inside them, a call such as this.Focus() binds to the
    /// inherited public member, because an explicit member cannot be reached through this without a
    /// cast to the interface. The forwards therefore never call themselves. Casting this to the
    /// interface inside one of them would recurse until the stack overflows.
    /// </summary>
    public class FcuiMenuStrip : System.Windows.Forms.MenuStrip, IThemedControl, IMenuStrip, IToolStrip, IControl
    {
        /// <summary>
        /// Set once in the constructor and never replaced in this class. It is both the painter
        /// assigned to Renderer and the target of the theme calls, so painting follows theme
        /// updates only while Renderer still holds this instance.
        /// </summary>
        private FcuiMainMenuRenderer _renderer;
        /// <summary>
        /// The name becomes the control's Name, which is the same value that IControl.Name reads
        /// and writes further down.
        /// </summary>
        public FcuiMenuStrip(string name)
        {
            // Built first and given this strip so it can refer back to the control it paints. The
            // field must be set before the Renderer assignment below, or Renderer would be given
            // null.
            _renderer = new FcuiMainMenuRenderer(this);
            this.Name = name;
            this.Renderer = _renderer;
            // Padding takes left, top, right, bottom. Items start 6 pixels from the left edge, 2
            // pixels stay free under them, and there is no space at the top or right.
            this.Padding = new System.Windows.Forms.Padding(6, 0, 0, 2);
        }
        /// <summary>
        /// Read-only and fetched from the renderer on every access, so the value follows whatever
        /// the renderer holds at that moment, for example after a theme update.
        /// </summary>
        public string LayoutPath
        {
            get
            {
                return _renderer.LayoutPath;
            }
        }
        #region IThemedControl Members
        /// <summary>
        /// A null theme returns without calling the renderer, so nothing changes. The parent is
        /// passed on unchecked, so a null parent reaches the renderer as it is.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            if (theme != null)
            {
                _renderer.UpdateTheme(theme, parent);
            }
        }
        /// <summary>
        /// Unlike UpdateTheme, there is no guard here: every call goes straight to the renderer.
        /// </summary>
        public void UpdateSchema()
        {
            _renderer.UpdateSchema();
        }
        #endregion
        #region IControl Members
        /// <summary>
        /// Declared with new, so it hides the inherited property rather than overriding it. Code
        /// holding the strip as a MenuStrip or Control still reaches the base ContextMenu, while
        /// code holding FcuiMenuStrip gets this interface-typed version.
        /// </summary>
        public new IContextMenu ContextMenu
        {
            get
            {
                // Returns null when no menu is set, and also when the assigned menu does not
                // implement IContextMenu.
                return base.ContextMenu as IContextMenu;
            }
            set
            {
                // An IContextMenu that is not a System.Windows.Forms.ContextMenu becomes null
                // here, which clears any menu already set instead of leaving it in place.
                base.ContextMenu = value as System.Windows.Forms.ContextMenu;
            }
        }
        /// <summary>
        /// Follows the same hiding and conversion rules as ContextMenu, applied to the
        /// ContextMenuStrip property.
        /// </summary>
        public new IContextMenuStrip ContextMenuStrip
        {
            get
            {
                return base.ContextMenuStrip as IContextMenuStrip;
            }
            set
            {
                // Passing an IContextMenuStrip that is not a ContextMenuStrip detaches the current
                // one, because the as-cast yields null.
                base.ContextMenuStrip = value as System.Windows.Forms.ContextMenuStrip;
            }
        }
        public new IControl Parent
        {
            get
            {
                // A parent container that does not implement IControl reads as null here, even
                // though the strip is attached to it.
                return base.Parent as IControl;
            }
            set
            {
                // Assigning an IControl that is not a Control sets the base Parent to null. That
                // removes the strip from its current parent, exactly as assigning null does.
                base.Parent = value as System.Windows.Forms.Control;
            }
        }
        public new IControl TopLevelControl
        {
            get
            {
                // As with Parent, null comes back both when there is no top-level control and when
                // that control does not implement IControl.
                return base.TopLevelControl as IControl;
            }
        }
        /// <summary>
        /// Hands back base.Controls itself, typed as the non-generic IList, without wrapping it.
        /// Changes made through this list act on the strip's child controls. Menu items live in
        /// Items, not here.
        /// </summary>
        public new IList Controls
        {
            get
            {
                return base.Controls;
            }
        }
        /// <summary>
        /// Gives a caller that holds only an interface a way back to the concrete object, for
        /// example to cast it to MenuStrip or add it to a framework container.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }
        /// <summary>
        /// Reads and writes the inherited CanOverflow, so the value seen through IMenuStrip and
        /// through the strip itself is always the same.
        /// </summary>
        bool IMenuStrip.CanOverflow
        {
            get
            {
                return base.CanOverflow;
            }
            set
            {
                base.CanOverflow = value;
            }
        }
        /// <summary>
        /// The point is in the strip's client coordinates, so a screen position must first go
        /// through IControl.PointToClient. The result is null when no item lies at that point.
        /// </summary>
        ToolStripItem IToolStrip.GetItemAt(Point point)
        {
            return this.GetItemAt(point);
        }
        /// <summary>
        /// Performs the same lookup as the Point overload, with x and y passed separately.
        /// </summary>
        ToolStripItem IToolStrip.GetItemAt(int x, int y)
        {
            return this.GetItemAt(x, y);
        }
        /// <summary>
        /// Decides whether this strip's items may be merged into another strip's.
        /// </summary>
        bool IToolStrip.AllowMerge
        {
            get
            {
                return this.AllowMerge;
            }
            set
            {
                this.AllowMerge = value;
            }
        }
        /// <summary>
        /// Only a getter is exposed, so interface callers can read the orientation but not set it.
        /// </summary>
        System.Windows.Forms.Orientation IToolStrip.Orientation
        {
            get
            {
                return this.Orientation;
            }
        }
        /// <summary>
        /// Changing the layout style raises LayoutStyleChanged, which interface callers can
        /// subscribe to below.
        /// </summary>
        System.Windows.Forms.ToolStripLayoutStyle IToolStrip.LayoutStyle
        {
            get
            {
                return this.LayoutStyle;
            }
            set
            {
                this.LayoutStyle = value;
            }
        }
        /// <summary>
        /// Returns the strip's overflow button. Items that do not fit appear in it only while
        /// overflow is allowed, which for this strip is set through IMenuStrip.CanOverflow.
        /// </summary>
        System.Windows.Forms.ToolStripOverflowButton IToolStrip.OverflowButton
        {
            get
            {
                return this.OverflowButton;
            }
        }
        /// <summary>
        /// Each event accessor below adds the handler to, or removes it from, the inherited event
        /// of the same name. Handlers attached through the interface and handlers attached directly
        /// therefore share one invocation list. Removing a handler needs an equal delegate,
        /// whichever path attached it.
        /// </summary>
        event System.EventHandler IToolStrip.AutoSizeChanged
        {
            add
            {
                this.AutoSizeChanged += value;
            }
            remove
            {
                this.AutoSizeChanged -= value;
            }
        }
        /// <summary>
        /// BeginDrag and EndDrag mark the start and end of a drag of the strip by its grip.
        /// </summary>
        event System.EventHandler IToolStrip.BeginDrag
        {
            add
            {
                this.BeginDrag += value;
            }
            remove
            {
                this.BeginDrag -= value;
            }
        }
        event System.EventHandler IToolStrip.CausesValidationChanged
        {
            add
            {
                this.CausesValidationChanged += value;
            }
            remove
            {
                this.CausesValidationChanged -= value;
            }
        }
        /// <summary>
        /// ControlAdded and ControlRemoved fire for child controls in Controls, not for menu items;
        /// item removal is reported by ItemRemoved below.
        /// </summary>
        event System.Windows.Forms.ControlEventHandler IToolStrip.ControlAdded
        {
            add
            {
                this.ControlAdded += value;
            }
            remove
            {
                this.ControlAdded -= value;
            }
        }
        event System.Windows.Forms.ControlEventHandler IToolStrip.ControlRemoved
        {
            add
            {
                this.ControlRemoved += value;
            }
            remove
            {
                this.ControlRemoved -= value;
            }
        }
        event System.EventHandler IToolStrip.EndDrag
        {
            add
            {
                this.EndDrag += value;
            }
            remove
            {
                this.EndDrag -= value;
            }
        }
        /// <summary>
        /// Reports clicks on items of this strip. Items on drop-down menus belong to their own
        /// drop-down strips and raise their events there.
        /// </summary>
        event System.Windows.Forms.ToolStripItemClickedEventHandler IToolStrip.ItemClicked
        {
            add
            {
                this.ItemClicked += value;
            }
            remove
            {
                this.ItemClicked -= value;
            }
        }
        event System.Windows.Forms.ToolStripItemEventHandler IToolStrip.ItemRemoved
        {
            add
            {
                this.ItemRemoved += value;
            }
            remove
            {
                this.ItemRemoved -= value;
            }
        }
        event System.EventHandler IToolStrip.LayoutCompleted
        {
            add
            {
                this.LayoutCompleted += value;
            }
            remove
            {
                this.LayoutCompleted -= value;
            }
        }
        event System.EventHandler IToolStrip.LayoutStyleChanged
        {
            add
            {
                this.LayoutStyleChanged += value;
            }
            remove
            {
                this.LayoutStyleChanged -= value;
            }
        }
        event System.Windows.Forms.PaintEventHandler IToolStrip.PaintGrip
        {
            add
            {
                this.PaintGrip += value;
            }
            remove
            {
                this.PaintGrip -= value;
            }
        }
        /// <summary>
        /// The constructor assigns Renderer before any caller can subscribe, so handlers added here
        /// see only later replacements of the renderer.
        /// </summary>
        event System.EventHandler IToolStrip.RendererChanged
        {
            add
            {
                this.RendererChanged += value;
            }
            remove
            {
                this.RendererChanged -= value;
            }
        }
        /// <summary>
        /// Queues the method for the thread that owns the window handle and returns at once. The
        /// handle must already exist, so calling this before the strip is created fails.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate method)
        {
            return this.BeginInvoke(method);
        }
        void IControl.BringToFront()
        {
            this.BringToFront();
        }
        /// <summary>
        /// The bitmap must already be allocated; targetBounds chooses where on it the strip is
        /// drawn.
        /// </summary>
        void IControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            this.DrawToBitmap(bitmap, targetBounds);
        }
        /// <summary>
        /// Starts a drag from this strip and returns only when the drag ends, reporting the effect
        /// that was performed.
        /// </summary>
        DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects)
        {
            return this.DoDragDrop(data, allowedEffects);
        }
        /// <summary>
        /// Returns false when the strip cannot take focus; CanFocus below reports that in advance.
        /// </summary>
        bool IControl.Focus()
        {
            return this.Focus();
        }
        /// <summary>
        /// Hide and Show change Visible, so both raise the VisibleChanged event exposed further
        /// down.
        /// </summary>
        void IControl.Hide()
        {
            this.Hide();
        }
        /// <summary>
        /// Only marks the whole strip for repainting; the paint happens later, or at once if Update
        /// is called next.
        /// </summary>
        void IControl.Invalidate()
        {
            this.Invalidate();
        }
        /// <summary>
        /// The rectangle is in client coordinates, and only that area is marked for repainting.
        /// </summary>
        void IControl.Invalidate(Rectangle rect)
        {
            this.Invalidate(rect);
        }
        /// <summary>
        /// Runs layout for the strip and its items now, instead of waiting for the next layout
        /// pass.
        /// </summary>
        void IControl.PerformLayout()
        {
            this.PerformLayout();
        }
        /// <summary>
        /// Converts a screen point, such as a mouse position, into this strip's client coordinates;
        /// PointToScreen below does the reverse.
        /// </summary>
        Point IControl.PointToClient(Point p)
        {
            return this.PointToClient(p);
        }
        Point IControl.PointToScreen(Point p)
        {
            return this.PointToScreen(p);
        }
        Rectangle IControl.RectangleToClient(Rectangle r)
        {
            return this.RectangleToClient(r);
        }
        Rectangle IControl.RectangleToScreen(Rectangle r)
        {
            return this.RectangleToScreen(r);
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
        /// While layout is suspended, size and item changes do not rearrange the items.
        /// </summary>
        void IControl.SuspendLayout()
        {
            this.SuspendLayout();
        }
        /// <summary>
        /// Paints any invalidated area synchronously before returning.
        /// </summary>
        void IControl.Update()
        {
            this.Update();
        }
        /// <summary>
        /// Bottom is Top plus Height, in the parent's client coordinates. It is read-only, so move
        /// the strip with Top or Location instead.
        /// </summary>
        int IControl.Bottom
        {
            get
            {
                return this.Bottom;
            }
        }
        /// <summary>
        /// Stays false while the strip is hidden or disabled, so Focus would fail.
        /// </summary>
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
        /// The client area starts at 0,0. For example, a strip 300 wide and 24 high gives a
        /// rectangle of 0,0,300,24 when it has no border.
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
        bool IControl.ContainsFocus
        {
            get
            {
                return this.ContainsFocus;
            }
        }
        /// <summary>
        /// Created becomes true once the window handle exists, which is what BeginInvoke needs.
        /// </summary>
        bool IControl.Created
        {
            get
            {
                return this.Created;
            }
        }
        /// <summary>
        /// Disposing is true only while disposal is in progress, and IsDisposed is true after it
        /// ends. Check these before drawing or invoking on the strip.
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
        /// <summary>
        /// Setting Height or Width changes Size as well and raises Resize and SizeChanged.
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
        /// <summary>
        /// Reads and writes the same Name that the constructor set from its argument.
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
        /// <summary>
        /// Right is Left plus Width. For example, Left 10 and Width 200 give Right 210.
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
        /// Tag holds any object and is not read anywhere in this class.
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
        /// The forwards below cover Control-level events and follow the same shared invocation list
        /// rule as the IToolStrip events above.
        /// </summary>
        event System.EventHandler IControl.BackColorChanged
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
        event System.EventHandler IControl.BackgroundImageChanged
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
        event System.EventHandler IControl.BackgroundImageLayoutChanged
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
        event System.EventHandler IControl.Click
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
        event System.EventHandler IControl.ClientSizeChanged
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
        event System.EventHandler IControl.ContextMenuChanged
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
        event System.EventHandler IControl.CursorChanged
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
        event System.EventHandler IControl.DockChanged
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
        event System.EventHandler IControl.DoubleClick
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
        event System.Windows.Forms.DragEventHandler IControl.DragDrop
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
        event System.Windows.Forms.DragEventHandler IControl.DragEnter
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
        event System.EventHandler IControl.DragLeave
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
        event System.Windows.Forms.DragEventHandler IControl.DragOver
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
        event System.EventHandler IControl.EnabledChanged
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
        event System.EventHandler IControl.Enter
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
        event System.EventHandler IControl.FontChanged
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
        event System.EventHandler IControl.ForeColorChanged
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
        event System.Windows.Forms.GiveFeedbackEventHandler IControl.GiveFeedback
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
        event System.EventHandler IControl.GotFocus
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
        event System.Windows.Forms.HelpEventHandler IControl.HelpRequested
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
        event System.Windows.Forms.InvalidateEventHandler IControl.Invalidated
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
        /// <summary>
        /// For a single keystroke, KeyDown fires first, then KeyPress for character keys, then
        /// KeyUp.
        /// </summary>
        event System.Windows.Forms.KeyEventHandler IControl.KeyDown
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
        event System.Windows.Forms.KeyEventHandler IControl.KeyUp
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
        event System.Windows.Forms.KeyPressEventHandler IControl.KeyPress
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
        event System.EventHandler IControl.Leave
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
        event System.EventHandler IControl.LostFocus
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
        /// <summary>
        /// A click raises MouseDown, then MouseUp, then MouseClick.
        /// </summary>
        event System.Windows.Forms.MouseEventHandler IControl.MouseClick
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
        event System.Windows.Forms.MouseEventHandler IControl.MouseDoubleClick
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
        event System.EventHandler IControl.MouseEnter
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
        event System.Windows.Forms.MouseEventHandler IControl.MouseDown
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
        event System.Windows.Forms.MouseEventHandler IControl.MouseUp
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
        event System.EventHandler IControl.MouseHover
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
        event System.EventHandler IControl.MouseLeave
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
        event System.Windows.Forms.MouseEventHandler IControl.MouseMove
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
        event System.Windows.Forms.MouseEventHandler IControl.MouseWheel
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
        event System.EventHandler IControl.ParentChanged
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
        event System.EventHandler IControl.RegionChanged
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
        event System.EventHandler IControl.Resize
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
        event System.EventHandler IControl.SizeChanged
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
        event System.EventHandler IControl.TabIndexChanged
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
        event System.EventHandler IControl.TabStopChanged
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
        event System.EventHandler IControl.TextChanged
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
        event System.EventHandler IControl.Validated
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
        /// Validating runs before Validated. A handler that sets Cancel on its argument stops
        /// Validated from firing.
        /// </summary>
        event System.ComponentModel.CancelEventHandler IControl.Validating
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
        event System.EventHandler IControl.VisibleChanged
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
