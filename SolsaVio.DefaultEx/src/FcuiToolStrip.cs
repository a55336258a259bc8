/*
 * Wraps a WinForms ToolStrip so the rest of the program can drive it through the IToolStrip,
 * IControl and IThemedControl interfaces instead of the concrete type. The constructor builds one
 * FcuiToolStripRenderer bound to this strip and installs it as the painter. Theme updates, schema
 * updates and LayoutPath are all served by that same renderer instance. Most interface members are
 * explicit implementations that forward to the inherited ToolStrip or Control member, and each
 * interface event attaches the caller's handler directly to the matching base event.
 * Interface-typed values are turned into framework types with 'as' casts, so a value of the wrong
 * type becomes null rather than raising an exception.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Members declared with 'new' hide the base ones only when reached through an FcuiToolStrip or
    /// interface reference. Code holding a plain ToolStrip or Control reference goes straight to
    /// the base behaviour and skips these wrappers, including the check in the Visible setter.
    /// </summary>
    public class FcuiToolStrip : ToolStrip,IThemedControl,IToolStrip,IControl
    {

        /// <summary>
        /// The renderer created in the constructor. It receives every theme and schema update and
        /// supplies LayoutPath. Theme calls go to this field even if Renderer is later replaced, so
        /// swapping Renderer elsewhere would separate the object that draws from the one that is
        /// updated.
        /// </summary>
        FcuiToolStripRenderer _renderer;

        /// <summary>
        /// The renderer is created first and handed this instance. Only after that is it assigned
        /// to Renderer, and the layout properties are set last.
        /// </summary>
        public FcuiToolStrip(string name) 
        {
			_renderer = new FcuiToolStripRenderer(this);
            Name = name;

            // Setting Renderer also switches RenderMode to Custom, so painting of the strip and
            // its items goes through FcuiToolStripRenderer from the first layout on.
            this.Renderer = _renderer;

            // With AutoSize off, the strip keeps the size its container or caller gives it instead
            // of growing to fit its items. Zero margin and padding add no space around or inside
            // the strip.
            this.AutoSize = false;
            this.Margin = new Padding(0);
            this.Padding = new Padding(0);
        }

        /// <summary>
        /// 工具条是否可见
        /// </summary>


        public new bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                // Skips the assignment only when showing a toolbar that already reports visible.
                // A hide always goes through base.Visible, since the getter also reflects the parent.
                if (value && base.Visible)
                {
                    return;
                }

                // For example, set Visible = false and then Visible = true. The second call finds
                // base.Visible false and reaches here to show the strip. A third Visible = true
                // returns early without assigning anything.
                base.Visible = value;
            }

        }
        /// <summary>
        /// Read-only. The value comes entirely from the renderer, so it reflects whatever the
        /// renderer holds at the moment of the call.
        /// </summary>
        public string LayoutPath
        {
            get
            {
                return _renderer.LayoutPath;
            }
        }

        #region IThemedControl 成员

        // ========== IThemedControl ==========
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            // A null theme is ignored and the renderer keeps its current theme. parent is
            // forwarded as given, with no null check here.
            if (null != theme)
                _renderer.UpdateTheme(theme, parent);
        }

        public void UpdateSchema()
        {
            // Delegates entirely to the renderer, with no guard of its own.
            _renderer.UpdateSchema();
        }

        #endregion IThemedControl 成员


        #region IControl 成员

        /// <summary>
        /// The getter yields null when the attached menu does not implement IContextMenu. The
        /// setter uses 'as ContextMenu', so assigning null, or an IContextMenu that is not a
        /// ContextMenu, clears the base menu instead of throwing.
        /// </summary>
        public new IContextMenu ContextMenu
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
        /// Same cast rules as ContextMenu: a value that is not a ContextMenuStrip clears the base
        /// menu strip, and a menu strip without IContextMenuStrip reads back as null.
        /// </summary>
        public new IContextMenuStrip ContextMenuStrip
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
        /// Assigning an IControl that is not a WinForms Control passes null to base.Parent, which
        /// removes the strip from its current parent. Reading returns null when the real parent
        /// does not implement IControl, even though the strip is still hosted.
        /// </summary>
        public new IControl Parent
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
        /// Null when the strip is not on a form, and also when the top-level form does not
        /// implement IControl.
        /// </summary>
        public new IControl TopLevelControl
        {
            get
            {
                return base.TopLevelControl as IControl;
            }
        }

        /// <summary>
        /// 获取包含在控件内的控件的集合
        /// </summary>
        public new IList Controls
        {
            // Returns the live base control collection typed as IList, so adding or removing
            // through it changes the strip's child controls directly.
            get
            {
                return base.Controls;
            }
        }

        /// <summary>
        /// Hands back the strip itself, so interface-only callers can reach the concrete control,
        /// for example to place it in a framework container.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }

        #endregion IControl 成员

        #region IToolStrip 成员

        /// <summary>
        /// The live item collection typed as IList. Items added or removed through it go straight
        /// into the strip's items and its next layout.
        /// </summary>
        public new IList Items
        {
            get
            {
                return base.Items;
            }
        }

        /// <summary>
        /// 'this.GetItemAt' binds to the public ToolStrip method, not back to this explicit
        /// implementation, because explicit members cannot be called by simple name. So there is no
        /// recursion here or in the other forwarding members below.
        /// </summary>
        ToolStripItem IToolStrip.GetItemAt(Point arg0)
        {
            return this.GetItemAt(arg0);
        }

        /// <summary>
        /// Coordinates are client coordinates, as ToolStrip.GetItemAt expects. The result is null
        /// when no item is under the point.
        /// </summary>
        ToolStripItem IToolStrip.GetItemAt(int arg0, int arg1)
        {
            return this.GetItemAt(arg0, arg1);
        }

        /// <summary>
        /// Explicit implementations like this are visible only through an IToolStrip reference.
        /// Each one just reads or writes the inherited property.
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
        /// Read-only through the interface. The base value follows the strip's LayoutStyle and
        /// docking rather than being set directly.
        /// </summary>
        Orientation IToolStrip.Orientation
        {
            get
            {
                return this.Orientation;
            }
        }

        ToolStripLayoutStyle IToolStrip.LayoutStyle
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
        /// The framework's overflow button. Because AutoSize is off and the width stays fixed,
        /// items that do not fit can move here when the layout style allows overflow.
        /// </summary>
        ToolStripOverflowButton IToolStrip.OverflowButton
        {
            get
            {
                return this.OverflowButton;
            }
        }

        /// <summary>
        /// Each interface event's add and remove attach to the base event itself. A handler added
        /// through IToolStrip is the same subscription as one added directly, and it can be removed
        /// through either route.
        /// </summary>
        event EventHandler IToolStrip.AutoSizeChanged
        {
            add
            {
                AutoSizeChanged += value;
            }
            remove
            {
                AutoSizeChanged -= value;
            }
        }

        event EventHandler IToolStrip.BeginDrag
        {
            add
            {
                BeginDrag += value;
            }
            remove
            {
                BeginDrag -= value;
            }
        }

        event EventHandler IToolStrip.CausesValidationChanged
        {
            add
            {
                CausesValidationChanged += value;
            }
            remove
            {
                CausesValidationChanged -= value;
            }
        }

        event ControlEventHandler IToolStrip.ControlAdded
        {
            add
            {
                ControlAdded += value;
            }
            remove
            {
                ControlAdded -= value;
            }
        }

        event ControlEventHandler IToolStrip.ControlRemoved
        {
            add
            {
                ControlRemoved += value;
            }
            remove
            {
                ControlRemoved -= value;
            }
        }

        event EventHandler IToolStrip.EndDrag
        {
            add
            {
                EndDrag += value;
            }
            remove
            {
                EndDrag -= value;
            }
        }

        event ToolStripItemClickedEventHandler IToolStrip.ItemClicked
        {
            add
            {
                ItemClicked += value;
            }
            remove
            {
                ItemClicked -= value;
            }
        }

        event ToolStripItemEventHandler IToolStrip.ItemRemoved
        {
            add
            {
                ItemRemoved += value;
            }
            remove
            {
                ItemRemoved -= value;
            }
        }

        event EventHandler IToolStrip.LayoutCompleted
        {
            add
            {
                LayoutCompleted += value;
            }
            remove
            {
                LayoutCompleted -= value;
            }
        }

        event EventHandler IToolStrip.LayoutStyleChanged
        {
            add
            {
                LayoutStyleChanged += value;
            }
            remove
            {
                LayoutStyleChanged -= value;
            }
        }

        /// <summary>
        /// Handlers run alongside the grip drawing done by the installed renderer; they do not
        /// replace it.
        /// </summary>
        event PaintEventHandler IToolStrip.PaintGrip
        {
            add
            {
                PaintGrip += value;
            }
            remove
            {
                PaintGrip -= value;
            }
        }

        /// <summary>
        /// Fires only if Renderer is replaced after construction. The constructor's assignment
        /// happens before any handler can be attached, so that assignment is never observed here.
        /// </summary>
        event EventHandler IToolStrip.RendererChanged
        {
            add
            {
                RendererChanged += value;
            }
            remove
            {
                RendererChanged -= value;
            }
        }

        #endregion IToolStrip 成员

        #region IControl 方法

        /// <summary>
        /// Queues the delegate on the thread that owns the strip's window handle. The handle must
        /// already exist, otherwise Control.BeginInvoke throws InvalidOperationException.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate arg0)
        {
            return this.BeginInvoke(arg0);
        }

        void IControl.BringToFront()
        {
            this.BringToFront();
        }

        void IControl.DrawToBitmap(Bitmap arg0, Rectangle arg1)
        {
            this.DrawToBitmap(arg0, arg1);
        }

        DragDropEffects IControl.DoDragDrop(object arg0, DragDropEffects arg1)
        {
            return this.DoDragDrop(arg0, arg1);
        }

        bool IControl.Focus()
        {
            return this.Focus();
        }

        /// <summary>
        /// Control.Hide and Show assign Control.Visible directly, so they bypass the early-return
        /// check in this class's Visible setter.
        /// </summary>
        void IControl.Hide()
        {
            this.Hide();
        }

        /// <summary>
        /// Only marks the strip for repaint. Drawing happens on a later paint message, unlike
        /// IControl.Update, which forces pending paints now.
        /// </summary>
        void IControl.Invalidate()
        {
            this.Invalidate();
        }

        void IControl.Invalidate(Rectangle arg0)
        {
            this.Invalidate(arg0);
        }

        void IControl.PerformLayout()
        {
            this.PerformLayout();
        }

        Point IControl.PointToClient(Point arg0)
        {
            return this.PointToClient(arg0);
        }

        Point IControl.PointToScreen(Point arg0)
        {
            return this.PointToScreen(arg0);
        }

        Rectangle IControl.RectangleToClient(Rectangle arg0)
        {
            return this.RectangleToClient(arg0);
        }

        Rectangle IControl.RectangleToScreen(Rectangle arg0)
        {
            return this.RectangleToScreen(arg0);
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
        /// Suspends layout of the strip. Calls nest, so layout resumes only after a matching
        /// ResumeLayout for each suspend.
        /// </summary>
        void IControl.SuspendLayout()
        {
            this.SuspendLayout();
        }

        /// <summary>
        /// Forces any invalidated area to be painted synchronously instead of waiting for the
        /// message loop.
        /// </summary>
        void IControl.Update()
        {
            this.Update();
        }

        #endregion IControl 方法

        #region IControl 属性

        /// <summary>
        /// Each IControl property reads or writes the inherited Control property of the same name,
        /// with no extra checks or conversions.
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

        bool IControl.Created
        {
            get
            {
                return this.Created;
            }
        }

        /// <summary>
        /// True only while disposal is in progress. Once it has finished, IsDisposed is the flag
        /// that stays true.
        /// </summary>
        bool IControl.Disposing
        {
            get
            {
                return this.Disposing;
            }
        }

        /// <summary>
        /// Disabling the strip through the interface also disables input to all of its items, as
        /// for any ToolStrip.
        /// </summary>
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

        /// <summary>
        /// Starts as the name passed to the constructor. Renaming through the interface changes
        /// Control.Name directly.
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
        #endregion IControl 属性

        #region IControl 事件

        /// <summary>
        /// As with the IToolStrip events, every IControl event below forwards add and remove to the
        /// base Control event, so direct and interface subscriptions are interchangeable.
        /// </summary>
        event EventHandler IControl.BackColorChanged
        {
            add
            {
                BackColorChanged += value;
            }
            remove
            {
                BackColorChanged -= value;
            }
        }

        event EventHandler IControl.BackgroundImageChanged
        {
            add
            {
                BackgroundImageChanged += value;
            }
            remove
            {
                BackgroundImageChanged -= value;
            }
        }

        event EventHandler IControl.BackgroundImageLayoutChanged
        {
            add
            {
                BackgroundImageLayoutChanged += value;
            }
            remove
            {
                BackgroundImageLayoutChanged -= value;
            }
        }

        event EventHandler IControl.Click
        {
            add
            {
                Click += value;
            }
            remove
            {
                Click -= value;
            }
        }

        event EventHandler IControl.ClientSizeChanged
        {
            add
            {
                ClientSizeChanged += value;
            }
            remove
            {
                ClientSizeChanged -= value;
            }
        }

        event EventHandler IControl.ContextMenuChanged
        {
            add
            {
                ContextMenuChanged += value;
            }
            remove
            {
                ContextMenuChanged -= value;
            }
        }

        event EventHandler IControl.CursorChanged
        {
            add
            {
                CursorChanged += value;
            }
            remove
            {
                CursorChanged -= value;
            }
        }

        event EventHandler IControl.DockChanged
        {
            add
            {
                DockChanged += value;
            }
            remove
            {
                DockChanged -= value;
            }
        }

        event EventHandler IControl.DoubleClick
        {
            add
            {
                DoubleClick += value;
            }
            remove
            {
                DoubleClick -= value;
            }
        }

        event DragEventHandler IControl.DragDrop
        {
            add
            {
                DragDrop += value;
            }
            remove
            {
                DragDrop -= value;
            }
        }

        event DragEventHandler IControl.DragEnter
        {
            add
            {
                DragEnter += value;
            }
            remove
            {
                DragEnter -= value;
            }
        }

        event EventHandler IControl.DragLeave
        {
            add
            {
                DragLeave += value;
            }
            remove
            {
                DragLeave -= value;
            }
        }

        event DragEventHandler IControl.DragOver
        {
            add
            {
                DragOver += value;
            }
            remove
            {
                DragOver -= value;
            }
        }

        event EventHandler IControl.EnabledChanged
        {
            add
            {
                EnabledChanged += value;
            }
            remove
            {
                EnabledChanged -= value;
            }
        }

        event EventHandler IControl.Enter
        {
            add
            {
                Enter += value;
            }
            remove
            {
                Enter -= value;
            }
        }

        event EventHandler IControl.FontChanged
        {
            add
            {
                FontChanged += value;
            }
            remove
            {
                FontChanged -= value;
            }
        }

        event EventHandler IControl.ForeColorChanged
        {
            add
            {
                ForeColorChanged += value;
            }
            remove
            {
                ForeColorChanged -= value;
            }
        }

        event GiveFeedbackEventHandler IControl.GiveFeedback
        {
            add
            {
                GiveFeedback += value;
            }
            remove
            {
                GiveFeedback -= value;
            }
        }

        event EventHandler IControl.GotFocus
        {
            add
            {
                GotFocus += value;
            }
            remove
            {
                GotFocus -= value;
            }
        }

        event HelpEventHandler IControl.HelpRequested
        {
            add
            {
                HelpRequested += value;
            }
            remove
            {
                HelpRequested -= value;
            }
        }

        event InvalidateEventHandler IControl.Invalidated
        {
            add
            {
                Invalidated += value;
            }
            remove
            {
                Invalidated -= value;
            }
        }

        event KeyEventHandler IControl.KeyDown
        {
            add
            {
                KeyDown += value;
            }
            remove
            {
                KeyDown -= value;
            }
        }

        event KeyEventHandler IControl.KeyUp
        {
            add
            {
                KeyUp += value;
            }
            remove
            {
                KeyUp -= value;
            }
        }

        event KeyPressEventHandler IControl.KeyPress
        {
            add
            {
                KeyPress += value;
            }
            remove
            {
                KeyPress -= value;
            }
        }

        event EventHandler IControl.Leave
        {
            add
            {
                Leave += value;
            }
            remove
            {
                Leave -= value;
            }
        }

        event EventHandler IControl.LostFocus
        {
            add
            {
                LostFocus += value;
            }
            remove
            {
                LostFocus -= value;
            }
        }

        event MouseEventHandler IControl.MouseClick
        {
            add
            {
                MouseClick += value;
            }
            remove
            {
                MouseClick -= value;
            }
        }

        event MouseEventHandler IControl.MouseDoubleClick
        {
            add
            {
                MouseDoubleClick += value;
            }
            remove
            {
                MouseDoubleClick -= value;
            }
        }

        event EventHandler IControl.MouseEnter
        {
            add
            {
                MouseEnter += value;
            }
            remove
            {
                MouseEnter -= value;
            }
        }

        event MouseEventHandler IControl.MouseDown
        {
            add
            {
                MouseDown += value;
            }
            remove
            {
                MouseDown -= value;
            }
        }

        event MouseEventHandler IControl.MouseUp
        {
            add
            {
                MouseUp += value;
            }
            remove
            {
                MouseUp -= value;
            }
        }

        event EventHandler IControl.MouseHover
        {
            add
            {
                MouseHover += value;
            }
            remove
            {
                MouseHover -= value;
            }
        }

        event EventHandler IControl.MouseLeave
        {
            add
            {
                MouseLeave += value;
            }
            remove
            {
                MouseLeave -= value;
            }
        }

        event MouseEventHandler IControl.MouseMove
        {
            add
            {
                MouseMove += value;
            }
            remove
            {
                MouseMove -= value;
            }
        }

        event MouseEventHandler IControl.MouseWheel
        {
            add
            {
                MouseWheel += value;
            }
            remove
            {
                MouseWheel -= value;
            }
        }

        event EventHandler IControl.ParentChanged
        {
            add
            {
                ParentChanged += value;
            }
            remove
            {
                ParentChanged -= value;
            }
        }

        event EventHandler IControl.RegionChanged
        {
            add
            {
                RegionChanged += value;
            }
            remove
            {
                RegionChanged -= value;
            }
        }

        event EventHandler IControl.Resize
        {
            add
            {
                Resize += value;
            }
            remove
            {
                Resize -= value;
            }
        }

        event EventHandler IControl.SizeChanged
        {
            add
            {
                SizeChanged += value;
            }
            remove
            {
                SizeChanged -= value;
            }
        }

        event EventHandler IControl.TabIndexChanged
        {
            add
            {
                TabIndexChanged += value;
            }
            remove
            {
                TabIndexChanged -= value;
            }
        }

        event EventHandler IControl.TabStopChanged
        {
            add
            {
                TabStopChanged += value;
            }
            remove
            {
                TabStopChanged -= value;
            }
        }

        event EventHandler IControl.TextChanged
        {
            add
            {
                TextChanged += value;
            }
            remove
            {
                TextChanged -= value;
            }
        }

        event EventHandler IControl.Validated
        {
            add
            {
                Validated += value;
            }
            remove
            {
                Validated -= value;
            }
        }

        /// <summary>
        /// Handlers can set Cancel on the CancelEventArgs to keep focus on the strip. Validation
        /// runs only when focus moves to a control whose CausesValidation is true.
        /// </summary>
        event CancelEventHandler IControl.Validating
        {
            add
            {
                Validating += value;
            }
            remove
            {
                Validating -= value;
            }
        }

        /// <summary>
        /// Not raised when the Visible setter returns early for an already visible strip, because
        /// base.Visible is not assigned in that case.
        /// </summary>
        event EventHandler IControl.VisibleChanged
        {
            add
            {
                VisibleChanged += value;
            }
            remove
            {
                VisibleChanged -= value;
            }
        }

        #endregion IControl 事件
    }
}
