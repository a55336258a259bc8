/*
 * Wraps the WinForms TreeView so the rest of the program can drive it through the ITreeView and
 * IControl interfaces and restyle it through IThemedControl. Nearly every interface member is an
 * explicit implementation that forwards straight to the inherited TreeView or Control member, so
 * the interfaces and the control share one set of state and one set of event handler lists.
 * Theming state lives in a single ThemeAdapter created in the constructor under the "tree-view"
 * key. UpdateTheme hands that adapter a new theme and then reapplies the schema, while
 * UpdateSchema reapplies the current one. A few base members are hidden with new so that they
 * return interface-typed results.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace SolsaVio.DefaultEx
{
    public class ElvavelTreeView : TreeView, ITreeView, IControl, IThemedControl
    {
        /// <summary>
        /// Theme state for this control. It is assigned only in the constructor and then read by
        /// LayoutPath, UpdateTheme, UpdateSchema and OnDrawBorder, so it is never null after
        /// construction.
        /// </summary>
        private ThemeAdapter<ThemeElement> _theme;

        /// <summary>
        /// The given name goes to Control.Name, which is the same value IControl.Name later
        /// returns. The native border is switched off, and tooltips are enabled so that each node's
        /// ToolTipText is shown on hover.
        /// </summary>
        public ElvavelTreeView(string name)
        {
            Name = name;
            _theme = new ThemeAdapter<ThemeElement>("tree-view");
            BorderStyle = BorderStyle.None;
            ShowNodeToolTips = true;
        }

        /// <summary>
        /// These hide the base members, so the typed result is seen only through a ElvavelTreeView
        /// reference. Through a TreeView or Control reference the base members apply. The getter
        /// returns null when the attached menu does not implement IContextMenu.
        /// </summary>
        public new IContextMenu ContextMenu
        {
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as ContextMenu; }
        }

        /// <summary>
        /// The getter yields null when the strip does not implement IContextMenuStrip. The setter
        /// assigns null, which clears the strip, when the value is not a ContextMenuStrip.
        /// </summary>
        public new IContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as ContextMenuStrip; }
        }

        /// <summary>
        /// Setting a value that is not a Control assigns null to the base Parent, which removes
        /// this control from its current parent. The getter returns null when there is no parent or
        /// the parent does not implement IControl.
        /// </summary>
        public new IControl Parent
        {
            get { return base.Parent as IControl; }
            set { base.Parent = value as Control; }
        }

        /// <summary>
        /// This is null when there is no top-level control or it does not implement IControl.
        /// </summary>
        public new IControl TopLevelControl => base.TopLevelControl as IControl;
        /// <summary>
        /// Returns the base control collection as a non-generic IList. Items added through this
        /// list must be Control instances.
        /// </summary>
        public new IList Controls => base.Controls;

        /// <summary>
        /// Gives callers that hold only an interface reference the underlying WinForms control
        /// object, for example to place it in a container's control collection.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }

        /// <summary>
        /// Read straight from the theme adapter; this control stores no layout path of its own.
        /// </summary>
        public string LayoutPath { get { return _theme.LayoutPath; } }

        /// <summary>
        /// The adapter gets the new theme first, and the schema is reapplied afterwards, so that
        /// the schema update sees the theme just set.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            _theme.SetTheme(theme, parent, this);
            UpdateSchema();
        }

        /// <summary>
        /// Can be called on its own to reapply the current theme's schema without replacing the
        /// theme.
        /// </summary>
        public void UpdateSchema()
        {
            _theme.UpdateSchema(this);
        }

        /// <summary>
        /// Returns at once when no Graphics object is supplied.
        /// </summary>
        protected virtual void OnDrawBorder(Graphics g)
        {
            if (g == null)
            {
                return;
            }

            // A BorderColor of 0 skips the border entirely, leaving the control borderless because
            // the constructor set BorderStyle to None.
            if (_theme.AvailableElement.BorderColor != 0)
            {
                using (Pen p = new Pen(_theme.GetColor(_theme.AvailableElement.BorderColor)))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    // DrawRectangle with a one-pixel pen draws its right and bottom edges at x +
                    // width and y + height. The size is reduced by one so those edges stay inside
                    // the control; for a Width of 200 the right edge lands on x = 199, the last
                    // visible column.
                    g.DrawRectangle(p, new Rectangle(0, 0, Width - 1, Height - 1));
                }
            }

            g.Dispose();
        }

        /// <summary>
        /// Painting is left entirely to the base TreeView.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Every message is passed to the base TreeView unchanged, so the control keeps all native
        /// behaviour.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        #region ITreeView Members

        /// <summary>
        /// The members in this region are explicit implementations, reachable only through an
        /// ITreeView reference. Each calls the inherited TreeView member of the same name and adds
        /// no behaviour of its own.
        /// </summary>
        void ITreeView.BeginUpdate()
        {
            BeginUpdate();
        }

        void ITreeView.CollapseAll()
        {
            CollapseAll();
        }

        void ITreeView.EndUpdate()
        {
            EndUpdate();
        }

        void ITreeView.ExpandAll()
        {
            ExpandAll();
        }

        /// <summary>
        /// The point is in this control's client coordinates, and the result is null when no node
        /// lies under it.
        /// </summary>
        TreeNode ITreeView.GetNodeAt(Point pt)
        {
            return GetNodeAt(pt);
        }

        TreeNode ITreeView.GetNodeAt(int x, int y)
        {
            return GetNodeAt(x, y);
        }

        /// <summary>
        /// With includeSubTrees false, only root nodes are counted; with true, every descendant is
        /// counted too. For example, three roots with two children each give 3 and 9 respectively.
        /// </summary>
        int ITreeView.GetNodeCount(bool includeSubTrees)
        {
            return GetNodeCount(includeSubTrees);
        }

        /// <summary>
        /// Uses client coordinates. The Node in the returned info is null when the point is not
        /// over a node.
        /// </summary>
        TreeViewHitTestInfo ITreeView.HitTest(Point pt)
        {
            return HitTest(pt);
        }

        /// <summary>
        /// Re-sorts the whole tree using the TreeViewNodeSorter when one is set, and otherwise by
        /// node text.
        /// </summary>
        void ITreeView.Sort()
        {
            Sort();
        }

        bool ITreeView.CheckBoxes { get { return CheckBoxes; } set { CheckBoxes = value; } }
        bool ITreeView.FullRowSelect { get { return FullRowSelect; } set { FullRowSelect = value; } }
        bool ITreeView.HideSelection { get { return HideSelection; } set { HideSelection = value; } }
        bool ITreeView.HotTracking { get { return HotTracking; } set { HotTracking = value; } }
        int ITreeView.ImageIndex { get { return ImageIndex; } set { ImageIndex = value; } }
        ImageList ITreeView.ImageList { get { return ImageList; } set { ImageList = value; } }
        int ITreeView.Indent { get { return Indent; } set { Indent = value; } }
        int ITreeView.ItemHeight { get { return ItemHeight; } set { ItemHeight = value; } }
        bool ITreeView.LabelEdit { get { return LabelEdit; } set { LabelEdit = value; } }
        /// <summary>
        /// Only a getter is offered, because the node collection belongs to the control and is
        /// edited in place.
        /// </summary>
        TreeNodeCollection ITreeView.Nodes { get { return Nodes; } }
        string ITreeView.PathSeparator { get { return PathSeparator; } set { PathSeparator = value; } }
        bool ITreeView.Scrollable { get { return Scrollable; } set { Scrollable = value; } }
        int ITreeView.SelectedImageIndex { get { return SelectedImageIndex; } set { SelectedImageIndex = value; } }
        /// <summary>
        /// Setting this raises BeforeSelect and AfterSelect just as a user selection does. Setting
        /// null clears the selection.
        /// </summary>
        TreeNode ITreeView.SelectedNode { get { return SelectedNode; } set { SelectedNode = value; } }
        bool ITreeView.ShowLines { get { return ShowLines; } set { ShowLines = value; } }
        bool ITreeView.ShowNodeToolTips { get { return ShowNodeToolTips; } set { ShowNodeToolTips = value; } }
        bool ITreeView.ShowPlusMinus { get { return ShowPlusMinus; } set { ShowPlusMinus = value; } }
        bool ITreeView.ShowRootLines { get { return ShowRootLines; } set { ShowRootLines = value; } }
        bool ITreeView.Sorted { get { return Sorted; } set { Sorted = value; } }
        ImageList ITreeView.StateImageList { get { return StateImageList; } set { StateImageList = value; } }
        TreeNode ITreeView.TopNode { get { return TopNode; } set { TopNode = value; } }
        /// <summary>
        /// Read-only, because the TreeView derives it from the client height and ItemHeight.
        /// </summary>
        int ITreeView.VisibleCount { get { return VisibleCount; } }

        /// <summary>
        /// Each event accessor adds or removes the handler on the base TreeView event. A handler
        /// attached through ITreeView can therefore be removed through the control, or the other
        /// way round.
        /// </summary>
        event TreeViewEventHandler ITreeView.AfterCheck { add { AfterCheck += value; } remove { AfterCheck -= value; } }
        event TreeViewEventHandler ITreeView.AfterCollapse { add { AfterCollapse += value; } remove { AfterCollapse -= value; } }
        event TreeViewEventHandler ITreeView.AfterExpand { add { AfterExpand += value; } remove { AfterExpand -= value; } }
        event NodeLabelEditEventHandler ITreeView.AfterLabelEdit { add { AfterLabelEdit += value; } remove { AfterLabelEdit -= value; } }
        event TreeViewEventHandler ITreeView.AfterSelect { add { AfterSelect += value; } remove { AfterSelect -= value; } }
        /// <summary>
        /// For the Before* events, setting Cancel to true in a handler stops the check, collapse,
        /// expand, label edit or selection from happening.
        /// </summary>
        event TreeViewCancelEventHandler ITreeView.BeforeCheck { add { BeforeCheck += value; } remove { BeforeCheck -= value; } }
        event TreeViewCancelEventHandler ITreeView.BeforeCollapse { add { BeforeCollapse += value; } remove { BeforeCollapse -= value; } }
        event TreeViewCancelEventHandler ITreeView.BeforeExpand { add { BeforeExpand += value; } remove { BeforeExpand -= value; } }
        event NodeLabelEditEventHandler ITreeView.BeforeLabelEdit { add { BeforeLabelEdit += value; } remove { BeforeLabelEdit -= value; } }
        event TreeViewCancelEventHandler ITreeView.BeforeSelect { add { BeforeSelect += value; } remove { BeforeSelect -= value; } }
        /// <summary>
        /// This is raised only when DrawMode is not Normal; with the default drawing mode, handlers
        /// never run.
        /// </summary>
        event DrawTreeNodeEventHandler ITreeView.DrawNode { add { DrawNode += value; } remove { DrawNode -= value; } }
        event ItemDragEventHandler ITreeView.ItemDrag { add { ItemDrag += value; } remove { ItemDrag -= value; } }
        event TreeNodeMouseClickEventHandler ITreeView.NodeMouseClick { add { NodeMouseClick += value; } remove { NodeMouseClick -= value; } }
        event TreeNodeMouseClickEventHandler ITreeView.NodeMouseDoubleClick { add { NodeMouseDoubleClick += value; } remove { NodeMouseDoubleClick -= value; } }
        event TreeNodeMouseHoverEventHandler ITreeView.NodeMouseHover { add { NodeMouseHover += value; } remove { NodeMouseHover -= value; } }
        event EventHandler ITreeView.PaddingChanged { add { PaddingChanged += value; } remove { PaddingChanged -= value; } }
        event PaintEventHandler ITreeView.Paint { add { Paint += value; } remove { Paint -= value; } }
        event EventHandler ITreeView.RightToLeftLayoutChanged { add { RightToLeftLayoutChanged += value; } remove { RightToLeftLayoutChanged -= value; } }

        #endregion

        #region IControl Members

        /// <summary>
        /// Queues the delegate to run on the thread that owns this control's window handle. This
        /// throws if the handle has not been created yet.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate method) { return BeginInvoke(method); }
        void IControl.BringToFront() { BringToFront(); }
        void IControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds) { DrawToBitmap(bitmap, targetBounds); }
        DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects) { return DoDragDrop(data, allowedEffects); }
        bool IControl.Focus() { return Focus(); }
        void IControl.Hide() { Hide(); }
        void IControl.Invalidate() { Invalidate(); }
        void IControl.Invalidate(Rectangle rc) { Invalidate(rc); }
        void IControl.PerformLayout() { PerformLayout(); }
        Point IControl.PointToClient(Point p) { return PointToClient(p); }
        Point IControl.PointToScreen(Point p) { return PointToScreen(p); }
        Rectangle IControl.RectangleToClient(Rectangle r) { return RectangleToClient(r); }
        Rectangle IControl.RectangleToScreen(Rectangle r) { return RectangleToScreen(r); }
        void IControl.Select() { Select(); }
        void IControl.SendToBack() { SendToBack(); }
        void IControl.Show() { Show(); }
        void IControl.SuspendLayout() { SuspendLayout(); }
        void IControl.Update() { Update(); }
        /// <summary>
        /// Bottom and Right are read-only because they are derived values: Top 10 with Height 100
        /// gives Bottom 110, and Left 5 with Width 50 gives Right 55.
        /// </summary>
        int IControl.Bottom => Bottom;
        bool IControl.CanFocus => CanFocus;
        bool IControl.CausesValidation { get { return CausesValidation; } set { CausesValidation = value; } }
        Rectangle IControl.ClientRectangle => ClientRectangle;
        Size IControl.ClientSize { get { return ClientSize; } set { ClientSize = value; } }
        bool IControl.ContainsFocus => ContainsFocus;
        bool IControl.Created => Created;
        /// <summary>
        /// Disposing and IsDisposed report the control's lifetime state; after disposal, most other
        /// members here can no longer be used.
        /// </summary>
        bool IControl.Disposing => Disposing;
        bool IControl.Enabled { get { return Enabled; } set { Enabled = value; } }
        bool IControl.HasChildren => HasChildren;
        int IControl.Height { get { return Height; } set { Height = value; } }
        ImeMode IControl.ImeMode { get { return ImeMode; } set { ImeMode = value; } }
        bool IControl.IsDisposed => IsDisposed;
        int IControl.Left { get { return Left; } set { Left = value; } }
        Point IControl.Location { get { return Location; } set { Location = value; } }
        /// <summary>
        /// This is the same property the constructor sets, so it starts as the name passed in.
        /// </summary>
        string IControl.Name { get { return Name; } set { Name = value; } }
        int IControl.Right => Right;
        Size IControl.Size { get { return Size; } set { Size = value; } }
        int IControl.TabIndex { get { return TabIndex; } set { TabIndex = value; } }
        bool IControl.TabStop { get { return TabStop; } set { TabStop = value; } }
        object IControl.Tag { get { return Tag; } set { Tag = value; } }
        int IControl.Top { get { return Top; } set { Top = value; } }
        bool IControl.UseWaitCursor { get { return UseWaitCursor; } set { UseWaitCursor = value; } }
        bool IControl.Visible { get { return Visible; } set { Visible = value; } }
        int IControl.Width { get { return Width; } set { Width = value; } }

        /// <summary>
        /// As in the ITreeView region, each accessor forwards to the inherited Control event, so
        /// both interfaces and direct subscribers share one handler list.
        /// </summary>
        event EventHandler IControl.BackColorChanged { add { BackColorChanged += value; } remove { BackColorChanged -= value; } }
        event EventHandler IControl.BackgroundImageChanged { add { BackgroundImageChanged += value; } remove { BackgroundImageChanged -= value; } }
        event EventHandler IControl.BackgroundImageLayoutChanged { add { BackgroundImageLayoutChanged += value; } remove { BackgroundImageLayoutChanged -= value; } }
        event EventHandler IControl.Click { add { Click += value; } remove { Click -= value; } }
        event EventHandler IControl.ClientSizeChanged { add { ClientSizeChanged += value; } remove { ClientSizeChanged -= value; } }
        event EventHandler IControl.ContextMenuChanged { add { ContextMenuChanged += value; } remove { ContextMenuChanged -= value; } }
        event EventHandler IControl.CursorChanged { add { CursorChanged += value; } remove { CursorChanged -= value; } }
        event EventHandler IControl.DockChanged { add { DockChanged += value; } remove { DockChanged -= value; } }
        event EventHandler IControl.DoubleClick { add { DoubleClick += value; } remove { DoubleClick -= value; } }
        event DragEventHandler IControl.DragDrop { add { DragDrop += value; } remove { DragDrop -= value; } }
        event DragEventHandler IControl.DragEnter { add { DragEnter += value; } remove { DragEnter -= value; } }
        event EventHandler IControl.DragLeave { add { DragLeave += value; } remove { DragLeave -= value; } }
        event DragEventHandler IControl.DragOver { add { DragOver += value; } remove { DragOver -= value; } }
        event EventHandler IControl.EnabledChanged { add { EnabledChanged += value; } remove { EnabledChanged -= value; } }
        event EventHandler IControl.Enter { add { Enter += value; } remove { Enter -= value; } }
        event EventHandler IControl.FontChanged { add { FontChanged += value; } remove { FontChanged -= value; } }
        event EventHandler IControl.ForeColorChanged { add { ForeColorChanged += value; } remove { ForeColorChanged -= value; } }
        event GiveFeedbackEventHandler IControl.GiveFeedback { add { GiveFeedback += value; } remove { GiveFeedback -= value; } }
        event EventHandler IControl.GotFocus { add { GotFocus += value; } remove { GotFocus -= value; } }
        event HelpEventHandler IControl.HelpRequested { add { HelpRequested += value; } remove { HelpRequested -= value; } }
        event InvalidateEventHandler IControl.Invalidated { add { Invalidated += value; } remove { Invalidated -= value; } }
        event KeyEventHandler IControl.KeyDown { add { KeyDown += value; } remove { KeyDown -= value; } }
        event KeyEventHandler IControl.KeyUp { add { KeyUp += value; } remove { KeyUp -= value; } }
        event KeyPressEventHandler IControl.KeyPress { add { KeyPress += value; } remove { KeyPress -= value; } }
        event EventHandler IControl.Leave { add { Leave += value; } remove { Leave -= value; } }
        event EventHandler IControl.LostFocus { add { LostFocus += value; } remove { LostFocus -= value; } }
        event MouseEventHandler IControl.MouseClick { add { MouseClick += value; } remove { MouseClick -= value; } }
        event MouseEventHandler IControl.MouseDoubleClick { add { MouseDoubleClick += value; } remove { MouseDoubleClick -= value; } }
        event EventHandler IControl.MouseEnter { add { MouseEnter += value; } remove { MouseEnter -= value; } }
        event MouseEventHandler IControl.MouseDown { add { MouseDown += value; } remove { MouseDown -= value; } }
        event MouseEventHandler IControl.MouseUp { add { MouseUp += value; } remove { MouseUp -= value; } }
        event EventHandler IControl.MouseHover { add { MouseHover += value; } remove { MouseHover -= value; } }
        event EventHandler IControl.MouseLeave { add { MouseLeave += value; } remove { MouseLeave -= value; } }
        event MouseEventHandler IControl.MouseMove { add { MouseMove += value; } remove { MouseMove -= value; } }
        event MouseEventHandler IControl.MouseWheel { add { MouseWheel += value; } remove { MouseWheel -= value; } }
        event EventHandler IControl.ParentChanged { add { ParentChanged += value; } remove { ParentChanged -= value; } }
        event EventHandler IControl.RegionChanged { add { RegionChanged += value; } remove { RegionChanged -= value; } }
        event EventHandler IControl.Resize { add { Resize += value; } remove { Resize -= value; } }
        event EventHandler IControl.SizeChanged { add { SizeChanged += value; } remove { SizeChanged -= value; } }
        event EventHandler IControl.TabIndexChanged { add { TabIndexChanged += value; } remove { TabIndexChanged -= value; } }
        event EventHandler IControl.TabStopChanged { add { TabStopChanged += value; } remove { TabStopChanged -= value; } }
        event EventHandler IControl.TextChanged { add { TextChanged += value; } remove { TextChanged -= value; } }
        event EventHandler IControl.Validated { add { Validated += value; } remove { Validated -= value; } }
        /// <summary>
        /// A handler that sets Cancel to true keeps focus on this control, and Validated is then
        /// not raised.
        /// </summary>
        event CancelEventHandler IControl.Validating { add { Validating += value; } remove { Validating -= value; } }
        event EventHandler IControl.VisibleChanged { add { VisibleChanged += value; } remove { VisibleChanged -= value; } }

        #endregion
    }
}
