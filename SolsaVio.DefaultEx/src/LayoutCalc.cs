using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Computes the rectangles a SideTabControl draws into (the tab column, the scroll buttons, the
    /// title, the ad strip and the page area) from the control's ClientSize. The hit tests read
    /// _tabItemsArea and _tabItemLast, so they only reflect the layout as of the last Calculate or
    /// CalcTabs call.
    /// </summary>
    internal class LayoutCalc
    {
        public Rectangle ScrollUpBtnArea
        {
            get { return _scrollUpBtnArea; }
            set { _scrollUpBtnArea = value; }
        }

        public Rectangle ScrollDownBtnArea
        {
            get { return _scrollDownBtnArea; }
            set { _scrollDownBtnArea = value; }
        }

        public int ScrollUpBtnHeight
        {
            get { return _scrollUpBtnHeight; }
            set { _scrollUpBtnHeight = value; }
        }

        public int TabItemLast
        {
            get { return _tabItemLast; }
        }

        /// <summary>
        /// Write-only index of the first tab shown in the column. CalcTabs lays out tabs from this
        /// index, and both hit tests add it back to turn a slot number into a tab index.
        /// </summary>
        public int TabStartIndex
        {
            set { _tabStartIndex = value; }
        }

        public int TabPadding
        {
            get { return _tabPadding; }
            set { _tabPadding = value; }
        }

        public int TabHeight
        {
            get { return _tabHeight; }
            set { _tabHeight = value; }
        }

        public int TabHeightP
        {
            get { return _tabHeightP; }
            set { _tabHeightP = value; }
        }

        public int TabCount
        {
            get { return _tabCount; }
            set { _tabCount = value; }
        }

        public bool ShowAd
        {
            get { return _showAd; }
            set { _showAd = value; }
        }

        public Rectangle AdArea
        {
            get { return _adArea; }
            set { _adArea = value; }
        }

        public Padding AdPadding
        {
            get { return _ad_padding; }
            set { _ad_padding = value; }
        }

        public int AdHeight
        {
            get { return _ad_height; }
            set { _ad_height = value; }
        }

        /// <summary>
        /// A nonzero stored width wins; setting it to 0 makes the getter fall back to the width
        /// CalcAdArea gave _adArea.
        /// </summary>
        public int AdWidth
        {
            get 
            {
                if (_ad_width != 0)
                    return _ad_width;

                return _adArea.Width;
            }
            set { _ad_width = value; }
        }

        public Rectangle PageArea
        {
            get { return _pageArea; }
            set { _pageArea = value; }
        }

        public Point SpliteTop
        {
            get { return _pSpliteTop; }
            set { _pSpliteTop = value; }
        }

        public Point SpliteBottom
        {
            get { return _pSpliteBottom; }
            set { _pSpliteBottom = value; }
        }

        public Padding PagePadding
        {
            get { return _page_padding; }
            set { _page_padding = value; }
        }

        public Rectangle TabsArea
        {
            get { return _tabsArea; }
            set { _tabsArea = value; }
        }

        public Rectangle TitleArea
        {
            get { return _titleArea; }
            set { _titleArea = value; }
        }

        public Rectangle PinArea
        {
            get { return _pinArea; }
            set { _pinArea = value; }
        }

        /// <summary>
        /// One row per visible tab slot, counted from TabStartIndex. Column 0 is the tab itself and
        /// column 1 is the padding strip directly below it.
        /// </summary>
        public Rectangle[,] TabItemsArea
        {
            get { return _tabItemsArea; }
            set { _tabItemsArea = value; }
        }

        /// <summary>
        /// Set by CalcTabs: how many more tab-sized steps still fit above the bottom of the tab
        /// column after the laid-out tabs.
        /// </summary>
        public int OddCount
        {
            get { return _oddCount; }
            set { _oddCount = value; }
        }

        int _tabPadding;

        int _tabHeight;
        int _tabHeightP;

        int _tabStartIndex;
        SideTabControl    _ctrl = null;
        Rectangle         _tabsArea = Rectangle.Empty;
        Rectangle         _adArea = Rectangle.Empty;
        Rectangle         _pageArea = Rectangle.Empty;
        Rectangle         _pinArea = Rectangle.Empty;
        Point             _pSpliteTop = Point.Empty;
        Point             _pSpliteBottom = Point.Empty;
        Rectangle         _titleArea = Rectangle.Empty;
        bool              _showAd = true;
        Padding           _ad_padding = Padding.Empty;
        int               _ad_height = 100;
        int               _ad_width = 100;
        Padding           _page_padding = Padding.Empty;
        int               _tabCount = 1;
        Rectangle[,]      _tabItemsArea = null;
        int               _tabItemLast = 0;
        Rectangle         _scrollUpBtnArea = Rectangle.Empty;
        Rectangle         _scrollDownBtnArea = Rectangle.Empty;
        int               _scrollUpBtnHeight = 0;
        int               _oddCount = 0;

        /// <summary>
        /// Starts with room for 10 visible slots; IncrementTabsItemArea enlarges the table when
        /// more are needed.
        /// </summary>
        public LayoutCalc(SideTabControl ctrl)
        {
            _ctrl = ctrl;
            _tabItemsArea = new Rectangle[10, 2] {
                                                    {Rectangle.Empty, Rectangle.Empty},
                                                    {Rectangle.Empty, Rectangle.Empty},
                                                    {Rectangle.Empty, Rectangle.Empty},
                                                    {Rectangle.Empty, Rectangle.Empty},
                                                    {Rectangle.Empty, Rectangle.Empty},
                                                    {Rectangle.Empty, Rectangle.Empty},
                                                    {Rectangle.Empty, Rectangle.Empty},
                                                    {Rectangle.Empty, Rectangle.Empty},
                                                    {Rectangle.Empty, Rectangle.Empty},
                                                    {Rectangle.Empty, Rectangle.Empty}
                                                 };
        }

        /// <summary>
        /// Scans only the slots laid out by the last CalcTabs and tests only column 0, so a point
        /// in a padding gap returns -1. Example: with TabStartIndex 3, a point in slot 1 returns
        /// tab 4.
        /// </summary>
        public int CalcOnMouseMove(Point pos)
        {
            int result = -1;

            for (int i = 0; i <= _tabItemLast - _tabStartIndex; i++)
            {
                if (_tabItemsArea[i, 0].Contains(pos))
                {
                    result = i + _tabStartIndex;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Gives the same mapping as CalcOnMouseMove: the slot found is offset by TabStartIndex,
        /// and -1 is returned when no tab contains the point.
        /// </summary>
        public int CalcOnMouseDown(int currentSelectIndex, Point pos)
        {
            int result = -1;

            for (int i = 0; i <= _tabItemLast - _tabStartIndex; i++)
            {
                if (_tabItemsArea[i, 0].Contains(pos))
                {
                    result = i;
                    break;
                }
            }

            if (result > -1)
                result += _tabStartIndex;

            return result;
        }

        /// <summary>
        /// Order matters: the tab column height must be set before CalcTabs, which stops at
        /// _tabsArea.Bottom. Example: client height 500, title height 30, scroll button height 20,
        /// ad shown with height 100 gives tabs height 500-30-40-100 = 330. The up button sits at y
        /// 360 and the down button at y 380.
        /// </summary>
        public void Calculate(int currentSelectIndex, int currentHoverIndex)
        {
            _scrollUpBtnArea.Location = new Point(0, _ctrl.ClientSize.Height - _scrollUpBtnHeight * 2 - _ad_height);
            _scrollUpBtnArea.Size = new Size(_tabsArea.Width, _scrollUpBtnHeight);

            _scrollDownBtnArea.Location = new Point(0, _ctrl.ClientSize.Height - _scrollUpBtnHeight - _ad_height);
            _scrollDownBtnArea.Size = new Size(_tabsArea.Width, _scrollUpBtnHeight);

            // Stretches the title from its own X to the right edge and keeps its height.
            _titleArea.Size = new Size(_ctrl.ClientSize.Width - _titleArea.Location.X, _titleArea.Height);

            _tabsArea.Height = _ctrl.ClientSize.Height - _titleArea.Height - _scrollUpBtnHeight * 2;
            if (_showAd)
                _tabsArea.Height -= _ad_height;

            CalcTabs(currentSelectIndex, currentHoverIndex);
            if (_showAd)
                CalcAdArea();

            CalcPageArea();
        }

        /// <summary>
        /// Stacks tabs downward from the top of the tab column. The selected or hovered tab gets
        /// TabHeightP, the others TabHeight, and each tab is followed by a TabPadding strip. Every
        /// placed tab writes a row of _tabItemsArea, so the table must already have enough rows
        /// (see IncrementTabsItemArea).
        /// </summary>
        public void CalcTabs(int currentSelectIndex, int currentHoverIndex)
        {
            int x;
            int y;
            int iHControl;
            int i1;
            int ix;

            x = _tabsArea.Location.X;
            y = _tabsArea.Location.Y;
            iHControl = 0;
            i1 = 0;
            ix = 0;
            _oddCount = 0;

            for (ix = _tabStartIndex; ix < _tabCount; ix++)
            {
                _tabItemsArea[i1, 0].Location = new Point(x, y);
                _tabItemsArea[i1, 0].Width = _tabsArea.Width;
                if (currentSelectIndex == ix || currentHoverIndex == ix)
                {
                    y += _tabHeightP;
                    _tabItemsArea[i1, 0].Height = _tabHeightP;
                }
                else
                {
                    y += _tabHeight;
                    _tabItemsArea[i1, 0].Height = _tabHeight;
                }

                _tabItemsArea[i1, 1].Location = new Point(x, _tabItemsArea[i1, 0].Bottom);
                _tabItemsArea[i1, 1].Width = _tabsArea.Width;
                _tabItemsArea[i1, 1].Height = _tabPadding;

                y += _tabPadding;
                i1++;

                // Looks ahead: adds the next tab's height (chosen by the same select/hover rule)
                // and its padding to decide whether that tab would still fit.
                iHControl = y;

                if (y >= _tabsArea.Bottom)
                    break;

                if (currentSelectIndex == ix + 1 || currentHoverIndex == ix + 1)
                    iHControl += _tabHeightP;
                else
                    iHControl += _tabHeight;

                iHControl += _tabPadding;

                if (iHControl >= _tabsArea.Bottom)
                    break;
            }
            // Absolute index of the last laid-out tab. Example: start 2 with 4 tabs placed gives
            // 5. If no tab is placed, this is start-1 and the hit-test loops run zero times.
            _tabItemLast = i1 + _tabStartIndex - 1;

            // Both heights must be positive so that, with non-negative padding, y grows on every
            // step and the while loop ends. The first step adds the height for the current ix
            // without counting it; only the later steps increase _oddCount.
            if (_tabHeightP > 0 && _tabHeight > 0 && y < _tabsArea.Bottom)
            {
                if (currentSelectIndex == ix || currentHoverIndex == ix)
                    y += _tabHeightP;
                else
                    y += _tabHeight;
                
                y += _tabPadding;
                ix += 1;

                while (y < _tabsArea.Bottom)
                {
                    if (currentSelectIndex == ix || currentHoverIndex == ix)
                        y += _tabHeightP;
                    else
                        y += _tabHeight;

                    y += _tabPadding;
                    _oddCount += 1;
                    ix += 1;
                }
            }
        }

        /// <summary>
        /// Length divided by Rank gives the row count here, because the table has exactly 2 columns
        /// and a 2D array's Rank is 2. The table grows with 10 spare rows and never shrinks.
        /// Example: 10 rows and a request for 12 gives 22 rows, the first 10 copied and the rest
        /// empty.
        /// </summary>
        public void IncrementTabsItemArea(int newLength)
        {
            int n = _tabItemsArea.Length / _tabItemsArea.Rank;
            if (n < newLength)
            {
                newLength += 10;
                Rectangle[,] n_Rec = new Rectangle[newLength, _tabItemsArea.Rank];

                int i;
                for (i = 0; i < n; i++)
                {
                    n_Rec[i, 0] = _tabItemsArea[i, 0];
                    n_Rec[i, 1] = _tabItemsArea[i, 1];
                }

                for (; i < newLength; i++)
                {
                    n_Rec[i, 0] = Rectangle.Empty;
                    n_Rec[i, 1] = Rectangle.Empty;
                }

                _tabItemsArea = n_Rec;
            }
        }

        /// <summary>
        /// Fills the area right of the tab column and below the title, inset by PagePadding and
        /// shortened by the ad height when the ad is shown.
        /// </summary>
        private void CalcPageArea()
        {
            int h;
            int w;
            int x;
            int y;

            h = _ctrl.ClientSize.Height - _titleArea.Height - _titleArea.Location.Y;
            w = _ctrl.ClientSize.Width - _tabsArea.Width;
            h = h - _page_padding.Top - _page_padding.Bottom;
            w = w - _page_padding.Left - _page_padding.Right;
            x = _tabsArea.Width + _page_padding.Left;
            y = _titleArea.Height + _page_padding.Top + _titleArea.Location.Y;

            if (_showAd)
                h = h - _ad_height;

            // The page is shifted one pixel right and narrowed by one, leaving column x for the
            // splitter line between SpliteTop and SpliteBottom. Example: client 600x500, tab width
            // 150, title height 30 at y 0, padding 5 on each side, ad height 100 gives a page at
            // (156,35) of size 439x360 and a splitter from (155,35) to (155,395).
            _pageArea.Location = new Point(x + 1, y);
            _pageArea.Size = new Size(w - 1, h);

            _pSpliteTop = new Point(x, y);
            _pSpliteBottom = new Point(x, y + h);
        }

        /// <summary>
        /// Places the ad strip along the bottom of the client area, right of the tab column, with
        /// the AdHeight band inset by AdPadding. Example: client 600x500, tab width 150, padding 5
        /// on each side, ad height 100 gives (155,405) with size 440x90.
        /// </summary>
        private void CalcAdArea()
        {
            int X = _tabsArea.Width;
            int Y;
            int W;
            int H;

            Y = _ctrl.ClientSize.Height - _ad_height;
            X = X + _ad_padding.Left;
            Y = Y + _ad_padding.Top;
            W = _ctrl.ClientSize.Width - _tabsArea.Width;
            W = W - _ad_padding.Left - _ad_padding.Right;
            H = _ad_height - _ad_padding.Top - _ad_padding.Bottom;

            _adArea.Location = new Point(X, Y);
            _adArea.Size = new Size(W, H);
        }
        
    }
}
