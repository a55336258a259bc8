/*
 * Wraps a WinForms ContextMenuStrip so other code can open, theme and query a popup menu through
 * the program's own interfaces instead of the framework type. One FcuiContextMenuRenderer is
 * created in the constructor and installed as the strip's Renderer. LayoutPath, UpdateTheme,
 * UpdateSchema, SetTheme and RefreshItemsTheme all act on that same instance. Interface-typed
 * properties convert with the as operator, so a value of the wrong type becomes null instead of
 * throwing. Most other members are explicit interface implementations that forward to the
 * inherited member of the same name, so both views share one state and one handler list per event.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// 弹出菜单
    /// </summary>
    public class FcuiContextMenuStripp : ContextMenuStrip, IThemedControl, IContextMenuStrip, IToolStripDropDownMenu, IToolStripDropDown, IToolStrip, IControl
    {
        /// <summary>
        /// Assigned only in the constructor. It is both the strip's painting Renderer and the
        /// target of every theme and layout member in this class. If Renderer is replaced
        /// elsewhere, the theme methods would keep updating a renderer that no longer paints the
        /// strip.
        /// </summary>
        private FcuiContextMenuRenderer _renderer;

        /// <param name="name">名称</param>
        public FcuiContextMenuStripp(string name)
        {
            // Built before anything else because the next statement and all theme members depend
            // on it. It receives this strip as its constructor argument.
            _renderer = new FcuiContextMenuRenderer(this);

            // The name is taken as given; no uniqueness or null check is made here.
            this.Name = name;
            this.Renderer = _renderer;
        }

        /// <summary>
        /// 当前的布局文件的路径
        /// </summary>
        public string LayoutPath
        {
            get
            {
                // Read through to the renderer on every access. Nothing is cached on the strip, so
                // the value follows whatever the renderer currently holds.
                return _renderer.LayoutPath;
            }
        }

        /// <summary>
        /// 更新主题（由主题来进行UI无缝刷新）
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            // The parent is passed through unchanged. SetTheme calls this same renderer method,
            // but with a null parent.
            _renderer.UpdateTheme(theme, parent);
        }

        /// <summary>
        /// 更新内部存储的布局信息
        /// </summary>
        public void UpdateSchema()
        {
            _renderer.UpdateSchema();
        }

        /// <summary>
        /// 设置当前
        /// </summary>
        public void SetTheme(Theme theme)
        {
            // Binds the theme to the renderer together with this strip first, then applies it with
            // no parent object. This reuses the renderer call that UpdateTheme makes with a
            // caller-supplied parent.
            _renderer.SetTheme(theme, this);
            _renderer.UpdateTheme(theme, null);
        }

        /// <summary>
        /// 刷新子项主题
        /// </summary>
        public void RefreshItemsTheme()
        {
            // Delegates entirely to the renderer; this method itself neither enumerates nor
            // invalidates any items.
            _renderer.RefreshResource();
        }

        /// <summary>
        /// 主菜单
        /// </summary>
        public IContextMenu ContextMenu
        {
            get
            {
                // The cast to Control reaches the inherited ContextMenu rather than this
                // interface-typed property of the same name. The result is null when no menu is
                // set, or when the set menu does not implement IContextMenu.
                return ((Control)this).ContextMenu as IContextMenu;
            }
            // A value that is not a framework ContextMenu (including null) converts to null, so
            // the assignment clears the menu instead of throwing.
            set
            {
                ((Control)this).ContextMenu = value as ContextMenu;
            }
        }

        /// <summary>
        /// 右键菜单
        /// </summary>
        public IContextMenuStrip ContextMenuStrip
        {
            get
            {
                // Same pattern as ContextMenu: the cast selects the inherited property. The result
                // is null when the attached strip does not implement IContextMenuStrip.
                return ((Control)this).ContextMenuStrip as IContextMenuStrip;
            }
            // A value that is not a framework ContextMenuStrip becomes null and clears the
            // attachment.
            set
            {
                ((Control)this).ContextMenuStrip = value as ContextMenuStrip;
            }
        }

        /// <summary>
        /// 父节点
        /// </summary>
        public  IControl Parent
        {
            get
            {
                // Null both when there is no parent and when the parent control does not implement
                // IControl.
                return base.Parent as IControl;
            }
            set
            {
                // A value that is not a Control becomes null, which detaches the strip from any
                // parent rather than raising an error.
                base.Parent = value as Control;
            }
        }

        /// <summary>
        /// 当前闭合容器
        /// </summary>
        public  IControl TopLevelControl
        {
            get
            {
                // Null when the inherited top-level control is missing or does not implement
                // IControl.
                return base.TopLevelControl as IControl;
            }
        }

        /// <summary>
        /// 子节点
        /// </summary>
        public  IList Controls
        {
            get
            {
                // Returns the strip's live ControlCollection typed as IList, not a copy, so
                // changes made through it change the strip's child controls.
                return ((Control)this).Controls;
            }
        }

        /// <summary>
        /// 获得原始的控件对象
        /// </summary>
        public object GetControlObj()
        {
            // The Show overloads below cast the GetControlObj result of the control passed to them
            // back to Control. Implementers must return a Control from this method for those casts
            // to succeed.
            return this;
        }

        /// <summary>
        /// 显示
        /// </summary>
        void IToolStripDropDown.Show(IControl control, Point position)
        {
            // control must be non-null and its GetControlObj must return a Control; otherwise the
            // cast throws before anything is shown. position is interpreted relative to that
            // control, as in the inherited Show.
            base.Show((Control)control.GetControlObj(), position);
        }

        /// <summary>
        /// 显示
        /// </summary>
        void IToolStripDropDown.Show(IControl control, Point position, ToolStripDropDownDirection direction)
        {

            // Same conversion as the two-argument overload; direction is passed through unchanged
            // to pick which way the menu opens.
            base.Show((Control)control.GetControlObj(), position, direction);
        }

        /// <summary>
        /// 显示
        /// </summary>
        void IToolStripDropDown.Show(IControl control, int x, int y)
        {
            // Same conversion again, with the point given as separate x and y values.
            base.Show((Control)control.GetControlObj(), x, y);
        }

        /// <summary>
        /// 显示
        /// </summary>
        public void Show(Control control, int x, int y, int dummy)
        {
            // dummy is never read. The extra int gives this public method a signature distinct
            // from the inherited Show(Control, int, int). The call behaves exactly like that
            // inherited overload.
            base.Show(control, x, y);
        }

        /// <summary>
        /// Read-only: it exposes the control on which the context menu was opened, as tracked by
        /// the inherited ContextMenuStrip.
        /// </summary>
        Control IContextMenuStrip.SourceControl
        {
            get
            {
                return base.SourceControl;
            }
        }

        /// <summary>
        /// Forwarded both ways to the inherited flag that reserves a left margin for check marks.
        /// </summary>
        bool IToolStripDropDownMenu.ShowCheckMargin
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
        /// Forwarded both ways to the inherited flag that reserves a margin for item images.
        /// </summary>
        bool IToolStripDropDownMenu.ShowImageMargin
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
        /// Explicit interface members cannot be reached by simple name. So this.Close() binds to
        /// the inherited public Close, not back to this method.
        /// </summary>
        void IToolStripDropDown.Close()
        {
            this.Close();
        }

        /// <summary>
        /// The reason is passed through, so Closing and Closed handlers see it as the close reason.
        /// </summary>
        void IToolStripDropDown.Close(ToolStripDropDownCloseReason c)
        {
            this.Close(c);
        }

        /// <summary>
        /// This and the next two overloads take screen coordinates, because no control is supplied
        /// to be relative to.
        /// </summary>
        void IToolStripDropDown.Show(Point c)
        {
            base.Show(c);
        }

        void IToolStripDropDown.Show(int c, int e)
        {
            base.Show(c, e);
        }

        void IToolStripDropDown.Show(Point c, ToolStripDropDownDirection e)
        {
            base.Show(c, e);
        }

        /// <summary>
        /// Forwarded both ways to the inherited drop-down opacity.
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

        /// <summary>
        /// Handlers attached through the interface go onto the inherited Closed event. Removing a
        /// handler through either the interface or the class therefore removes the same delegate.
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
        /// Forwarded to the inherited event, whose handlers can set Cancel on the event arguments
        /// to keep the menu open.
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
        /// Raised by the inherited drop-down after it has become visible.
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
        /// Forwarded to the inherited event; a handler that sets Cancel stops the menu from
        /// opening.
        /// </summary>
        event CancelEventHandler IToolStripDropDown.Opening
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
        /// Client coordinates are expected. The inherited lookup returns null when no item lies
        /// under the point.
        /// </summary>
        ToolStripItem IToolStrip.GetItemAt(Point test)
        {
            return base.GetItemAt(test);
        }

        ToolStripItem IToolStrip.GetItemAt(int x, int y)
        {
            return base.GetItemAt(x, y);
        }

        /// <summary>
        /// Forwarded both ways to the inherited merge flag.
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
        /// Read-only here; the orientation comes from the inherited layout.
        /// </summary>
        Orientation IToolStrip.Orientation
        {
            get
            {
                return base.Orientation;
            }
        }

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
        /// Read-only access to the inherited overflow button.
        /// </summary>
        ToolStripOverflowButton IToolStrip.OverflowButton
        {
            get
            {
                return base.OverflowButton;
            }
        }

        /// <summary>
        /// This and each following IToolStrip event forward add and remove to the inherited event
        /// of the same name, adding no logic of their own.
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
        /// Raised by the inherited strip when one of its items is clicked; the clicked item travels
        /// in the event arguments.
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
        /// Forwarded like the other events; the handler receives the inherited grip paint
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

        /// <summary>
        /// Raised when the inherited Renderer changes. Assigning a new Renderer bypasses the
        /// renderer held in the private field.
        /// </summary>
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
        /// Queues the delegate on the thread that owns the window handle and returns at once. The
        /// inherited call throws if no handle has been created yet.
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
        /// Renders the strip into the caller's bitmap within targetBounds; the bitmap remains owned
        /// by the caller.
        /// </summary>
        void IControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            base.DrawToBitmap(bitmap, targetBounds);
        }

        /// <summary>
        /// cud is the set of allowed effects. The return value is the effect the drop target
        /// actually performed.
        /// </summary>
        DragDropEffects IControl.DoDragDrop(object value, DragDropEffects cud)
        {
            return base.DoDragDrop(value, cud);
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
        /// Marks the whole strip for repaint; the overload below limits this to one rectangle.
        /// </summary>
        void IControl.Invalidate()
        {
            base.Invalidate();
        }

        void IControl.Invalidate(Rectangle r)
        {
            base.Invalidate(r);
        }

        void IControl.PerformLayout()
        {
            base.PerformLayout();
        }

        /// <summary>
        /// This and the next three members convert between screen and client coordinates of this
        /// strip.
        /// </summary>
        Point IControl.PointToClient(Point p)
        {
            return base.PointToClient(p);
        }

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

        /// <summary>
        /// As with Close, this.Select() binds to the inherited public Select rather than recursing
        /// into this explicit member.
        /// </summary>
        void IControl.Select()
        {
            this.Select();
        }

        void IControl.SendToBack()
        {
            base.SendToBack();
        }

        /// <summary>
        /// Binds to the inherited public parameterless Show of the drop-down, not back to this
        /// interface member.
        /// </summary>
        void IControl.Show()
        {
            this.Show();
        }

        /// <summary>
        /// Layout stays suspended until the inherited ResumeLayout is called. Suspensions nest, so
        /// each call needs a matching resume.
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
        /// This and the following IControl properties forward reads, and writes where a setter
        /// exists, to the inherited members. Values set through the interface and through the class
        /// are therefore the same state.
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
        /// True only while the inherited dispose process is running, unlike IsDisposed, which stays
        /// true once it has finished.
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

        /// <summary>
        /// The same value the constructor assigned from its name argument.
        /// </summary>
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

        /// <summary>
        /// Forwarded to the inherited drop-down; setting true has the same effect as assigning the
        /// inherited Visible directly.
        /// </summary>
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

        /// <summary>
        /// This and the following IControl events forward add and remove to the inherited events of
        /// the same name, so one handler list serves both views.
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
        /// Click here is the control-level click of the strip, separate from the item clicks that
        /// ItemClicked reports.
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

        /// <summary>
        /// Forwarded focus events are those of the strip itself, not of its items.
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
        /// Mouse events are reported in the strip's client coordinates by the inherited control.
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
        /// Forwarded wheel events carry the inherited delta value unchanged.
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
        /// Handlers may set Cancel to reject validation, exactly as on the inherited event.
        /// </summary>
        event CancelEventHandler IControl.Validating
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
        /// The final forwarded event; like the others, it adds no logic beyond adding and removing
        /// handlers on the inherited event.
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
