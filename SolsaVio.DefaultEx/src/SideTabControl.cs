/*
 * Draws a themed side bar: a column of tab items, a title strip showing the selected tab's text,
 * close, pin and scroll buttons, and an optional ad control. Every tab's page control is stacked
 * in one shared page area, and the selected one is brought to the front. LayoutCalc (_calc) holds
 * the geometry. Changes to the tab list, the scroll start, the size or the selection are pushed
 * into it, then Calculate or CalcTabs is run before painting or placing buttons. Switching tabs
 * runs the SideTabPage deselect and select hooks, and some of these can cancel the switch.
 * UpdateSchema loads the images, colors and areas that OnPaint draws with.
 */
namespace SolsaVio.DefaultEx {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Text;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    
    /// <summary>
    /// The child controls fall into two groups. The title buttons are created once, in the
    /// constructor. A page control is added with each tab. All of them are positioned from areas
    /// computed by _calc.
    /// </summary>
    public class SideTabControl : UserControl, ISideTabControl, IControl, IThemedControl {

        #region IControl_

        /// <summary>
        /// These IControl members convert through `as`. A value of another type becomes null on
        /// set, and a Forms parent or menu that does not implement the interface reads back as
        /// null.
        /// </summary>
        public IContextMenu ContextMenu
        {
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as ContextMenu; }
        }

