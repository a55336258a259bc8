/*
 * A WinForms ListView that draws a themed one-pixel border over its own painting, and that can
 * also be handled through the IListView, IControl and IThemedControl interfaces. All theme state
 * lives in one adapter created in the constructor. UpdateTheme gives that adapter a theme and a
 * parent and then reapplies the schema to this control, and OnDrawBorder reads the border color
 * from the adapter's current element. After the base control handles a paint or edit-color
 * message, WndProc opens a Graphics on the window and hands it to OnDrawBorder, which draws on it
 * and disposes it, but only while BorderStyle is None. Every explicit interface member forwards
 * straight to the inherited ListView or Control member, so code that holds only an interface sees
 * the same state and the same event lists as code that holds the control.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace SolsaVio.DefaultEx {
public class ElvavelListView : ListView, IListView, IControl, IThemedControl
{
    /// <summary>
    /// Win32 paint message id. The native list paints over the whole client area, edges included,
    /// so the border has to be laid down again after each of these.
    /// </summary>
    private const int WM_PAINT = 0x000F;

    /// <summary>
    /// Win32 message a parent receives before a child edit control is drawn. It is handled exactly
    /// like WM_PAINT, so the border is also redrawn at that moment.
    /// </summary>
    private const int WM_CTLCOLOREDIT = 0x0133;

    /// <summary>
    /// The only theme adapter this control ever has: it is assigned once in the constructor and
    /// never replaced, so OnDrawBorder and LayoutPath can use it without a null check. UpdateTheme
    /// and UpdateSchema change what it holds, not which adapter it is.
    /// </summary>
    private ThemeAdapter<ThemeElement> _theme;

    public ElvavelListView(string name)
    {
        Name = name;
        // Built before any theme arrives. The first paint can run before UpdateTheme, and
        // OnDrawBorder then reads whatever element the adapter holds at that point.
        _theme = new ThemeAdapter<ThemeElement>("list-view");
        // Turns off the native border. This is also the condition WndProc checks before drawing
        // the custom border, so setting any other BorderStyle later brings back the native border
        // and stops the themed one.
        BorderStyle = BorderStyle.None;
        // Makes every resize invalidate the whole control, so the border is repainted at the new
        // edges. Without this, growing the control could leave the old edge line inside the list
        // and the new edge bare.
        ResizeRedraw = true;
    }

    /// <summary>
    /// Hides the base member and converts types with "as". The getter returns null when the
    /// attached menu does not implement IContextMenu. The setter stores null, which removes the
    /// menu, when the value is an IContextMenu that is not a ContextMenu.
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
    /// Uses the same "as" conversions as ContextMenu: a value that is not a real ContextMenuStrip
    /// clears the strip, and a strip that is not an IContextMenuStrip reads back as null.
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
    /// The getter returns null when the parent is not an IControl, even though the control is still
    /// attached. Setting an IControl that is not a Control sets base.Parent to null, which detaches
    /// this list from its container.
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
    /// Reads back null whenever the top-level control does not implement IControl, in the same way
    /// as Parent.
    /// </summary>
    public new IControl TopLevelControl
    {
        get
        {
            return base.TopLevelControl as IControl;
        }
    }

    /// <summary>
    /// Returns the live ControlCollection typed as IList, so adding or removing items through it
    /// adds or removes real child controls.
    /// </summary>
    public new IList Controls
    {
        get
        {
            return base.Controls;
        }
    }

    /// <summary>
    /// Gives callers that hold only an interface the concrete control, for example so they can put
    /// it into a form's Controls collection.
    /// </summary>
    public object GetControlObj()
    {
        return this;
    }

    /// <summary>
    /// Read-only, and taken from the adapter each time, so it reflects the most recent SetTheme.
    /// </summary>
    public string LayoutPath
    {
        get
        {
            return _theme.LayoutPath;
        }
    }

    /// <summary>
    /// Changes the theme in two steps whose order matters: first the adapter takes the new theme
    /// and parent, then the schema is applied to this control.
    /// </summary>
    public void UpdateTheme(Theme theme, ThemeObject parent)
    {
        _theme.SetTheme(theme, parent, this);
        // Runs after SetTheme so the schema is built from the new theme. If the two calls were
        // swapped, the control would be styled from the previous theme.
        UpdateSchema();
    }

    /// <summary>
    /// Public so the current theme can be applied again without a new theme object, for example
    /// after the control has been changed.
    /// </summary>
    public void UpdateSchema()
    {
        _theme.UpdateSchema(this);
    }

    protected override void WndProc(ref Message m)
    {
        // The base handles the message first, so the native list has finished painting before the
        // border goes on top. If the order were reversed, the list's own painting would cover the
        // border.
        base.WndProc(ref m);
        // Any other message ends here after normal base handling, with no extra drawing.
        if (WM_PAINT != m.Msg && WM_CTLCOLOREDIT != m.Msg)
        {
            return;
        }
        // Only the borderless style gets the overlay. With any other BorderStyle the native border
        // is left as it is.
        if (BorderStyle == BorderStyle.None)
        {
            // A new Graphics is created for every handled message. Ownership passes to
            // OnDrawBorder, which disposes it.
            var g = Graphics.FromHwnd(Handle);
            OnDrawBorder(g);
        }
    }

    /// <summary>
    /// Virtual hook that takes ownership of the Graphics it is given and must dispose it. An
    /// override that does not call this base version has to dispose g itself, or each paint message
    /// leaves an undisposed Graphics behind.
    /// </summary>
    protected virtual void OnDrawBorder(Graphics g)
    {
        // Nothing was created, so there is nothing to draw on or dispose.
        if (g == null)
        {
            return;
        }
        // A BorderColor of zero means no border is drawn. The Graphics is still disposed further
        // down.
        if (_theme.AvailableElement.BorderColor != 0)
        {
            // A new one-pixel pen is created on every draw and released by the using block on the
            // same call.
            using (var pen = new Pen(_theme.GetColor(_theme.AvailableElement.BorderColor)))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Width - 1 and Height - 1 keep all four lines on the outermost visible pixels.
                // For example, at Width 200 and Height 100 the rectangle spans x 0..199 and y
                // 0..99. Using Width and Height would put the right and bottom lines at 200 and
                // 100, outside the control.
                g.DrawRectangle(pen, new Rectangle(0, 0, Width - 1, Height - 1));
            }
        }
        // Runs whether or not a border was drawn, releasing the window Graphics created in
        // WndProc.
        g.Dispose();
    }

    /// <summary>
    /// Explicit implementations like this one can only be reached through an IListView reference.
    /// Each passes its arguments through unchanged, so bounds checks, exceptions and defaults are
    /// all the base ListView's.
    /// </summary>
    void IListView.ArrangeIcons()
    {
        ArrangeIcons();
    }

    void IListView.ArrangeIcons(ListViewAlignment alignment)
    {
        ArrangeIcons(alignment);
    }

    /// <summary>
    /// Both BeginUpdate and EndUpdate reach the same base methods whether they are called through
    /// the interface or on the control, so each BeginUpdate needs a matching EndUpdate by either
    /// route before the list redraws normally.
    /// </summary>
    void IListView.BeginUpdate()
    {
        BeginUpdate();
    }

    /// <summary>
    /// The base ListView.Clear removes every item and every column.
    /// </summary>
    void IListView.Clear()
    {
        Clear();
    }

    void IListView.EndUpdate()
    {
        EndUpdate();
    }

    /// <summary>
    /// The index goes to the base as given; this method adds no range handling of its own.
    /// </summary>
    void IListView.EnsureVisible(int index)
    {
        EnsureVisible(index);
    }

    /// <summary>
    /// The three FindItemWithText overloads each call the base overload with the same parameters.
    /// None of them adds defaults or changes startIndex.
    /// </summary>
    ListViewItem IListView.FindItemWithText(string text)
    {
        return FindItemWithText(text);
    }

    ListViewItem IListView.FindItemWithText(string text, bool includeSubItemsInSearch, int startIndex)
    {
        return FindItemWithText(text, includeSubItemsInSearch, startIndex);
    }

    ListViewItem IListView.FindItemWithText(string text, bool includeSubItemsInSearch, int startIndex,
        bool isPrefixSearch)
    {
        return FindItemWithText(text, includeSubItemsInSearch, startIndex, isPrefixSearch);
    }

    /// <summary>
    /// Two ways of giving the same search origin: a Point, or separate x and y values in client
    /// coordinates.
    /// </summary>
    ListViewItem IListView.FindNearestItem(SearchDirectionHint dir, Point point)
    {
        return FindNearestItem(dir, point);
    }

    ListViewItem IListView.FindNearestItem(SearchDirectionHint dir, int x, int y)
    {
        return FindNearestItem(dir, x, y);
    }

    ListViewItem IListView.GetItemAt(int x, int y)
    {
        return GetItemAt(x, y);
    }

    Rectangle IListView.GetItemRect(int index)
    {
        return GetItemRect(index);
    }

    ListViewHitTestInfo IListView.HitTest(Point point)
    {
        return HitTest(point);
    }

    /// <summary>
    /// The range is passed on exactly as received, with no reordering or clamping. invalidateOnly
    /// chooses between only marking the items dirty and redrawing them at once, as the base
    /// defines.
    /// </summary>
    void IListView.RedrawItems(int startIndex, int endIndex, bool invalidateOnly)
    {
        RedrawItems(startIndex, endIndex, invalidateOnly);
    }

    void IListView.Sort()
    {
        Sort();
    }

    /// <summary>
    /// Each interface property from here on reads or writes the inherited property directly, with
    /// no copy kept here. A value set on the control itself is therefore visible through the
    /// interface at once, and the other way round.
    /// </summary>
    ItemActivation IListView.Activation
    {
        get
        {
            return Activation;
        }
        set
        {
            Activation = value;
        }
    }

    ListViewAlignment IListView.Alignment
    {
        get
        {
            return Alignment;
        }
        set
        {
            Alignment = value;
        }
    }

    bool IListView.AllowColumnReorder
    {
        get
        {
            return AllowColumnReorder;
        }
        set
        {
            AllowColumnReorder = value;
        }
    }

    bool IListView.AutoArrange
    {
        get
        {
            return AutoArrange;
        }
        set
        {
            AutoArrange = value;
        }
    }

    bool IListView.CheckBoxes
    {
        get
        {
            return CheckBoxes;
        }
        set
        {
            CheckBoxes = value;
        }
    }

    /// <summary>
    /// CheckedIndices, SelectedItems, Columns, Items and SelectedIndices return the base's live
    /// collections, not snapshots, so they change along with the list.
    /// </summary>
    CheckedIndexCollection IListView.CheckedIndices
    {
        get
        {
            return CheckedIndices;
        }
    }

    SelectedListViewItemCollection IListView.SelectedItems
    {
        get
        {
            return SelectedItems;
        }
    }

    ColumnHeaderCollection IListView.Columns
    {
        get
        {
            return Columns;
        }
    }

    ListViewItem IListView.FocusedItem
    {
        get
        {
            return FocusedItem;
        }
        set
        {
            FocusedItem = value;
        }
    }

    bool IListView.FullRowSelect
    {
        get
        {
            return FullRowSelect;
        }
        set
        {
            FullRowSelect = value;
        }
    }

    bool IListView.GridLines
    {
        get
        {
            return GridLines;
        }
        set
        {
            GridLines = value;
        }
    }

    ColumnHeaderStyle IListView.HeaderStyle
    {
        get
        {
            return HeaderStyle;
        }
        set
        {
            HeaderStyle = value;
        }
    }

    bool IListView.HideSelection
    {
        get
        {
            return HideSelection;
        }
        set
        {
            HideSelection = value;
        }
    }

    bool IListView.HotTracking
    {
        get
        {
            return HotTracking;
        }
        set
        {
            HotTracking = value;
        }
    }

    bool IListView.HoverSelection
    {
        get
        {
            return HoverSelection;
        }
        set
        {
            HoverSelection = value;
        }
    }

    ListViewItemCollection IListView.Items
    {
        get
        {
            return Items;
        }
    }

    bool IListView.LabelEdit
    {
        get
        {
            return LabelEdit;
        }
        set
        {
            LabelEdit = value;
        }
    }

    bool IListView.LabelWrap
    {
        get
        {
            return LabelWrap;
        }
        set
        {
            LabelWrap = value;
        }
    }

    ImageList IListView.LargeImageList
    {
        get
        {
            return LargeImageList;
        }
        set
        {
            LargeImageList = value;
        }
    }

    /// <summary>
    /// The comparer is stored in the base exactly as given. Sort, reached through IListView.Sort,
    /// then orders the items with it.
    /// </summary>
    IComparer IListView.ListViewItemSorter
    {
        get
        {
            return ListViewItemSorter;
        }
        set
        { 
            ListViewItemSorter = value;
        }
    }

    bool IListView.MultiSelect
    {
        get
        {
            return MultiSelect;
        }
        set
        {
            MultiSelect = value;
        }
    }

    bool IListView.Scrollable
    {
        get
        {
            return Scrollable;
        }
        set
        {
            Scrollable = value;
        }
    }

    SelectedIndexCollection IListView.SelectedIndices
    {
        get
        {
            return SelectedIndices;
        }
    }

    bool IListView.ShowItemToolTips
    {
        get
        {
            return ShowItemToolTips;
        }
        set
        {
            ShowItemToolTips = value;
        }
    }

    ImageList IListView.SmallImageList
    {
        get
        {
            return SmallImageList;
        }
        set
        {
            SmallImageList = value;
        }
    }

    ImageList IListView.StateImageList
    {
        get
        {
            return StateImageList;
        }
        set
        {
            StateImageList = value;
        }
    }

    Size IListView.TileSize
    {
        get
        {
            return TileSize;
        }
        set
        {
            TileSize = value;
        }
    }

    ListViewItem IListView.TopItem
    {
        get
        {
            return TopItem;
        }
        set
        {
            TopItem = value;
        }
    }

    View IListView.View
    {
        get
        {
            return View;
        }
        set
        {
            View = value;
        }
    }

    /// <summary>
    /// VirtualListSize and VirtualMode are forwarded without any ordering logic. Whatever the base
    /// ListView requires between them and a RetrieveVirtualItem handler still applies when they are
    /// used through the interface.
    /// </summary>
    int IListView.VirtualListSize
    {
        get
        {
            return VirtualListSize;
        }
        set
        {
            VirtualListSize = value;
        }
    }

    bool IListView.VirtualMode
    {
        get
        {
            return VirtualMode;
        }
        set
        {
            VirtualMode = value;
        }
    }

    /// <summary>
    /// Every interface event adds to or removes from the inherited event, so there is only one
    /// invocation list. A handler added through IListView can be removed through the control, and a
    /// handler added twice by either route is called twice.
    /// </summary>
    event LabelEditEventHandler IListView.AfterLabelEdit
    {
        add
        {
            AfterLabelEdit += value;
        }
        remove
        {
            AfterLabelEdit -= value;
        }
    }

    event LabelEditEventHandler IListView.BeforeLabelEdit
    {
        add
        {
            BeforeLabelEdit += value;
        }
        remove
        {
            BeforeLabelEdit -= value;
        }
    }

    event CacheVirtualItemsEventHandler IListView.CacheVirtualItems
    {
        add
        {
            CacheVirtualItems += value;
        }
        remove
        {
            CacheVirtualItems -= value;
        }
    }

    event ColumnClickEventHandler IListView.ColumnClick
    {
        add
        {
            ColumnClick += value;
        }
        remove
        {
            ColumnClick -= value;
        }
    }

    event ColumnReorderedEventHandler IListView.ColumnReordered
    {
        add
        {
            ColumnReordered += value;
        }
        remove
        {
            ColumnReordered -= value;
        }
    }

    event ColumnWidthChangedEventHandler IListView.ColumnWidthChanged
    {
        add
        {
            ColumnWidthChanged += value;
        }
        remove
        {
            ColumnWidthChanged -= value;
        }
    }

    event ColumnWidthChangingEventHandler IListView.ColumnWidthChanging
    {
        add
        {
            ColumnWidthChanging += value;
        }
        remove
        {
            ColumnWidthChanging -= value;
        }
    }

    /// <summary>
    /// DrawColumnHeader, DrawItem and DrawSubItem are raised by the base only when its OwnerDraw
    /// property is true. Subscribing through the interface does not change that.
    /// </summary>
    event DrawListViewColumnHeaderEventHandler IListView.DrawColumnHeader
    {
        add
        {
            DrawColumnHeader += value;
        }
        remove
        {
            DrawColumnHeader -= value;
        }
    }

    event DrawListViewItemEventHandler IListView.DrawItem
    {
        add
        {
            DrawItem += value;
        }
        remove
        {
            DrawItem -= value;
        }
    }

    event DrawListViewSubItemEventHandler IListView.DrawSubItem
    {
        add
        {
            DrawSubItem += value;
        }
        remove
        {
            DrawSubItem -= value;
        }
    }

    event EventHandler IListView.ItemActivate
    {
        add
        {
            ItemActivate += value;
        }
        remove
        {
            ItemActivate -= value;
        }
    }

    event ItemCheckEventHandler IListView.ItemCheck
    {
        add
        {
            ItemCheck += value;
        }
        remove
        {
            ItemCheck -= value;
        }
    }

    event ItemCheckedEventHandler IListView.ItemChecked
    {
        add
        {
            ItemChecked += value;
        }
        remove
        {
            ItemChecked -= value;
        }
    }

    event ItemDragEventHandler IListView.ItemDrag
    {
        add
        {
            ItemDrag += value;
        }
        remove
        {
            ItemDrag -= value;
        }
    }

    event ListViewItemMouseHoverEventHandler IListView.ItemMouseHover
    {
        add
        {
            ItemMouseHover += value;
        }
        remove
        {
            ItemMouseHover -= value;
        }
    }

    event ListViewItemSelectionChangedEventHandler IListView.ItemSelectionChanged
    {
        add
        {
            ItemSelectionChanged += value;
        }
        remove
        {
            ItemSelectionChanged -= value;
        }
    }

    event EventHandler IListView.PaddingChanged
    {
        add
        {
            PaddingChanged += value;
        }
        remove
        {
            PaddingChanged -= value;
        }
    }

    event PaintEventHandler IListView.Paint
    {
        add
        {
            Paint += value;
        }
        remove
        {
            Paint -= value;
        }
    }

    event RetrieveVirtualItemEventHandler IListView.RetrieveVirtualItem
    {
        add
        {
            RetrieveVirtualItem += value;
        }
        remove
        {
            RetrieveVirtualItem -= value;
        }
    }

    event EventHandler IListView.RightToLeftLayoutChanged
    {
        add
        {
            RightToLeftLayoutChanged += value;
        }
        remove
        {
            RightToLeftLayoutChanged -= value;
        }
    }

    event SearchForVirtualItemEventHandler IListView.SearchForVirtualItem
    {
        add
        {
            SearchForVirtualItem += value;
        }
        remove
        {
            SearchForVirtualItem -= value;
        }
    }

    /// <summary>
    /// This fires for the same base selection changes as ItemSelectionChanged, but without per-item
    /// arguments.
    /// </summary>
    event EventHandler IListView.SelectedIndexChanged
    {
        add
        {
            SelectedIndexChanged += value;
        }
        remove
        {
            SelectedIndexChanged -= value;
        }
    }

    event ListViewVirtualItemsSelectionRangeChangedEventHandler IListView.VirtualItemsSelectionRangeChanged
    {
        add
        {
            VirtualItemsSelectionRangeChanged += value;
        }
        remove
        {
            VirtualItemsSelectionRangeChanged -= value;
        }
    }

    /// <summary>
    /// Each IControl member from here on forwards to the inherited Control member. BeginInvoke
    /// queues the delegate to run on the thread that owns the window handle and returns without
    /// waiting for it.
    /// </summary>
    IAsyncResult IControl.BeginInvoke(Delegate method)
    {
        return BeginInvoke(method);
    }

    void IControl.BringToFront()
    {
        BringToFront();
    }

    void IControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
    {
        DrawToBitmap(bitmap, targetBounds);
    }

    DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects)
    {
        return DoDragDrop(data, allowedEffects);
    }

    /// <summary>
    /// Returns the base result, which is false when the control cannot take focus, for example
    /// while hidden or disabled.
    /// </summary>
    bool IControl.Focus()
    {
        return Focus();
    }

    void IControl.Hide()
    {
        Hide();
    }

    /// <summary>
    /// Both Invalidate overloads only queue a repaint. The WM_PAINT that follows goes through
    /// WndProc, so the border is drawn again.
    /// </summary>
    void IControl.Invalidate()
    {
        Invalidate();
    }

    void IControl.Invalidate(Rectangle rect)
    {
        Invalidate(rect);
    }

    void IControl.PerformLayout()
    {
        PerformLayout();
    }

    Point IControl.PointToClient(Point p)
    {
        return PointToClient(p);
    }

    Point IControl.PointToScreen(Point p)
    {
        return PointToScreen(p);
    }

    Rectangle IControl.RectangleToClient(Rectangle r)
    {
        return RectangleToClient(r);
    }

    Rectangle IControl.RectangleToScreen(Rectangle r)
    {
        return RectangleToScreen(r);
    }

    void IControl.Select()
    {
        Select();
    }

    void IControl.SendToBack()
    {
        SendToBack();
    }

    void IControl.Show()
    {
        Show();
    }

    /// <summary>
    /// Only suspends layout. The matching resume has to be called on the control itself for pending
    /// layout to run.
    /// </summary>
    void IControl.SuspendLayout()
    {
        SuspendLayout();
    }

    /// <summary>
    /// Processes any pending paint right away, so a border triggered by that WM_PAINT is on screen
    /// before this call returns.
    /// </summary>
    void IControl.Update()
    {
        Update();
    }

    /// <summary>
    /// Bottom and Right are read-only values the base computes from position and size. For example,
    /// Top 10 with Height 100 gives Bottom 110.
    /// </summary>
    int IControl.Bottom
    {
        get
        {
            return Bottom;
        }
    }

    bool IControl.CanFocus
    {
        get
        {
            return CanFocus;
        }
    }

    bool IControl.CausesValidation
    {
        get
        {
            return CausesValidation;
        }
        set
        {
            CausesValidation = value;
        }
    }

    Rectangle IControl.ClientRectangle
    {
        get
        {
            return ClientRectangle;
        }
    }

    Size IControl.ClientSize
    {
        get
        {
            return ClientSize;
        }
        set
        {
            ClientSize = value;
        }
    }

    bool IControl.ContainsFocus
    {
        get
        {
            return ContainsFocus;
        }
    }

    /// <summary>
    /// Created and IsDisposed are false and true respectively when the control has no usable
    /// window, and a caller can check them before making calls such as BeginInvoke that need the
    /// handle.
    /// </summary>
    bool IControl.Created
    {
        get
        {
            return Created;
        }
    }

    bool IControl.Disposing
    {
        get
        {
            return Disposing;
        }
    }

    bool IControl.Enabled
    {
        get
        {
            return Enabled;
        }
        set
        {
            Enabled = value;
        }
    }

    bool IControl.HasChildren
    {
        get
        {
            return HasChildren;
        }
    }

    /// <summary>
    /// Setting Height, Width or Size resizes the control. Because ResizeRedraw is on, the whole
    /// control is invalidated, and the next paint draws the border at the new size.
    /// </summary>
    int IControl.Height
    {
        get
        {
            return Height;
        }
        set
        {
            Height = value;
        }
    }

    ImeMode IControl.ImeMode
    {
        get
        {
            return ImeMode;
        }
        set
        {
            ImeMode = value;
        }
    }

    bool IControl.IsDisposed
    {
        get
        {
            return IsDisposed;
        }
    }

    int IControl.Left
    {
        get
        {
            return Left;
        }
        set
        {
            Left = value;
        }
    }

    Point IControl.Location
    {
        get
        {
            return Location;
        }
        set
        {
            Location = value;
        }
    }

    /// <summary>
    /// The same Name the constructor assigned, so renaming through the interface replaces the
    /// constructor's value.
    /// </summary>
    string IControl.Name
    {
        get
        {
            return Name;
        }
        set
        {
            Name = value;
        }
    }

    int IControl.Right
    {
        get
        {
            return Right;
        }
    }

    Size IControl.Size
    {
        get
        {
            return Size;
        }
        set
        {
            Size = value;
        }
    }

    int IControl.TabIndex
    {
        get
        {
            return TabIndex;
        }
        set
        {
            TabIndex = value;
        }
    }

    bool IControl.TabStop
    {
        get
        {
            return TabStop;
        }
        set
        {
            TabStop = value;
        }
    }

    /// <summary>
    /// The object is stored exactly as given and returned by the same reference.
    /// </summary>
    object IControl.Tag
    {
        get
        {
            return Tag;
        }
        set
        {
            Tag = value;
        }
    }

    int IControl.Top
    {
        get
        {
            return Top;
        }
        set
        {
            Top = value;
        }
    }

    bool IControl.UseWaitCursor
    {
        get
        {
            return UseWaitCursor;
        }
        set
        {
            UseWaitCursor = value;
        }
    }

    bool IControl.Visible
    {
        get
        {
            return Visible;
        }
        set
        {
            Visible = value;
        }
    }

    int IControl.Width
    {
        get
        {
            return Width;
        }
        set
        {
            Width = value;
        }
    }

    /// <summary>
    /// The IControl events follow the same rule as the IListView events: each one adds to or
    /// removes from the inherited event, so every route shares a single list of handlers.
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

    /// <summary>
    /// The base raises the drag-target events only when its AllowDrop property is true.
    /// </summary>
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

    /// <summary>
    /// GotFocus and LostFocus forward to the inherited low-level focus events, which are distinct
    /// from Enter and Leave.
    /// </summary>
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
    /// Handlers receive CancelEventArgs. Setting Cancel to true during validation keeps focus on
    /// this control, as the base defines.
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
    /// The last of the forwarded events. It is raised by the base when Visible changes, whether the
    /// change came through the interface, the control, or Show and Hide.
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
}
}
