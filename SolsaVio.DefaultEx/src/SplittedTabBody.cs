/*
 * Keeps an ordered list of pages and shows one page's body at a time inside a user control,
 * tracking the shown position in _currentPageIndex. Add, Remove, SwitchBody and MovePageTo change
 * the list and shift that index so it keeps pointing at the same page. Show swaps the visible body
 * and discards the previous page's block control, and ShowLayoutBody toggles the current page's
 * block control over its body. Each page may carry a block control, docked at the top when added.
 * The rest of the class exposes the control through IControl, forwarding each property, method and
 * event to the inherited WinForms member.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    public partial class SplittedTabBody : UserControl, IControl
    {
        /// <summary>
        /// Pages in position order; every index argument and _currentPageIndex refer to positions
        /// in this list.
        /// </summary>
        private List<IMainTabPage> _controls = new List<IMainTabPage>();
        public SplittedTabBody()
        {
            // Applies the designer settings, including double buffering and the initial 374 by 323
            // size.
            InitializeComponent();
        }

        /// <summary>
        /// Returns the same list object that the methods below edit, so any insertion, removal or
        /// reordering done through it changes the pages without the _currentPageIndex adjustments
        /// those methods make.
        /// </summary>
        internal List<IMainTabPage> SortedControls
        {
            get
            {
                return this._controls;
            }
        }

        /// <summary>
        /// 指定したページを、指定した位置に追加します。
        /// </summary>
        /// <param name="index">追加位置。</param>
        /// <param name="page">追加するページ。</param>
        /// <param name="show">true を指定すると、現在表示中のページをpageに入れ替えて新ページを表示状態にします。</param>
        internal void Add(int index, IMainTabPage page, bool show)
        {
            // The body is handed this control through Attach; this method itself adds only the
            // block control to Controls.
            page.BodyControl.Attach(this);

            // A block control is optional; when present it is docked to the top and added to this
            // control's children right away, even when the page is not being shown.
            if (page.BlockControl != null)
            {
                page.BlockControl.Dock = DockStyle.Top;
                this.Controls.Add(page.BlockControl);
            }

            // An index past the end is clamped so Insert appends instead of throwing; for example
            // index 7 with 3 pages becomes 3.
            if (index > this._controls.Count)
            {
                index = this._controls.Count;
            }

            this._controls.Insert(index, page);
            // Inserting at or before the shown page pushes it one step right, so the index moves
            // with it: with the current page at 2 and an insert at 1, it becomes 3. While nothing
            // is shown the index stays -1, because a non-negative index is never <= -1.
            if (index <= this._currentPageIndex)
            {
                this._currentPageIndex++;
            }

            // The first page added is shown whatever show says, since Count is 1 only when the
            // list was empty before the insert. Show itself returns early when index already
            // equals the current index.
            if (show || this._controls.Count == 1)
            {
                this.Show(index);
            }
        }

        /// <summary>
        /// 指定したページが何番目にあるか
        /// </summary>
        /// <param name="page">ページ</param>
        /// <returns>指定したページが何番目にあるか。</returns>
        internal int GetPageIndex(IMainTabPage page)
        {
            // Compares with object.Equals, so a page type that overrides Equals is matched by that
            // rule, and the first match wins if equal pages appear twice.
            for (int i = 0; i < this._controls.Count; i++)
            {
                if (object.Equals(page, this._controls[i]))
                {
                    return i;
                }
            }

            // -1 means the page is not in the list.
            return -1;
        }

        /// <summary>
        /// 指定した位置にあるページを削除します。
        /// </summary>
        /// <param name="index">削除したいページの位置</param>
        /// <param name="closeBody">削除後、本文部分を破棄するかどうかを設定します。</param>
        internal void Remove(int index, bool closeBody)
        {
            // The page is read before it is removed from the list so its controls can still be
            // reached; an index out of range throws from the list indexer.
            IMainTabPage page = this._controls[index];
            this._controls.RemoveAt(index);
            this.Controls.Remove(page.BodyControl);
            if (page.BlockControl != null)
            {
                this.Controls.Remove(page.BlockControl);
            }

            // With closeBody false the body is only taken out of this control's children and left
            // alive for the caller.
            if (closeBody)
            {
                page.BodyControl.Destroy();
            }

            // Pages after the removed one shift left, so a current index above it drops by one:
            // current 3, remove 1, gives 2. If the shown page itself is removed nothing is shown
            // any more and the index becomes -1; the caller must call Show to display another
            // page.
            if (index < this._currentPageIndex)
            {
                this._currentPageIndex--;
            }
            else if (this._currentPageIndex == index)
            {
                this._currentPageIndex = -1;
            }
            page = null;

            // Forces a full garbage collection on every removal, so each Remove blocks while the
            // collector runs.
            GC.Collect();
        }

        /// <summary>
        /// Position of the shown page, or -1 when none is shown.
        /// </summary>
        internal int CurrentPageIndex
        {
            get
            {
                return this._currentPageIndex;
            }
        }
        /// <summary>
        /// Starts at -1, so the first Show passes its same-index check and skips hiding a previous
        /// page.
        /// </summary>
        private int _currentPageIndex = -1;

        /// <summary>
        /// 指定した位置にあるページを選択します。
        /// </summary>
        /// <param name="index">選択したいページの位置。</param>
        internal void Show(int index)
        {
            // Showing the page that is already shown does nothing, and an index at or past the end
            // is ignored instead of throwing.
            if (index == this._currentPageIndex)
            {
                return;
            }

            if (index >= this._controls.Count)
            {
                return;
            }

            // The new body is shown and raised before the old one is hidden, so one of the two
            // bodies is visible at each step.
            this._controls[index].BodyControl.Show();
            this._controls[index].BodyControl.BringToFront();

            // Skipped when nothing was shown, for example on the first Show or right after the
            // shown page was removed.
            if (this._currentPageIndex >= 0)
            {
                this._controls[this._currentPageIndex].BodyControl.Hide();

                // Leaving a page discards its block control: it is taken out of Controls, hidden,
                // and the page's reference is cleared, so a later ShowLayoutBody(true) on that
                // page finds no block control and shows the body instead. Exceptions here are
                // written to Trace and the switch still completes.
                if (_controls[_currentPageIndex].BlockControl != null)
                {
                    Controls.Remove(_controls[_currentPageIndex].BlockControl);
                    try
                    {
                        _controls[_currentPageIndex].BlockControl.Hide();
                        this._controls[this._currentPageIndex].BlockControl = null;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.ToString());
                    }
                }
            }

            // Updated last, because the lines above still need the old value to find the page
            // being hidden.
            this._currentPageIndex = index;
        }

        /// <summary>
        /// With show false the current page's block control is disposed and cleared, then the body
        /// is shown, raised and focused; with show true the block control is put on top of the
        /// body, or, when the page has none, the body is shown as in the false case.
        /// </summary>
        internal void ShowLayoutBody(bool show)
        {
            // Does nothing while no page is shown.
            if (this._currentPageIndex < 0)
            {
                return;
            }

            IControl control = this._controls[this._currentPageIndex].BlockControl;

            if (!show)
            {
                if (control != null)
                {
                    // Disposing instead of hiding means this page's block control cannot be shown
                    // again; the next ShowLayoutBody(true) takes the null branch below.
                    this._controls[this._currentPageIndex].BlockControl.Dispose();
                    this._controls[this._currentPageIndex].BlockControl = null;
                }
                this._controls[this._currentPageIndex].BodyControl.Show();
                this._controls[this._currentPageIndex].BodyControl.BringToFront();
                this._controls[this._currentPageIndex].BodyControl.Focus();
                // Invalidate marks the control for repaint and Update paints it at once, so the
                // body appears before the method returns.
                Invalidate();
                this.Update();
                return;
            }

            if (control == null)
            {
                this._controls[this._currentPageIndex].BodyControl.Show();
                this._controls[this._currentPageIndex].BodyControl.BringToFront();
                this._controls[this._currentPageIndex].BodyControl.Focus();
                Invalidate();
                this.Update();
                return;
            }

            // The block control is added back only when it is not already one of this control's
            // children.
            if (!this.Controls.Contains(control))
            {
                this.Controls.Add(control);
            }

            // Raising it puts the block control over the body; the body is not hidden here and
            // stays underneath.
            control.Show();
            control.BringToFront();

        }

        /// <summary>
        /// Returns null for no page or an out-of-range index instead of throwing, so callers must
        /// check for null.
        /// </summary>
        internal IMainTabPage GetCurrentControl()
        {
            if (this._currentPageIndex < 0 || this._currentPageIndex >= this._controls.Count)
            {
                return null;
            }

            return this._controls[this._currentPageIndex];
        }

        /// <summary>
        /// 指定した位置にあるページ本文を交換します。
        /// </summary>
        /// <param name="indexSrc">元位置</param>
        /// <param name="indexTarget">指し先位置</param>
        internal void SwitchBody(int indexSrc, int indexTarget)
        {
            // Swaps the two pages in the list; only list order changes, and no control is added,
            // removed, shown or hidden.
            IMainTabPage p = this._controls[indexTarget];
            this._controls[indexTarget] = this._controls[indexSrc];
            this._controls[indexSrc] = p;
            // The current index follows the shown page: with current 1, SwitchBody(1, 3) makes it
            // 3; with current 1, SwitchBody(3, 1) also makes it 3; any other current index is
            // unchanged.
            if (this._currentPageIndex == indexSrc)
            {
                this._currentPageIndex = indexTarget;
            }
            else
            {
                if (this._currentPageIndex == indexTarget)
                {
                    this._currentPageIndex = indexSrc;
                }
            }
        }

        /// <summary>
        /// 指定した位置にあるページを、別の位置に移動させます。
        /// </summary>
        /// <param name="indexSrc">移動させるページの位置</param>
        /// <param name="indexTarget">移動先位置</param>
        internal void MovePageTo(int indexSrc, int indexTarget)
        {
            // Removing first shifts every later page one step left, so when moving forward the
            // target position drops by one and the page lands just before the page that was at
            // indexTarget. For pages A B C D, MovePageTo(0, 3) gives B C A D.
            IMainTabPage p = this._controls[indexSrc];
            this._controls.RemoveAt(indexSrc);

            int realIndex = indexTarget;

            if (indexSrc < indexTarget)
            {
                realIndex--;
            }
            this._controls.Insert(realIndex, p);
            // Pages between the old and new positions shift one step against the move. In the
            // example above with C shown at 2, realIndex is 2 and the current index lies in (0,
            // 2], so it drops to 1, where C now sits. Moving back, MovePageTo(3, 1) on A B C D
            // gives A D B C, and a current 2 in [1, 3) rises to 3.
            if (this._currentPageIndex == indexSrc)
            {
                this._currentPageIndex = realIndex;
            }
            else
            {
                if (this._currentPageIndex >= realIndex && this._currentPageIndex < indexSrc)
                {
                    this._currentPageIndex++;
                }
                else if (this._currentPageIndex > indexSrc && this._currentPageIndex <= realIndex)
                {
                    this._currentPageIndex--;
                }
            }
        }

        /// <summary>
        /// The as casts give null when the stored or assigned menu is not of the other type, so
        /// setting a value that is not a WinForms ContextMenu clears the menu.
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
        /// Same cast rule as ContextMenu, applied to ContextMenuStrip.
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
        /// Returns the inherited child collection typed as non-generic IList; the page methods
        /// above add and remove block and body controls through this property.
        /// </summary>
        public System.Collections.IList Controls
        {
            get
            {
                return base.Controls;
            }
        }

        /// <summary>
        /// Setting a parent that is not a WinForms Control sets base.Parent to null, which detaches
        /// this control; reading gives null when the parent does not implement IControl.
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
        /// Null when the top-level control does not implement IControl.
        /// </summary>
        public IControl TopLevelControl
        {
            get
            {
                return base.TopLevelControl as IControl;
            }
        }

        /// <summary>
        /// Gives the underlying WinForms control object to code that holds only the IControl view.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }

        #region IControl メンバ

        /// <summary>
        /// Each explicit IControl member forwards to the inherited Control member of the same name.
        /// Because explicit implementations are not reachable through this, a call such as
        /// this.BeginInvoke here binds to Control's method and does not recurse.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate method)
        {
            return this.BeginInvoke(method);
        }

        void IControl.BringToFront()
        {
            this.BringToFront();
        }

        void IControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            this.DrawToBitmap(bitmap, targetBounds);
        }

        DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects)
        {
            return this.DoDragDrop(data, allowedEffects);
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

        void IControl.Invalidate(Rectangle rc)
        {
            this.Invalidate(rc);
        }

        void IControl.PerformLayout()
        {
            this.PerformLayout();
        }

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

        /// <summary>
        /// base.Select here and base.Show below reach the same inherited members that this. would;
        /// both forms forward to Control.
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
            base.Show();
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
        /// The geometry properties read and write this control's own bounds, so a setter used
        /// through IControl moves or resizes the control itself.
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
        /// True only while Control's own disposal is in progress, unlike IsDisposed, which stays
        /// true afterwards.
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

        /// <summary>
        /// Setting Visible is the same state change that Show and Hide make, so the forwards above
        /// and this setter all act on one flag.
        /// </summary>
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
        /// Each event accessor adds or removes the handler on the inherited event of the same name,
        /// so handlers attached through IControl are raised by this control with it as sender.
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

        /// <summary>
        /// The drag events are raised only when AllowDrop is set on this control.
        /// </summary>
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

        /// <summary>
        /// GotFocus and LostFocus are the low-level focus events; Enter and Leave are raised when
        /// focus moves into or out of this control or any of its children.
        /// </summary>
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

        /// <summary>
        /// KeyPress is raised after KeyDown, and only for keys that produce a character.
        /// </summary>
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
        /// Validating handlers can set Cancel on the CancelEventArgs to keep focus from leaving,
        /// and Validated follows only when no handler cancels; both depend on CausesValidation
        /// being true.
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
        /// Raised whenever Show, Hide or the Visible setter changes visibility, including the calls
        /// made through the IControl forwards above.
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