        public IContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as ContextMenuStrip; }
        }

        public IControl Parent
        {
            get { return base.Parent as IControl; }
            set { base.Parent = value as Control; }
        }

        public IControl TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }

        /// <summary>
        /// Returns the live Forms ControlCollection. Adding to it through this IList adds a real
        /// child control.
        /// </summary>
        public IList Controls
        {
            get { return base.Controls; }
        }

        /// <summary>
        /// Hands back the Forms object behind the interface, for callers that need the concrete
        /// control.
        /// </summary>
        public object GetControlObj() {
            return this;
        }
        #endregion

        #region private
        /// <summary>
        /// Created in the constructor with the key "side-tab". UpdateTheme binds it to a theme, and
        /// UpdateSchema reads images, colors and areas through it.
        /// </summary>
        private ThemeAdapter<SideTabTheme> _theme;
        /// <summary>
        /// -1 means no tab is selected. CurrentIndex treats a request for -1 as a no-op, and
        /// DrawCurrentTabText draws nothing while it is negative.
        /// </summary>
        private int _selectedIndex = -1;
        /// <summary>
        /// AddPage sets this to the first page while _selectedIndex stays -1, so it can be non-null
        /// with no selected index. ResizePageControls and CurrentName read it.
        /// </summary>
        private ISideTabPage _selectedTab;
        private bool _showToolTips = true;
        /// <summary>
        /// Owns all geometry: title, tabs, page, ad, pin and scroll areas, the rectangles of the
        /// visible tab items, and the last visible index.
        /// </summary>
        private LayoutCalc _calc;
        private ElvavelHoverableLabel _closeBox;
        private ToolTip _closeBoxToolTip;
        private List<ISideTabPage> _tabPages = new List<ISideTabPage>();
        /// <summary>
        /// Index in _tabPages of the tab under the mouse, or -1. OnPaint uses it to pick the hover
        /// image.
        /// </summary>
        private int _tabHoverIndex = -1;
        /// <summary>
        /// Index in _tabPages of the first tab item drawn. It is copied into _calc.TabStartIndex
        /// wherever it changes, and the scroll buttons move it by one.
        /// </summary>
        private int _tabStartIndex;
        private IControl _adControl;
        /// <summary>
        /// Remembered even with no ad control, so the AdControl setter can apply it later.
        /// </summary>
        private bool _showAd = true;
        /// <summary>
        /// The separator image, drawn in column 1 of each visible tab row.
        /// </summary>
        private Image _imgSep;
        private Image _titleBgImgL;
        private Image _titleBgImgM;
        private Image _titleBgImgR;
        private Image _tabsBgImg;
        /// <summary>
        /// Fills the part of the control to the right of the tab background image.
        /// </summary>
        private Color _tabsBgColor = Color.Empty;
        /// <summary>
        /// Default tab icon, used when a page has no ImageNormal of its own. The H and P fields
        /// below are the hover and pressed backgrounds.
        /// </summary>
        private Image _tabpage_img;
        private Image _tabpage_imgH;
        private Image _tabpage_imgP;
        /// <summary>
        /// The pen color for the line OnPaint draws from SpliteTop to SpliteBottom.
        /// </summary>
        private Color _splitColor = Color.Empty;
        private Image _bgImgT;
        private ElvavelHoverableLabel _scrollBtnUp;
        private ElvavelHoverableLabel _scrollBtnDown;
        private ElvavelHoverableLabel _pinOpen;
        private ElvavelHoverableLabel _pinClose;
        private ToolTip _pinOpenToolTip;
        private ToolTip _pinCloseToolTip;
        /// <summary>
        /// Starts true, but the constructor calls SetActiveToHide(false), so a new control starts
        /// pinned (false).
        /// </summary>
        private bool _activeToHide = true;
        /// <summary>
        /// Its Tag holds the index of the tab whose tooltip is showing, as a boxed int, or -1 for
        /// none.
        /// </summary>
        private ToolTip _tabToolTip;
        /// <summary>
        /// Makes the first ActiveToHide set after construction silent, even one to the current
        /// value. The constructor calls SetActiveToHide directly and does not clear this flag.
        /// </summary>
        private bool _bFirstInit = true;

        /// <summary>
        /// TileFlipX mirrors each repeat horizontally. It is used when stretching the tab
        /// background, the title background and the middle title slice.
        /// </summary>
        private ImageAttributes _iaX = new ImageAttributes();
        private ImageAttributes _iaXY = new ImageAttributes();
        /// <summary>
        /// Used for the title text.
        /// </summary>
        private StringFormat _format1 = new StringFormat(StringFormatFlags.NoClip);

        #endregion 

        #region constructor
        /// <summary>
        /// The order of the steps matters. _calc must exist before the Width assignment, because
        /// that raises OnSizeChanged, which uses _calc and the buttons. CreateDefaultCtrol must run
        /// before SetActiveToHide, which shows or hides the pin buttons it creates.
        /// </summary>
        public SideTabControl(String name) {
            this.Name = name;
            // The calculator gets this control, so it can read the current size.
            _calc = new LayoutCalc(this);
            _theme = new ThemeAdapter<SideTabTheme>("side-tab");

            //初始化
            _iaX.SetWrapMode(WrapMode.TileFlipX);
            // Only _iaX is passed to DrawImage in this class.
            _iaXY.SetWrapMode(WrapMode.TileFlipXY);

            _format1.Alignment = StringAlignment.Near;
            _format1.LineAlignment = StringAlignment.Center;
            // Assigning FormatFlags replaces the NoClip flag given to the constructor, so only
            // NoWrap remains. With near and center alignment, a long title is cut at the right,
            // not wrapped.
            _format1.FormatFlags = StringFormatFlags.NoWrap;

            //设置显示属性            
            DoubleBuffered = true;
            // With double buffering, the whole control is repainted without flicker on every
            // resize. OnPaint depends on this, because its backgrounds span the full client size.
            ResizeRedraw = true;

            // Creates the close, pin and scroll buttons and the tab tooltip before any theme is
            // loaded. They have no images or bounds until UpdateSchema.
            CreateDefaultCtrol();
            //设置为可以隐藏
            this.Width = 100;
            // Calls the helper directly, not the property, so no event is raised and _bFirstInit
            // stays true.
            SetActiveToHide(false);
        }
        #endregion

        #region (event)

        #region public event
        /// <summary>
        /// Each event is stored in a private field, and the public events below forward add and
        /// remove to it. FireColsingEvent raises Closing and Closed, the setter raises
        /// ActiveToHideChanged, and OnMouseDown raises TabItemReselected.
        /// </summary>
        private event EventHandler<CancelEventArgs> _closing;
        private event EventHandler<EventArgs> _closed;
        private event EventHandler<EventArgs> _tabItemReselected;
        private event EventHandler<ActiveToHideEventArgs> _activeToHideChanged;
        public event EventHandler<CancelEventArgs> Closing {
            add { _closing += value; }
            remove { _closing -= value; }
        }
        public event EventHandler<EventArgs> Closed {
            add { _closed += value; }
            remove { _closed -= value; }
        }
        /// <summary>
        /// Raised when the user clicks the tab that is already selected. No selection hooks run in
        /// that case.
        /// </summary>
        public event EventHandler<EventArgs> TabItemReselected {
            add { _tabItemReselected += value; }
            remove { _tabItemReselected -= value; }
        }
        /// <summary>
        /// Carries the new ActiveToHide value. It is raised only by the property setter, after the
        /// first assignment following construction.
        /// </summary>
        public event EventHandler<ActiveToHideEventArgs> ActiveToHideChanged {
            add { _activeToHideChanged += value; }
            remove { _activeToHideChanged -= value; }
        }
        #endregion
        #endregion

        #region IControl 成员

        /// <summary>
        /// Explicit interface implementation that forwards to Control.Tag.
        /// </summary>
        object IControl.Tag {
            get {
                return this.Tag;
            }
            set {
                this.Tag = value;
            }
        }

        #endregion
        /// <summary>
        /// This is the live list. A page added to it directly is not counted by _calc, not placed
        /// and not added to Controls; the AddPage and CreateAndAddPage methods do that.
        /// </summary>
        public List<ISideTabPage> Pages {
            get { return _tabPages; }
        }

        /// <summary>
        /// The pin buttons set this when clicked: _pinClose sets true and _pinOpen sets false.
        /// </summary>
        public bool ActiveToHide {
            get {
                return _activeToHide;
            }
            set {
                // Setting the same value raises no event; as the first set after construction it
                // still ends the silent start, so the next change is reported.
                if (_activeToHide == value) {
                    _bFirstInit = false;
                    return;
                }
                SetActiveToHide(value);
                // A change that is the first set after construction only clears _bFirstInit. Later
                // changes notify listeners with the new value.
                if (!_bFirstInit && _activeToHideChanged != null) {
                    _activeToHideChanged(this, new ActiveToHideEventArgs(value));
                }
                _bFirstInit = false;
            }
        }

        /// <summary>
        /// Toggles the ad control's visibility at once, if one is set.
        /// </summary>
        public bool ShowAd {
            get {
                return _showAd;
            }
            set {
                _showAd = value;
                if (_adControl != null)
                    _adControl.Visible = value;
            }
        }

        /// <summary>
        /// Null is ignored, so the current ad stays. A non-null value is cast to Control and added
        /// as a child, which throws if the object is not a Forms control. It is placed later, by
        /// OnSizeChanged or UpdateSchema.
        /// </summary>
        public IControl AdControl {
            get { return _adControl; }
            set {
                if (value == null)
                    return;
                _adControl = value;
                this.Controls.Add((Control)_adControl);
                _adControl.Visible = _showAd;
            }
        }

        /// <summary>
        /// Gets or sets the index of the selected tab.
        /// </summary>
        public int CurrentIndex {
            // Selecting through this setter does not give the old tab's OnDeselecting or the new
            // tab's OnSelecting a chance to cancel beforehand. Only FireTabSwitchEventAfter runs,
            // once the switch is already made.
            get {
                return _selectedIndex;
            }
            set {
                // Ignoring -1 lets SelectTabPage(page) pass an IndexOf miss through harmlessly.
                // Any other negative value throws from the list indexer below.
                int newIndex = value;
                //防止锁定
                if (newIndex == -1 || _selectedIndex == newIndex)
                    return;

                //索引检查
                if (_tabPages.Count <= newIndex)
                    throw new Exception("index overflow!");

                // Kept so FireTabSwitchEventAfter can send Deselected to the tab being left.
                int old = _selectedIndex;
                //改变当前激活标签索引
                _selectedIndex = newIndex;
                //改变当前选择标签的引用.
                _selectedTab = _tabPages[newIndex];
                //控件可见
                if (!_selectedTab.PageControl.Visible) {
                    // Every page shares one area. Making the new page visible and bringing it to
                    // the front is what shows it over the others.
                    _selectedTab.PageControl.Visible = true;
                }
                //控件置于顶部
                _selectedTab.PageControl.BringToFront();

                //调整可见范围
                if (_tabStartIndex > _selectedIndex) {
                    // The new tab lies above the visible range, so the range starts at it. For
                    // example, with a start of 3, selecting 1 gives a start of 1.
                    _tabStartIndex = _calc.TabStartIndex = _selectedIndex;
                    _calc.Calculate(_selectedIndex, -1);
                    //刷新滚动按钮状态
                    RefreshScrollButton();
                }
                else if (_calc.TabItemLast < _selectedIndex) {
                    // The new tab lies below the last visible item, so the range shifts down by
                    // the difference. For example, with a start of 3, a last visible index of 6
                    // and a selection of 8, d is 2 and the start becomes 5.
                    int d = _selectedIndex - _calc.TabItemLast;
                    _tabStartIndex = _calc.TabStartIndex = _tabStartIndex + d;
                    _calc.Calculate(_selectedIndex, -1);
                    //刷新滚动按钮状态
                    RefreshScrollButton();
                }
                //重绘
                this.Invalidate();
                // Update forces the invalidated area to paint now, before the tab hooks run.
                this.Update();
                //触发标签激活后事件
                FireTabSwitchEventAfter(newIndex, old);
            }
        }

        /// <summary>
        /// Returns the selected page's Name, or an empty string when no index is selected.
        /// </summary>
        public string CurrentName {
            get {
                if (_selectedIndex != -1) {
                    return _selectedTab.Name;
                }
                return string.Empty;
            }
            set {
                // A null or empty name, or the current tab's name, is a no-op. An unknown name is
                // silently ignored once the loop finds no match.
                string newTabName = value;
                if (string.IsNullOrEmpty(newTabName) || (_selectedTab != null && newTabName.Equals(_selectedTab.Name))) {
                    return;
                }
                //查找标签
                for (int i = 0; i < _tabPages.Count; i++) {
                    // This is a linear search by exact, case-sensitive Name. The first match wins
                    // if two pages share a name.
                    if (_tabPages[i].Name.Equals(newTabName)) {
                        //触发标签激活前事件
                        if (!FireTabSwitchEventBefore(i, _selectedIndex)) {
                            // The old tab's OnDeselecting returned true, so the selection stays as
                            // it was.
                            return;
                        }
                        // From here on the steps match the CurrentIndex setter, with i as the new
                        // index.
                        int old = _selectedIndex;
                        //改变当前激活标签索引
                        _selectedIndex = i;
                        //改变当前选择标签的引用.
                        _selectedTab = _tabPages[i];
                        //控件可见
                        if (!_selectedTab.PageControl.Visible) {
                            _selectedTab.PageControl.Visible = true;
                        }

                        //控件置于顶部
                        _selectedTab.PageControl.BringToFront();
                        //调整可见范围
                        if (_tabStartIndex > _selectedIndex) {
                            // The same scroll adjustment as CurrentIndex: selecting above the
                            // range makes it the first visible item.
                            _tabStartIndex = _calc.TabStartIndex = _selectedIndex;
                            _calc.Calculate(_selectedIndex, -1);
                            //刷新滚动按钮状态
                            RefreshScrollButton();
                        }
                        else if (_calc.TabItemLast < _selectedIndex) {
                            // Selecting below the last visible item shifts the range down by the
                            // gap.
                            int d = _selectedIndex - _calc.TabItemLast;
                            _tabStartIndex = _calc.TabStartIndex = _tabStartIndex + d;
                            _calc.Calculate(_selectedIndex, -1);
                            //刷新滚动按钮状态
                            RefreshScrollButton();
                        }
                        //重绘
                        this.Invalidate();
                        this.Update();
                        //触发标签激活后事件
                        FireTabSwitchEventAfter(i, old);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置当前选择在标签.
        /// </summary>
        public ISideTabPage CurrentTab {
            get {
                return _selectedTab;
            }
            set {
                _selectedTab = value;
            }
        }

        /// <summary>
        /// 获取或设置一个值,该值表示是否显示ToolTip提示.
        /// </summary>
        public bool ShowToolTips {
            get {
                return _showToolTips;
            }
            set {
                _showToolTips = value;
            }
        }

        /// <summary>
        /// Return the count number of TabPages.
        /// </summary>
        public int TabCount {
            get {
                return _tabPages.Count;
            }
        }

        /// <summary>
        /// 在最后位置添加一个标签
        /// </summary>
        /// <param name="page"></param>
        public void AddPage(ISideTabPage page) {

            // The first page becomes _selectedTab, but _selectedIndex stays -1, so no tab is drawn
            // as pressed and no title text is drawn. This overload only updates TabCount. Unlike
            // CreateAndAddPage, it does not grow the item area, apply the theme or refresh the
            // scroll buttons.
            if (_tabPages.Count == 0) {
                _selectedTab = page;
            }

            _tabPages.Add(page);
            _calc.TabCount = _tabPages.Count;

            page.PageControl.Location = _calc.PageArea.Location;
            page.PageControl.Size = _calc.PageArea.Size;

            this.Controls.Add(page.PageControl);
            this.Update();
        }

        /// <summary>
        /// 在指定位置添加一个标签
        /// </summary>
        public void AddPage(ISideTabPage page, int index) {
            // Insert throws ArgumentOutOfRangeException unless 0 <= index <= Count. The remaining
            // steps match the appending overload.
            if (_tabPages.Count == 0) {
                _selectedTab = page;
            }

            _tabPages.Insert(index, page);
            _calc.TabCount = _tabPages.Count;

            page.PageControl.Location = _calc.PageArea.Location;
            page.PageControl.Size = _calc.PageArea.Size;

            this.Controls.Add(page.PageControl);
            this.Update();
        }

        /// <summary>
        /// 创建并添加一个tab page page
        /// </summary>
        /// <param name="pageID"></param>
        /// <param name="toolTipText"></param> 
        /// <param name="tabText"></param>
        /// <returns></returns>
        public ISideTabPage CreateAndAddPage(IControl ctrl, string pageID, string toolTipText, string tabText) {
            // Wraps the given control in a new SideTabPage and appends it without selecting it.
            // The item area is grown, the current theme and tab image are applied, the tabs are
            // recalculated and the scroll buttons refreshed. Only then is the page placed in the
            // page area and added as a child.
            ISideTabPage page = new SideTabPage(pageID);
            page.ToolTipText = toolTipText;
            page.TabText = tabText;
            page.PageControl = ctrl;

            _tabPages.Add(page);

            _calc.TabCount = _tabPages.Count;
            // Makes room in _calc's item rectangles for the new count before CalcTabs fills them.
            _calc.IncrementTabsItemArea(_tabPages.Count);
            UpdatePageTheme((SideTabPage)page);
            // A page with its own tab image keeps it. Others get the image named after the page
            // ID, or none, because the default passed is null.
            if (!page.CustomedTabImage) {
                LoadPageTabSchema(page, null);
            }
            _calc.CalcTabs(_selectedIndex, -1);
            //刷新滚动按钮状态
            RefreshScrollButton();

            page.PageControl.Location = _calc.PageArea.Location;
            page.PageControl.Size = _calc.PageArea.Size;
            // Controls.Add puts the new page behind existing children, so it does not cover the
            // page that is showing.
            this.Controls.Add(page.PageControl);

            this.Invalidate();
            this.Update();
            return page;
        }

        /// <summary>
        /// 创建并添加一个tab page page
        /// </summary>
        /// <param name="pageID"></param>
        /// <param name="toolTipText"></param> 
        /// <param name="tabText"></param>
        /// <returns></returns>
        public ISideTabPage CreateAndAddPage(IControl ctrl, string pageID, string toolTipText, string tabText, int index) {
            // The same as the appending overload, but inserted at index. Here LoadPageTabSchema
            // runs even when CustomedTabImage is set, which replaces the page's ImageNormal
            // whenever a theme is bound.
            ISideTabPage page = new SideTabPage(pageID);
            page.ToolTipText = toolTipText;
            page.TabText = tabText;
            page.PageControl = ctrl;

            _tabPages.Insert(index, page);

            _calc.TabCount = _tabPages.Count;
            _calc.IncrementTabsItemArea(_tabPages.Count);
            UpdatePageTheme((SideTabPage)page);
            LoadPageTabSchema(page, null);
            _calc.CalcTabs(_selectedIndex, -1);
            //刷新滚动按钮状态
            RefreshScrollButton();

            page.PageControl.Location = _calc.PageArea.Location;
            page.PageControl.Size = _calc.PageArea.Size;
            this.Controls.Add(page.PageControl);

            this.Invalidate();
            this.Update();
            return page;
        }

        /// <summary>
        /// 选择一个标签
        /// </summary>
        /// <param name="index"></param>
        public void SelectTabPage(int index) {
            // Goes through CurrentIndex, so its rules apply: -1 and the current index are no-ops,
            // and no hook can cancel the switch beforehand.
            this.CurrentIndex = index;
            this.Invalidate();
        }

        /// <summary>
        /// 选择一个标签
        /// </summary>
        /// <param name="page"></param>
        public void SelectTabPage(ISideTabPage page) {
            // A page not in the list gives -1, which CurrentIndex ignores.
            int index = _tabPages.IndexOf(page);
            SelectTabPage(index);
        }

        /// <summary>
        /// 移失指定索引的标签页.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveTabPage(int index) {

            // The list indexer throws for an index outside 0..Count-1.
            ISideTabPage page = _tabPages[index];

            this.RemoveTabPage(page);
        }

        /// <summary>
        /// 移失指定的标签页.
        /// </summary>
        /// <param name="page"></param>
        public void RemoveTabPage(ISideTabPage page) {
            // The page and its control are removed, and the selected index and scroll start are
            // adjusted to the shorter list.
            int removedIndex = _tabPages.IndexOf(page);
            // A page that is not in the list is ignored.
            if (removedIndex < 0) {
                return;
            }
            _tabPages.Remove(page);
            this.Controls.Remove(page.PageControl);
            // Removing the selected tab leaves nothing selected. No other tab is chosen.
            if (removedIndex == _selectedIndex) {
                _selectedIndex = -1;
                _selectedTab = null;
            }
            else if (removedIndex < _selectedIndex) {
                // A tab removed above the selection shifts it up. For example, with tab 4
                // selected, removing tab 2 makes the selection 3.
                _selectedIndex--;
            }
            _calc.TabCount = _tabPages.Count;
            // The start steps back one in two cases. With a start of 3, removing tab 1 gives 2, so
            // the same items stay on top. With 5 tabs, a start of 4 and tab 4 removed, the start
            // of 4 reaches the new count of 4 and becomes 3.
            if (_tabStartIndex > 0 && (removedIndex < _tabStartIndex || _tabStartIndex >= _tabPages.Count)) {
                _calc.TabStartIndex = --_tabStartIndex;
            }
            _calc.Calculate(_selectedIndex, -1);
            RefreshScrollButton();
            this.Invalidate();
        }

        /// <summary>
        /// 移除全部的标签页.
        /// </summary>
        public void RemoveAllTabPage() {
            // Detaches every page control from Controls first, while the list still holds them.
            for (int i = 0; i < _tabPages.Count; i++) {
                this.Controls.Remove(_tabPages[i].PageControl);
            }
            // IsMatch accepts every page, so this empties the list.
            _tabPages.RemoveAll(new Predicate<ISideTabPage>(IsMatch));
            _selectedIndex = -1;
            _selectedTab = null;
            _calc.TabCount = _tabPages.Count;
            // Resets the scroll start in both places. The geometry is recalculated on the next
            // Calculate call, for example after a resize.
            _calc.TabStartIndex = _tabStartIndex = 0;
            RefreshScrollButton();
        }

        /// <summary>
        /// 刷新全部的标签页.
        /// </summary>
        public void RefreshAllTabPage() {
            // Each page is cast to SideTabPage. A page of another ISideTabPage type throws
            // InvalidCastException.
            for (int i = 0; i < _tabPages.Count; i++) {
                ((SideTabPage)_tabPages[i]).OnRefresh();
            }
        }
        /// <summary>
        /// A predicate that accepts every page, for RemoveAll.
        /// </summary>
        private static bool IsMatch(ISideTabPage stp) {
            return true;
        }


        #region override
        /// <summary>
        /// Once loaded, every page is fitted to the current page area and the selected page is
        /// brought to the front. Exceptions are traced, not rethrown.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            try {
                base.OnLoad(e);
                ResizePageControls();
                if (_selectedIndex > -1) {
                    _tabPages[_selectedIndex].PageControl.BringToFront();
                }

            } catch (Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// 绘制控件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e) {
            // Paints from back to front: the tab column background, the title background, the
            // title slices and text, the visible tab items, then the split line. A failure in any
            // step is traced and ends the paint.
            try {

                Graphics graphics = e.Graphics;

                //TabItems底图
                if (_tabsBgImg != null) {
                    // The tab background is drawn at its own width and stretched to the full
                    // client height, mirrored by _iaX.
                    graphics.DrawImage(_tabsBgImg,
                        new Rectangle(0, 0, _tabsBgImg.Width, this.ClientSize.Height),
                        0, 0, _tabsBgImg.Width, _tabsBgImg.Height, GraphicsUnit.Pixel, _iaX);
                    //补充颜色
                    if (_tabsBgImg.Width < this.ClientSize.Width) {
                        // The fill starts 2 px inside the image so that no gap shows at the seam.
                        // For example, with an image 40 wide and a client 200 wide, it fills from
                        // x=38 with width 162.
                        using (SolidBrush brush = new SolidBrush(_tabsBgColor)) {
                            graphics.FillRectangle(brush,
                                new Rectangle(_tabsBgImg.Width - 2, 0, this.ClientSize.Width - _tabsBgImg.Width + 2, this.ClientSize.Height));
                        }
                    }
                }
                //标题底图
                if (_bgImgT != null) {
                    // The title background spans the full width at its own height. Without one,
                    // only the title area is filled with BackColor.
                    graphics.DrawImage(_bgImgT,
                        new Rectangle(0, 0, this.ClientSize.Width, _bgImgT.Height),
                        0, 0, _bgImgT.Width, _bgImgT.Height, GraphicsUnit.Pixel, _iaX);
                }
                else {
                    using (SolidBrush brush = new SolidBrush(this.BackColor))
                        graphics.FillRectangle(brush, _calc.TitleArea);
                }

                //绘制标题栏
                if (_calc.TitleArea.Width > 20) {

                    // Skipped when the title area is 20 px wide or less, where there is no room
                    // for the slices and text.
                    DrawTitleImage(_calc.TitleArea, e.ClipRectangle, _titleBgImgL, _titleBgImgM, _titleBgImgR, graphics);
                    DrawCurrentTabText(_calc.TitleArea, e.ClipRectangle, graphics);
                }

                // Holds each item's background image, then its icon.
                Image tabitemImg = null;

                //绘制可显示范围内的标签项
                int itemIx = 0;
                // tabIx indexes _tabPages, and itemIx indexes the rows of TabItemsArea, so row =
                // tabIx - _tabStartIndex. Each item has its own try, so one bad item does not stop
                // the rest.
                for (int tabIx = this._tabStartIndex; tabIx <= _calc.TabItemLast; tabIx++) {
                    try {
                        // The pressed image wins over hover for the selected tab. Other tabs get
                        // no background.
                        if (tabIx == _selectedIndex) {
                            tabitemImg = _tabpage_imgP;
                        }
                        else if (tabIx == _tabHoverIndex) {
                            tabitemImg = _tabpage_imgH;
                        }
                        else {
                            tabitemImg = null;
                        }
                        // The state background is drawn first, so the icon drawn next lies on top
                        // of it.
                        DrawTabImage(_calc.TabItemsArea[itemIx, 0], e.ClipRectangle, tabitemImg, graphics);

                        // A page's own ImageNormal, loaded from the theme by page name, takes
                        // priority over the default tab icon.
                        tabitemImg = _tabPages[tabIx].ImageNormal == null ? _tabpage_img : _tabPages[tabIx].ImageNormal;
                        DrawTabImage(_calc.TabItemsArea[itemIx, 0], e.ClipRectangle, tabitemImg, graphics);
                        // Column 1 of each row holds the separator below the item.
                        if (tabIx <= _calc.TabItemLast)
                            DrawTabImage(_calc.TabItemsArea[itemIx, 1], e.ClipRectangle, _imgSep, graphics);
                        itemIx++;
                    } catch (Exception ex) {
                        Trace.WriteLine(ex);
                    }
                }

                // A Color.Empty split color, from before any schema load, gives a transparent pen.
                using (Pen p = new Pen(_splitColor)) {
                    graphics.DrawLine(p, _calc.SpliteTop, _calc.SpliteBottom);
                }
            } catch (Exception ex) {
                Trace.WriteLine(ex);
            }
        }

        protected override void OnSizeChanged(EventArgs e) {
            try {
                base.OnSizeChanged(e);

                // Recomputes the areas for the new size with no hover, before the start index is
                // reconsidered.
                _calc.Calculate(_selectedIndex, -1);

                //重算TabStartIndex
                if (_calc.OddCount > 0 && _tabStartIndex > 0) {
                    // When _calc reports a positive OddCount while the list is scrolled, the start
                    // moves back by that count and the layout is recomputed against the new start.
                    _calc.TabStartIndex = _tabStartIndex -= _calc.OddCount;
                    _calc.Calculate(_selectedIndex, -1);
                }

                // Shows or hides the close and pin buttons for the new width.
                AdjustButtonsBounds();

                //调整广告部分
                if (_showAd && AdControl != null) {
                    // The width comes from AdWidth, not from AdArea, unlike UpdateSchema, which
                    // uses the full AdArea size.
                    AdControl.Location = _calc.AdArea.Location;
                    AdControl.Size = new Size(_calc.AdWidth, _calc.AdArea.Height);
                }

                // Refits every page to the new page area.
                ResizePageControls();

                // Scrolling limits can change with the height, so both scroll buttons are
                // re-evaluated.
                RefreshScrollButton();
            } catch (Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Tracks the hovered tab and its tooltip. The layout is recalculated and the control
        /// repainted only when the hovered index changes. Outside the tab area, the hover is
        /// cleared and a repaint is requested on every move.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            try {
                base.OnMouseMove(e);
                //计算坐标上的索引
                if (_calc.TabsArea.Contains(e.Location)) {
                    // Returns an index into _tabPages, or -1 over empty space.
                    int newHoverIndex = _calc.CalcOnMouseMove(e.Location);
                    // Passing the hover index lets _calc lay out the hovered item.
                    if (newHoverIndex != _tabHoverIndex) {
                        _calc.Calculate(_selectedIndex, newHoverIndex);
                        _tabHoverIndex = newHoverIndex;
                        this.Invalidate();
                    }

                    // No tooltip is shown for the selected tab or for empty space.
                    if ((-1 != newHoverIndex) && (newHoverIndex != _selectedIndex)) {
                        // Tag holds a boxed int, and Equals compares by value, so the tooltip is
                        // shown once per tab rather than on every move.
                        if (!_tabToolTip.Tag.Equals(newHoverIndex)) {
                            _tabToolTip.Tag = newHoverIndex;
                            // Placed at the item's right edge (its Width as x) and its top. The
                            // row is newHoverIndex - _tabStartIndex; for example, with a start of
                            // 2, hovering tab 5 uses row 3.
                            _tabToolTip.Show(_tabPages[newHoverIndex].ToolTipText,
                                this,
                                new Point(_calc.TabItemsArea[newHoverIndex - _tabStartIndex, 0].Width, _calc.TabItemsArea[newHoverIndex - _tabStartIndex, 0].Y));
                        }
                    }
                    else {
                        // Resetting Tag lets the same tab's tooltip show again after the mouse
                        // comes back.
                        _tabToolTip.Tag = -1;
                        _tabToolTip.SetToolTip(this, null);
                    }

                }
                else {
                    // Outside the tab strip, the hover and tooltip state are cleared.
                    _tabHoverIndex = -1;
                    _calc.Calculate(_selectedIndex, _tabHoverIndex);
                    _tabToolTip.Tag = -1;
                    _tabToolTip.SetToolTip(this, null);
                    this.Invalidate();
                }
            } catch (Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            try {
                base.OnMouseDown(e);
                // Clicks outside the tab strip are ignored here.
                if (_calc.TabsArea.Contains(e.Location)) {

                    // Gets the clicked tab's index in _tabPages, or -1.
                    int index = _calc.CalcOnMouseDown(_selectedIndex, e.Location);

                    //检查如果点击在空白区域上,就直接返回
                    if (index == -1) {
                        // Clicking empty space changes nothing.
                        return;
                    }

                    //检查是否是选择的当前标签
                    if (index == _selectedIndex) {
                        // A click on the already selected tab only raises TabItemReselected.
                        if (_tabItemReselected != null) {
                            _tabItemReselected(this, EventArgs.Empty);
                        }
                        return;
                    }

                    //进行选中
                    if (!FireTabSwitchEvent(index, _selectedIndex)) {
                        // The old tab's OnDeselecting or the new tab's OnSelecting returned true,
                        // so the selection stays as it was.
                        return;
                    }

                    // FireTabSwitchEvent has already set _selectedIndex to the clicked tab, so the
                    // new selection is passed as both the selected and hover index.
                    _calc.CalcTabs(_selectedIndex, _selectedIndex);

                    // FireTabSwitchEvent only makes the page visible. This brings it over the
                    // others.
                    _tabPages[index].PageControl.BringToFront();

                    this.Invalidate();
                }
            } catch (Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Clears the hover state and tooltip so that no item stays highlighted after the mouse
        /// leaves.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e) {
            try {
                base.OnMouseLeave(e);
                _tabHoverIndex = -1;
                _calc.Calculate(_selectedIndex, _tabHoverIndex);
                _tabToolTip.Tag = -1;
                _tabToolTip.SetToolTip(this, null);
                this.Invalidate();
            } catch (Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// 调整子按钮位置
        /// </summary>
        private void AdjustButtonsBounds() {

            // The close box is hidden when the control is narrower than the tab strip plus the
            // close box. For example, with a 30 px strip and a 16 px box, it is hidden below a
            // width of 46.
            if (this.Size.Width < _calc.TabsArea.Width + _closeBox.Width) {
                _closeBox.Visible = false;
            }
            else {
                _closeBox.Visible = true;
            }

            // Both pin buttons share PinArea's location, so _pinClose's position stands for
            // either.
            Point newTp = _pinClose.Location;

            // Less than 40 px between the title start and the pin position leaves no room, so both
            // pins are hidden whatever the mode.
            if (newTp.X < _calc.TitleArea.Location.X + 40) {
                if (_pinClose.Visible) {
                    _pinClose.Visible = false;
                }
                if (_pinOpen.Visible) {
                    _pinOpen.Visible = false;
                }
                return;
            }

            //切换固定/自动隐藏按钮的显示
            if (_activeToHide) {
                if (_pinClose.Visible) {
                    _pinClose.Visible = false;
                }
                if (!_pinOpen.Visible) {
                    _pinOpen.Visible = true;
                }
            }
            else {
                if (!_pinClose.Visible) {
                    _pinClose.Visible = true;
                }
                if (_pinOpen.Visible) {
                    _pinOpen.Visible = false;
                }
            }
        }

        /// <summary>
        /// 绘制当前标签文字
        /// </summary>
        /// <param name="g"></param>
        private void DrawCurrentTabText(Rectangle rect, Rectangle rectClip, Graphics g) {
            // The room left for text is from 9 px into the title up to the close box. For example,
            // with the title at x=0 and the close box at x=80, it is 71.
            int limitWidth = _closeBox.Location.X - rect.Location.X - 9;
            // Returns when there is no valid selection or no room, so nothing is drawn before a
            // tab is selected.
            if (_selectedIndex < 0 || _selectedIndex >= _tabPages.Count || limitWidth <= 0) return;

            string text = _tabPages[_selectedIndex].TabText;
            SizeF szf = g.MeasureString(text, this.Font);
            limitWidth -= Convert.ToInt32(szf.Width);

            Rectangle textRect = new Rectangle();
            int height = Convert.ToInt32(szf.Height);
            // The text sits 9 px in and bottom-aligned in the title: its top is the title's bottom
            // minus the measured height.
            textRect.Location = new Point(rect.Location.X + 9, rect.Location.Y + rect.Height - height);
            textRect.Size = new Size(rect.Size.Width - 9, height);
            g.DrawString(text, this.Font, Brushes.White, textRect, _format1);
        }

        /// <summary>
        /// 绘制标题位图
        /// </summary>
        /// <param name="rectImg"></param>
        /// <param name="rectClip"></param>
        /// <param name="imgL"></param>
        /// <param name="imgM"></param>
        /// <param name="imgR"></param>
        /// <param name="g"></param>
        private void DrawTitleImage(Rectangle rectImg, Rectangle rectClip, Image imgL, Image imgM, Image imgR, Graphics g) {
            // Draws a three-slice title: the left and right images at their natural widths at the
            // two ends, and the middle image tiled, mirrored, between them. Nothing is drawn when
            // the title lies outside the clip rectangle.
            if (rectImg.IntersectsWith(rectClip)) {
                //绘制左图
                Rectangle rect = rectImg;
                rect.Width = imgL.Width;
                g.DrawImage(imgL, rect);

                //绘制中图
                rect.Location = new Point(rect.Location.X + imgL.Width, rect.Location.Y);
                // For example, with a title 200 wide, a left image 10 wide and a right image 12
                // wide, the middle starts 10 px in and is 178 wide.
                rect.Width = rectImg.Width - imgL.Width - imgR.Width;
                g.DrawImage(imgM, rect, 0, 0, imgM.Width, imgM.Height, GraphicsUnit.Pixel, _iaX);

                //绘制右图
                rect.Location = new Point(rectImg.Location.X + (rectImg.Width - imgR.Width), rect.Location.Y);
                // The right slice is aligned to the title's right edge, here at x+188.
                rect.Width = imgR.Width;
                g.DrawImage(imgR, rect);
            }
        }

        /// <summary>
        /// 绘制单个标签图
        /// </summary>
        /// <param name="rectImg"></param>
        /// <param name="rectClip"></param>
        /// <param name="img"></param>
        /// <param name="g"></param>
        private void DrawTabImage(Rectangle rectImg, Rectangle rectClip, Image img, Graphics g) {
            // A null image draws nothing. Otherwise the image is stretched into the rectangle if
            // it touches the clip area.
            if (img == null) return;
            if (rectImg.IntersectsWith(rectClip)) {
                g.DrawImage(img, rectImg);
            }
        }

        /// <summary>
        /// 重置所有的标签Page控件的大小
        /// </summary> 
        private void ResizePageControls() {
            // Under Mono a page brought to the front while the bar had no room for it (collapsed)
            // stays behind the others once there is room again: it is put in front anew.
            bool hadNoRoom = _selectedTab != null && _selectedTab.PageControl.Width <= 0;
            // Every page shares the single page area from _calc. Visibility and z-order decide
            // which one shows.
            for (int i = 0; i < _tabPages.Count; i++) {
                _tabPages[i].PageControl.Location = _calc.PageArea.Location;
                _tabPages[i].PageControl.Size = _calc.PageArea.Size;
            }
            if (hadNoRoom && _selectedTab.PageControl.Width > 0) {
                _selectedTab.PageControl.SendToBack();
                _selectedTab.PageControl.BringToFront();
            }
        }
        #endregion


        #region private
        /// <summary>
        /// 激活指定的新标签和未激活指定的其他标签.
        /// </summary>
        /// <param name="newIndex">新标签(激活)</param>
        /// <param name="oldIndex">旧标签(未激活) </param>
        private bool FireTabSwitchEvent(int newIndex, int oldIndex) {
            //触发未指定标签未激活前事件
            if ((oldIndex >= 0) && ((SideTabPage)_tabPages[oldIndex]).OnDeselecting()) {
                // A true result from OnDeselecting or OnSelecting cancels the switch before any
                // state changes.
                return false; //停止后面的操作
            }
            //触发指定标签激活前事件
            if (((SideTabPage)_tabPages[newIndex]).OnSelecting()) {
                return false; //停止后面的操作
            }
            //改变当前选择标签的索引(是下一次帧选择标签的索引)
            _selectedIndex = newIndex;
            // Both checks passed, so the switch is committed. Then the old tab gets OnDeselected
            // and the new one OnSelected. Bringing the page to the front and adjusting the scroll
            // range are left to the caller.
            _selectedTab = _tabPages[newIndex];
            _selectedTab.PageControl.Visible = true;
            //触发指定未激活时的后续事件
            if (oldIndex >= 0) {
                ((SideTabPage)_tabPages[oldIndex]).OnDeselected();
            }
            //触发指定标签的激活后的后续事件
            ((SideTabPage)_tabPages[newIndex]).OnSelected();
            return true;
        }

        /// <summary>
        /// Runs only the old tab's OnDeselecting. It returns false when that cancels, and true when
        /// there is no old tab (index -1).
        /// </summary>
        private bool FireTabSwitchEventBefore(int newIndex, int oldIndex) {
            //触发未指定标签未激活前事件
            if ((oldIndex >= 0) && ((SideTabPage)_tabPages[oldIndex]).OnDeselecting()) {
                return false; //停止后面的操作
            }
            return true;
        }

        /// <summary>
        /// Runs after the state has switched. The old tab gets OnDeselected. Then a true result
        /// from the new tab's OnSelecting only skips OnSelected, because the selection has already
        /// changed.
        /// </summary>
        private bool FireTabSwitchEventAfter(int newIndex, int oldIndex) {
            //触发未指定标签未激活时的后续事件
            if (oldIndex >= 0) {
                ((SideTabPage)_tabPages[oldIndex]).OnDeselected();
            }
            //触发指定标签激活前事件
            if (((SideTabPage)_tabPages[newIndex]).OnSelecting()) {
                return false; //停止后面的操作
            }
            //触发指定标签的激活后的后续事件
            ((SideTabPage)_tabPages[newIndex]).OnSelected();
            return true;
        }

        /// <summary>
        /// The close box runs this. Cancellation happens in two stages: the page checks and Closing
        /// handlers run only when Closing has a subscriber, and the page OnClosed calls and the
        /// Closed handlers run only when Closed has one. The control does not hide itself here.
        /// </summary>
        private void FireColsingEvent() {
            //触发标签关闭前事件
            if (_closing != null) {
                // Handlers set Cancel on this shared instance to stop the close.
                CancelEventArgs args = new CancelEventArgs(false);
                for (int i = 0; i < _tabPages.Count; i++) {
                    // Any page's OnClosing returning true stops the whole close, before the
                    // Closing handlers run.
                    if (((SideTabPage)_tabPages[i]).OnClosing()) {
                        return;
                    }
                }
                // Runs only if no page refused.
                _closing(this, args);
                if (args.Cancel) {
                    return; //停止后面的操作
                }
            }
            //触发标签关闭后事件
            if (_closed != null) {
                // Every page is told first, then the control's listeners.
                for (int i = 0; i < _tabPages.Count; i++) {
                    ((SideTabPage)_tabPages[i]).OnClosed();
                }
                _closed(this, EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// 创建默认的控件
        /// </summary>
        private void CreateDefaultCtrol() {
            // The close and pin buttons are anchored top-right, so they follow the right edge. The
            // scroll buttons are anchored bottom-left. None has an image or bounds until
            // UpdateSchemaFromBoth.
            _closeBox = new ElvavelHoverableLabel("close-box");
            _closeBox.AutoSize = false;
            _closeBox.BackColor = Color.Transparent;
            _closeBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _closeBox.Click += new EventHandler(OnCloseBoxClick);
            _closeBoxToolTip = new ToolTip();
            // The default text can be replaced through CloseToolTip. The pin tooltips below can be
            // replaced through ActiveToHideToolTip and HideToActiveToolTip.
            _closeBoxToolTip.SetToolTip(_closeBox, "隐藏侧边栏");

            //向上滚动按钮
            _scrollBtnUp = new ElvavelHoverableLabel("_scrollBtnUp");
            _scrollBtnUp.AutoSize = false;
            _scrollBtnUp.BackColor = Color.Transparent;
            _scrollBtnUp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _scrollBtnUp.Click += new EventHandler(OnScrollBtnUpClick);

            //向下滚动按钮
            _scrollBtnDown = new ElvavelHoverableLabel("_scrollBtnDown");
            _scrollBtnDown.AutoSize = false;
            _scrollBtnDown.BackColor = Color.Transparent;
            _scrollBtnDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _scrollBtnDown.Click += new EventHandler(OnScrollBtnDownClick);

            //打开，用于控制关闭之后的显示状态
            _pinOpen = new ElvavelHoverableLabel("_pinOpen");
            _pinOpen.AutoSize = false;
            _pinOpen.BackColor = Color.Transparent;
            _pinOpen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _pinOpen.Click += new EventHandler(OnPinOpenClick);
            _pinOpenToolTip = new ToolTip();
            _pinOpenToolTip.SetToolTip(_pinOpen, "自动隐藏");

            //关闭，用于控制关闭之后的显示状态
            _pinClose = new ElvavelHoverableLabel("_pinClose");
            _pinClose.AutoSize = false;
            _pinClose.BackColor = Color.Transparent;
            _pinClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _pinClose.Click += new EventHandler(OnPinCloseClick);
            _pinCloseToolTip = new ToolTip();
            _pinCloseToolTip.SetToolTip(_pinClose, "固定侧边栏");

            _tabToolTip = new ToolTip();
            // OnMouseMove calls Tag.Equals, so Tag must hold a value (-1) before the first move.
            _tabToolTip.Tag = -1;
            //加入控件集合
            this.Controls.Add(_pinOpen);
            this.Controls.Add(_pinClose);
            this.Controls.Add(_closeBox);
            this.Controls.Add(_scrollBtnUp);
            this.Controls.Add(_scrollBtnDown);

        }

        /// <summary>
        /// Shows only the pin for the given mode and brings it to the front. No event is raised
        /// here. AdjustButtonsBounds may hide both pins later when the title is too narrow.
        /// </summary>
        private void SetActiveToHide(bool activeToHide) {
            _activeToHide = activeToHide;
            if (activeToHide) {
                _pinOpen.Visible = true;
                _pinOpen.BringToFront();
                _pinClose.Visible = false;
            }
            else {
                _pinClose.Visible = true;
                _pinClose.BringToFront();
                _pinOpen.Visible = false;
            }
        }

        /// <summary>
        /// Down is enabled while tabs remain past the last visible one: with TabCount 8 and
        /// TabItemLast 5, 6 &lt; 8 enables it. Up is enabled while the start is above 0.
        /// </summary>
        private void RefreshScrollButton() {
            if (_calc.TabItemLast + 1 >= _calc.TabCount) {
                _scrollBtnDown.Enabled = false;
            }
            else {
                _scrollBtnDown.Enabled = true;
            }
            if (_tabStartIndex <= 0) {
                _scrollBtnUp.Enabled = false;
            }
            else {
                _scrollBtnUp.Enabled = true;
            }
        }

        #region controls 消息处理
        private void OnPinCloseClick(Object sender, EventArgs e) {
            try {
                // Goes through the property, so ActiveToHideChanged is raised unless this is the
                // first set after construction.
                ActiveToHide = true;
            } catch (Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }
        private void OnPinOpenClick(Object sender, EventArgs e) {
            try {
                ActiveToHide = false;
            } catch (Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void OnScrollBtnDownClick(Object sender, EventArgs e) {
            try {
                // No bounds check here. RefreshScrollButton disables this button when the last tab
                // is already visible.
                _tabStartIndex++;
                _calc.TabStartIndex = _tabStartIndex;
                _calc.Calculate(_selectedIndex, -1);
                RefreshScrollButton();
                // Invalidate(false) repaints this control but not its child controls.
                this.Invalidate(false);
            } catch (Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void OnScrollBtnUpClick(Object sender, EventArgs e) {
            try {
                // RefreshScrollButton disables this button once the start reaches 0.
                _tabStartIndex--;
                _calc.TabStartIndex = _tabStartIndex;
                _calc.Calculate(_selectedIndex, -1);
                RefreshScrollButton();
                this.Invalidate(false);
            } catch (Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Starts the two-stage close sequence.
        /// </summary>
        private void OnCloseBoxClick(Object sender, EventArgs e) {
            FireColsingEvent();
        }
        #endregion

        /// <summary>
        /// 关闭按钮的提示信息
        /// </summary>
        public string CloseToolTip {
            // Reads and writes through the close box's ToolTip, replacing the default text set at
            // creation.
            get { return _closeBoxToolTip.GetToolTip(_closeBox); }
            set { _closeBoxToolTip.SetToolTip(_closeBox, value); }
        }

        /// <summary>
        /// 自动隐藏按钮的提示信息
        /// </summary>
        public string ActiveToHideToolTip {
            // Text of _pinOpen's tooltip. HideToActiveToolTip below does the same for _pinClose.
            get { return _pinOpenToolTip.GetToolTip(_pinOpen); }
            set { _pinOpenToolTip.SetToolTip(_pinOpen, value); }
        }

        /// <summary>
        /// 固定按钮的提示信息
        /// </summary>
        public string HideToActiveToolTip {
            get { return _pinCloseToolTip.GetToolTip(_pinClose); }
            set { _pinCloseToolTip.SetToolTip(_pinClose, value); }
        }

        public string LayoutPath {
            // Comes from the theme adapter.
            get { return _theme.LayoutPath; }
        }

        #region (method) 主题

        /// <summary>
        /// 更新主题
        /// </summary>
        /// <param name="theme"></param>
        /// <param name="parent"></param>
        public void UpdateTheme(Theme theme, ThemeObject parent) {
            // Layout is suspended while the theme is bound and passed down, then resumed with a
            // single PerformLayout. Images and areas are not reloaded here; UpdateSchema does
            // that.
            this.SuspendLayout();
            // Binds the adapter. Its Object is then passed as the parent theme object to the pages
            // and the ad.
            _theme.SetTheme(theme, parent, this);

            for (int i = 0; i < _tabPages.Count; i++) {
                ((SideTabPage)_tabPages[i]).UpdateTheme(theme, _theme.Object);
            }

            // The ad gets the theme only if it implements IThemedControl.
            UpdateAdTheme(theme, _theme.Object);
            // false defers layout to the single PerformLayout call below.
            this.ResumeLayout(false);
            this.PerformLayout();
            this.Invalidate();
            this.Update();
        }

        /// <summary>
        /// Ad controls that are not IThemedControl are left unthemed.
        /// </summary>
        private void UpdateAdTheme(Theme theme, ThemeObject parent) {
            if (_adControl is IThemedControl) {
                (_adControl as IThemedControl).UpdateTheme(theme, parent);
            }
        }

        /// <summary>
        /// After the adapter refreshes, the element set is chosen. With ShouldMergeTheme,
        /// everything is loaded from both the object and theme elements. Otherwise only the close
        /// box and ad are placed from AvailableElement. Each page then loads its own schema.
        /// </summary>
        public void UpdateSchema() {
            _theme.UpdateSchema(this);
            // Selects a full merged load or just a reposition.
            if (_theme.ShouldMergeTheme) {
                UpdateSchemaFromBoth();
            }
            else {
                UpdateSchemaFromTheme(_theme.AvailableElement);
            }
            for (int i = 0; i < _tabPages.Count; i++) {
                ((SideTabPage)_tabPages[i]).UpdateSchema();
            }
        }

        /// <summary>
        /// For each setting, the object element's value wins unless it is zero or empty, and then
        /// the theme element's value is used. Button X values are offsets from the client width:
        /// with a width of 200 and a CloseBox X of -20, the close box sits at x=180.
        /// </summary>
        private void UpdateSchemaFromBoth() {
            SideTabTheme objElement = _theme.ObjElement;
            SideTabTheme element = _theme.Element;

            //关闭按钮
            Rectangle cb = objElement.CloseBox;
            // Rectangle.Empty means the object element does not set a close box.
            if (cb == Rectangle.Empty)
                cb = element.CloseBox;

            // A fixed 9-point font is assigned on every full schema load, replacing any Font the
            // host set. The title text is measured with it.
            Font fonta = new Font("SimSun", 9.0f);
            this.Font = fonta;

            // Image IDs of 0 mean unset at the object level, so the theme element's ID is used.
            _closeBox.ImageNormal = _theme.GetImage((objElement.CloseBtnImg != 0) ? objElement.CloseBtnImg : element.CloseBtnImg);
            _closeBox.ImageHover = _theme.GetImage((objElement.CloseBtnImgH != 0) ? objElement.CloseBtnImgH : element.CloseBtnImgH);
            _closeBox.ImagePush = _theme.GetImage((objElement.CloseBtnImgP != 0) ? objElement.CloseBtnImgP : element.CloseBtnImgP);
            _closeBox.Image = _closeBox.ImageNormal;
            _closeBox.Location = new Point(this.ClientSize.Width + cb.X, cb.Y);
            // The close box takes the size of its normal image.
            _closeBox.Size = _closeBox.Image.Size;

            #region 开启按钮
            // The pin area goes into _calc, and both pins are positioned from it.
            if (objElement.PinArea == Rectangle.Empty) {
                _calc.PinArea = element.PinArea;
            }
            else {
                _calc.PinArea = objElement.PinArea;
            }
            // Both pins get the same bounds. SetActiveToHide and AdjustButtonsBounds decide which
            // one shows.
            _pinOpen.Image = _pinOpen.ImageNormal = _theme.GetImage((objElement.PinOpenImg != 0) ? objElement.PinOpenImg : element.PinOpenImg);
            _pinOpen.ImageHover = _theme.GetImage((objElement.PinOpenImgH != 0) ? objElement.PinOpenImgH : element.PinOpenImgH);
            _pinOpen.ImagePush = _theme.GetImage((objElement.PinOpenImgP != 0) ? objElement.PinOpenImgP : element.PinOpenImgP);
            _pinOpen.Location = new Point(this.ClientSize.Width + _calc.PinArea.X, _calc.PinArea.Y);
            _pinOpen.Size = _calc.PinArea.Size;

            //关闭按钮
            _pinClose.Image = _pinClose.ImageNormal = _theme.GetImage((objElement.PinCloseImg != 0) ? objElement.PinCloseImg : element.PinCloseImg);
            _pinClose.ImageHover = _theme.GetImage((objElement.PinCloseImgH != 0) ? objElement.PinCloseImgH : element.PinCloseImgH);
            _pinClose.ImagePush = _theme.GetImage((objElement.PinCloseImgP != 0) ? objElement.PinCloseImgP : element.PinCloseImgP);
            _pinClose.Location = new Point(this.ClientSize.Width + _calc.PinArea.X, _calc.PinArea.Y);
            _pinClose.Size = _calc.PinArea.Size;
            #endregion


            //布局区
            _calc.TabsArea = objElement.TabsArea;
            // An empty object-level tab strip falls back to the theme element's.
            if (objElement.TabsArea == Rectangle.Empty) {
                _calc.TabsArea = element.TabsArea;
            }

            //Title区域
            _calc.TitleArea = objElement.TitleArea;
            if (objElement.TitleArea == Rectangle.Empty) {
                _calc.TitleArea = element.TitleArea;
            }

            _calc.AdPadding = objElement.AdPadding;
            if (objElement.AdPadding == Padding.Empty) {
                _calc.AdPadding = element.AdPadding;
            }

            //广告高度
            _calc.AdHeight = objElement.AdHeight;
            if (objElement.AdHeight == 0) {
                _calc.AdHeight = element.AdHeight;
            }

            //广告宽度
            _calc.AdWidth = objElement.AdWidth;
            if (objElement.AdWidth == 0) {
                _calc.AdWidth = element.AdWidth;
            }

            //Page扩展区域
            _calc.PagePadding = objElement.PagePadding;
            if (objElement.PagePadding == Padding.Empty) {
                _calc.PagePadding = element.PagePadding;
            }

            _calc.TabPadding = objElement.TabPadding;
            if (objElement.TabPadding == 0) {
                _calc.TabPadding = element.TabPadding;
            }


            //Tab高度
            _calc.TabHeight = objElement.TabHeight;
            if (objElement.TabHeight == 0) {
                _calc.TabHeight = element.TabHeight;
            }

            //Tab高度_PUSH
            _calc.TabHeightP = _calc.TabHeight;

            // _calc gets the current start and count so the Calculate call below uses them.
            _calc.TabStartIndex = _tabStartIndex;
            _calc.TabCount = _tabPages.Count;

            // Zero means unset at the object level.
            _calc.ScrollUpBtnHeight = objElement.ScrollBtnHeight;
            if (objElement.ScrollBtnHeight == 0) {
                _calc.ScrollUpBtnHeight = element.ScrollBtnHeight;
            }

            //按钮Normal状态
            _scrollBtnUp.ImageNormal = _theme.GetImage((objElement.ScrollUpBtnImg != 0) ? objElement.ScrollUpBtnImg : element.ScrollUpBtnImg);
            // The displayed image follows the enabled state from the last RefreshScrollButton.
            _scrollBtnUp.ImageDisable = _theme.GetImage((objElement.ScrollUpBtnImgD != 0) ? objElement.ScrollUpBtnImgD : element.ScrollUpBtnImgD);
            _scrollBtnUp.ImageHover = _theme.GetImage((objElement.ScrollUpBtnImgH != 0) ? objElement.ScrollUpBtnImgH : element.ScrollUpBtnImgH);
            _scrollBtnUp.ImagePush = _theme.GetImage((objElement.ScrollUpBtnImgP != 0) ? objElement.ScrollUpBtnImgP : element.ScrollUpBtnImgP);

            // Picks the image that matches the button's state now.
            if (_scrollBtnUp.Enabled) {
                _scrollBtnUp.Image = _scrollBtnUp.ImageNormal;
            }
            else {
                _scrollBtnUp.Image = _scrollBtnUp.ImageDisable;
            }

            // The normal image is assigned first, then replaced below if the button is disabled.
            _scrollBtnDown.Image = _scrollBtnDown.ImageNormal = _theme.GetImage((objElement.ScrollDownBtnImg != 0) ? objElement.ScrollDownBtnImg : element.ScrollDownBtnImg);
            _scrollBtnDown.ImageDisable = _theme.GetImage((objElement.ScrollDownBtnImgD != 0) ? objElement.ScrollDownBtnImgD : element.ScrollDownBtnImgD);
            _scrollBtnDown.ImageHover = _theme.GetImage((objElement.ScrollDownBtnImgH != 0) ? objElement.ScrollDownBtnImgH : element.ScrollDownBtnImgH);
            _scrollBtnDown.ImagePush = _theme.GetImage((objElement.ScrollDownBtnImgP != 0) ? objElement.ScrollDownBtnImgP : element.ScrollDownBtnImgP);

            if (_scrollBtnDown.Enabled) {
                _scrollBtnDown.Image = _scrollBtnDown.ImageNormal;
            }
            else {
                _scrollBtnDown.Image = _scrollBtnDown.ImageDisable;
            }

            //标题区域背景图位图
            _titleBgImgL = _theme.GetImage((objElement.TitleBgImgL != 0) ? objElement.TitleBgImgL : element.TitleBgImgL);
            // The three title slices drawn by DrawTitleImage.
            _titleBgImgM = _theme.GetImage((objElement.TitleBgImgM != 0) ? objElement.TitleBgImgM : element.TitleBgImgM);
            _titleBgImgR = _theme.GetImage((objElement.TitleBgImgR != 0) ? objElement.TitleBgImgR : element.TitleBgImgR);

            //分隔符图
            _imgSep = _theme.GetImage((objElement.TabPaddingImg != 0) ? objElement.TabPaddingImg : element.TabPaddingImg);
            //背景图
            _tabsBgImg = _theme.GetImage((objElement.TabsBgImg != 0) ? objElement.TabsBgImg : element.TabsBgImg);
            //背景色
            _tabsBgColor = _theme.GetColor((objElement.TabsBgColor != 0) ? objElement.TabsBgColor : element.TabsBgColor);
            //主背景色
            this.BackColor = _theme.GetColor((objElement.BgColor != 0) ? objElement.BgColor : element.BgColor);
            //分隔线的颜色
            _splitColor = _theme.GetColor((objElement.SpliteColor != 0) ? objElement.SpliteColor : element.SpliteColor);

            //标签页的图片
            _tabpage_img = _theme.GetImage((objElement.TabPageImg != 0) ? objElement.TabPageImg : element.TabPageImg);
            //标签页的图片_Hover
            _tabpage_imgH = _theme.GetImage((objElement.TabPageImgH != 0) ? objElement.TabPageImgH : element.TabPageImgH);
            //标签页的图片_Push
            _tabpage_imgP = _theme.GetImage((objElement.TabPageImgP != 0) ? objElement.TabPageImgP : element.TabPageImgP);
            //重新计算区域

            _calc.Calculate(_selectedIndex, -1);

            // Calculate has just run, so the ad, the scroll buttons and the pages below are placed
            // from up-to-date areas.
            if (_showAd && AdControl != null) {
                AdControl.Location = _calc.AdArea.Location;
                AdControl.Size = _calc.AdArea.Size;
            }

            // The scroll buttons are re-anchored bottom-left after being moved to their computed
            // areas.
            _scrollBtnUp.Location = _calc.ScrollUpBtnArea.Location;
            _scrollBtnUp.Size = _calc.ScrollUpBtnArea.Size;
            _scrollBtnUp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

            _scrollBtnDown.Location = _calc.ScrollDownBtnArea.Location;
            _scrollBtnDown.Size = _calc.ScrollDownBtnArea.Size;
            _scrollBtnDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

            // The title background drawn across the full width by OnPaint.
            _bgImgT = _theme.GetImage((objElement.BgImgT != 0) ? objElement.BgImgT : element.BgImgT);

            // Pages without their own tab image get the theme image named after the page, falling
            // back to the default tab icon. Every page is refitted to the page area.
            for (int i = 0; i < _tabPages.Count; i++) {
                if (!_tabPages[i].CustomedTabImage) {
                    LoadPageTabSchema(_tabPages[i], _tabpage_img);
                }
                _tabPages[i].PageControl.Location = _calc.PageArea.Location;
                _tabPages[i].PageControl.Size = _calc.PageArea.Size;
            }
        }

        /// <summary>
        /// 从主题中装载装载标签的图案
        /// </summary>
        /// <param name="page">标签</param>
        private void LoadPageTabSchema(ISideTabPage page, Image defaultImage) {
            // Does nothing until a theme is bound. Exceptions are traced, and the page keeps its
            // previous image.
            try {
                if (_theme.Theme != null) {
                    // Looks up an application image by page name, falling back to defaultImage.
                    page.ImageNormal = _theme.GetAppImage(page.Name, defaultImage);
                }
            } catch (Exception e) {
                Trace.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// This path only moves the close box by the element's offset from the right edge and
        /// refits the ad to AdArea. Images, colors and the other areas are left as they were.
        /// </summary>
        private void UpdateSchemaFromTheme(SideTabTheme btnTheme) {
            Rectangle cb = btnTheme.CloseBox;
            _closeBox.Location = new Point(this.ClientSize.Width + cb.X, cb.Y);

            if (_showAd && AdControl != null) {
                AdControl.Location = _calc.AdArea.Location;
                AdControl.Size = _calc.AdArea.Size;
            }
        }

        /// <summary>
        /// Does nothing until a theme is bound. The page gets the adapter's Object as its parent
        /// theme object, as in UpdateTheme.
        /// </summary>
        private void UpdatePageTheme(SideTabPage page) {
            if (_theme != null && _theme.Theme != null) {
                page.UpdateTheme(_theme.Theme, _theme.Object);
            }
        }

        #endregion
    }
}
