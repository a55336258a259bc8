using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Lays out and drives the drawn parts of a SplittedTabHeader: one PageHolder per page, the
    /// scroll (nav) holders shown when the tabs overflow, the new-page and page-list holders after
    /// the tabs, and the three app image holders (layout, apart, full) on the right. The header
    /// forwards its paint, mouse, key and drag events here; the holder under the mouse gets them.
    /// </summary>
    internal class TabHeaderLayout
    {
        private const int ImageHolders = 3;

        private SplittedTabHeader _owner;
        private TabHeaderCanvas _canvas;
        private ThemeAdapter<MainTabTheme> _theme;

        private List<PageHolder> _pages = new List<PageHolder>();
        private NavHolder _leftHolder;
        private NavHolder _rightHolder;
        private PageListHolder _pageListHolder;
        private NewPageHolder _newPageHolder;
        private ImageHolder _layoutPageHolder;
        private ImageHolder _apartPageHolder;
        private ImageHolder _fullPageHolder;

        private int _frontIndex = -1;
        private int _firstVisible;
        private int _visibleCount;
        private bool _deactived;
        private UIObject _hover;
        private PageHolder _dragHolder;
        private Point _dragStart;

        public TabHeaderLayout(SplittedTabHeader owner, TabHeaderCanvas canvas, ThemeAdapter<MainTabTheme> theme)
        {
            _owner = owner;
            _canvas = canvas;
            _theme = theme;

            _leftHolder = new NavHolder(canvas, NavType.Left);
            _leftHolder.NodeSelect += new NodeSelectEventHandler(OnScrollLeft);
            _rightHolder = new NavHolder(canvas, NavType.Right);
            _rightHolder.NodeSelect += new NodeSelectEventHandler(OnScrollRight);

            _pageListHolder = new PageListHolder(canvas);
            _pageListHolder.Clicked += new EventHandler(OnPageListClicked);
            _pageListHolder.MouseEnter += new EventHandler(OnPageListMouseEnter);
            _pageListHolder.MouseLeave += new EventHandler(OnPageListMouseLeave);

            _newPageHolder = new NewPageHolder(canvas);
            _newPageHolder.Clicked += new EventHandler(OnNewPageClicked);

            _layoutPageHolder = new ImageHolder(canvas);
            _layoutPageHolder.ImageAppType = AppType.List;
            _layoutPageHolder.Clicked += new EventHandler(OnLayoutPageClicked);
            _apartPageHolder = new ImageHolder(canvas);
            _apartPageHolder.ImageAppType = AppType.Apart;
            _apartPageHolder.Clicked += new EventHandler(OnApartPageClicked);
            _fullPageHolder = new ImageHolder(canvas);
            _fullPageHolder.ImageAppType = AppType.Full;
            _fullPageHolder.Clicked += new EventHandler(OnFullPageClicked);
        }

        #region Holders

        public int PageCount
        {
            get { return _pages.Count; }
        }

        public int ImageHolderCount
        {
            get { return ImageHolders; }
        }

        public NavHolder LeftHolder
        {
            get { return _leftHolder; }
        }

        public NavHolder RightHolder
        {
            get { return _rightHolder; }
        }

        public PageListHolder PageListHolder
        {
            get { return _pageListHolder; }
        }

        public NewPageHolder NewPageHolder
        {
            get { return _newPageHolder; }
        }

        public ImageHolder LayoutPageHolder
        {
            get { return _layoutPageHolder; }
        }

        public ImageHolder ApartPageHolder
        {
            get { return _apartPageHolder; }
        }

        public ImageHolder FullPageHolder
        {
            get { return _fullPageHolder; }
        }

        public PageHolder GetPageHolder(int index)
        {
            return _pages[index];
        }

        #endregion

        #region Pages

        public void AddPageHolder(int index, PageHolder holder, bool show)
        {
            holder.Clicked += new EventHandler(OnPageClicked);
            holder.Closed += new EventHandler(OnPageClosed);
            holder.DoubleClicked += new EventHandler(OnPageDoubleClicked);
            holder.PageActived += new EventHandler(OnPageActived);
            holder.CanClosed = true;
            _pages.Insert(index, holder);
            if (_frontIndex >= index)
                _frontIndex++;
            if (show || _frontIndex < 0)
                ShowPage(index);
            else
                AdjustLayout();
        }

        /// <summary>
        /// Drops the holder at index; the page at newIndex (counted after the removal) becomes the
        /// front page (and the header is told), or none when newIndex is negative.
        /// </summary>
        public void RemovePageHolder(int index, int newIndex)
        {
            PageHolder holder = _pages[index];
            holder.Clicked -= new EventHandler(OnPageClicked);
            holder.Closed -= new EventHandler(OnPageClosed);
            holder.DoubleClicked -= new EventHandler(OnPageDoubleClicked);
            holder.PageActived -= new EventHandler(OnPageActived);
            _pages.RemoveAt(index);
            if (object.ReferenceEquals(_hover, holder))
                _hover = null;
            _frontIndex = -1;
            if (newIndex >= 0 && newIndex < _pages.Count)
                SetFrontPage(newIndex);
            AdjustLayout();
            if (_frontIndex >= 0)
                _owner.RaiseFrontPageChanged(_frontIndex);
        }

        /// <summary>
        /// Makes the page the front page, scrolls its tab into view and tells the header.
        /// </summary>
        public void ShowPage(int index)
        {
            if (index < 0 || index >= _pages.Count)
                return;
            SetFrontPage(index);
            AdjustLayout();
            _owner.RaiseFrontPageChanged(index);
        }

        private void SetFrontPage(int index)
        {
            for (int i = 0; i < _pages.Count; i++)
                _pages[i].IsFrontPage = i == index;
            _frontIndex = index;
            _pages[index].IsDeactived = _deactived;
            if (index < _firstVisible)
                _firstVisible = index;
            else if (_visibleCount > 0 && index >= _firstVisible + _visibleCount)
                _firstVisible = index - _visibleCount + 1;
        }

        public void Active()
        {
            _deactived = false;
            if (_frontIndex >= 0)
                _pages[_frontIndex].IsDeactived = false;
            _canvas.Invalidate();
        }

        public void Deactive()
        {
            _deactived = true;
            if (_frontIndex >= 0)
                _pages[_frontIndex].IsDeactived = true;
            _canvas.Invalidate();
        }

        #endregion

        #region Layout

        public void UpdateSchema(ThemeAdapter<MainTabTheme> theme)
        {
            _theme = theme;
            foreach (UIObject obj in AllHolders())
                obj.UpdateSchema(theme);
        }

        /// <summary>
        /// Tabs share the width left of the app image holders, each between the theme's minimum and
        /// maximum width; when even the minimum does not fit, the nav holders appear and only a
        /// window of tabs is shown. The new-page and page-list holders follow the last tab.
        /// </summary>
        public void AdjustLayout()
        {
            MainTabTheme t = _theme.AvailableElement;
            if (t == null)
                return;
            int top = t.HeaderPadding.Y;
            int height = t.HeaderHeight;
            int right = _owner.ClientSize.Width - t.AppImageHolderRightPadding - t.AppImageHolderWidth * ImageHolders;

            _fullPageHolder.X = right + t.AppImageHolderWidth * 2;
            _apartPageHolder.X = right + t.AppImageHolderWidth;
            _layoutPageHolder.X = right;
            foreach (ImageHolder ih in new ImageHolder[] { _layoutPageHolder, _apartPageHolder, _fullPageHolder })
            {
                ih.Y = top;
                ih.Height = height;
            }
            right -= t.AppImageHolderLeftPadding + t.NewPageHolderWidth + t.PageListHolderWidth;

            int left = t.HeaderPadding.Width;
            int count = _pages.Count;
            int width = count > 0 ? (right - left) / count : 0;
            bool overflow = count > 0 && width < t.PageHolderMinWidth;
            _leftHolder.IsVisible = overflow;
            _rightHolder.IsVisible = overflow;
            if (overflow)
            {
                _leftHolder.Location = new Point(left, top);
                _leftHolder.Height = height;
                left += t.NavHolderWidth;
                right -= t.NavHolderWidth;
                width = t.PageHolderMinWidth;
            }
            width = Math.Min(width, t.PageHolderMaxWidth);

            int visible = overflow ? Math.Max(1, (right - left) / Math.Max(1, width)) : count;
            _visibleCount = visible;
            _firstVisible = Math.Max(0, Math.Min(_firstVisible, count - visible));
            int x = left;
            for (int i = 0; i < count; i++)
            {
                PageHolder h = _pages[i];
                bool shown = i >= _firstVisible && i < _firstVisible + visible;
                if (h.IsVisible != shown)
                    h.IsVisible = shown;
                if (!shown)
                    continue;
                h.Location = new Point(x, top);
                if (h.Width != width)
                    h.Width = width;
                x += width;
            }
            if (overflow)
            {
                _rightHolder.Location = new Point(x, top);
                _rightHolder.Height = height;
                x += t.NavHolderWidth;
                _leftHolder.IsEnabled = _firstVisible > 0;
                _rightHolder.IsEnabled = _firstVisible + visible < count;
            }
            _newPageHolder.Location = new Point(x, top);
            _newPageHolder.Height = height;
            x += t.NewPageHolderWidth;
            _pageListHolder.Location = new Point(x, top);
            _pageListHolder.Height = height;
            _canvas.Invalidate();
        }

        private IEnumerable<UIObject> AllHolders()
        {
            yield return _layoutPageHolder;
            yield return _apartPageHolder;
            yield return _fullPageHolder;
            yield return _leftHolder;
            yield return _rightHolder;
            yield return _newPageHolder;
            yield return _pageListHolder;
            foreach (PageHolder h in _pages)
                yield return h;
        }

        private UIObject HitTest(Point p)
        {
            foreach (UIObject obj in AllHolders())
            {
                if (obj.IsVisible && obj.Contains(p))
                    return obj;
            }
            return null;
        }

        #endregion

        #region Header events

        /// <summary>
        /// Background first, then every holder, the front tab last so it overlaps its neighbours.
        /// </summary>
        public void OnPaint(PaintEventArgs e)
        {
            MainTabTheme t = _theme.AvailableElement;
            if (t == null)
                return;
            Image l = _theme.GetImage(t.HeaderBgImageL);
            Image m = _theme.GetImage(t.HeaderBgImageM);
            Image r = _theme.GetImage(t.HeaderBgImageR);
            if (l != null && m != null && r != null)
                UIPaintHelper.DrawRect(e.Graphics, _owner.ClientRectangle, e.ClipRectangle, l, m, r);
            foreach (UIObject obj in AllHolders())
            {
                if (obj.IsVisible && obj.IntersectsWith(e.ClipRectangle) && !IsFront(obj))
                    obj.Paint(e);
            }
            if (_frontIndex >= 0 && _pages[_frontIndex].IsVisible)
                _pages[_frontIndex].Paint(e);
        }

        private bool IsFront(UIObject obj)
        {
            return _frontIndex >= 0 && object.ReferenceEquals(obj, _pages[_frontIndex]);
        }

        public void OnClick()
        {
            if (_hover != null)
                _hover.Click();
        }

        public void OnDoubleClick()
        {
            if (_hover != null)
                _hover.DoubleClick();
        }

        public void OnMouseClick(MouseEventArgs e)
        {
            UIObject hit = HitTest(e.Location);
            if (e.Button == MouseButtons.Right)
            {
                _owner.RaisePopupContextMenu(e.Location, _pages.IndexOf(hit as PageHolder));
                return;
            }
            if (hit != null)
                hit.MouseClick(e);
        }

        public void OnMouseDoubleClick(MouseEventArgs e)
        {
            UIObject hit = HitTest(e.Location);
            if (hit != null)
                hit.MouseDoubleClick(e);
        }

        public void OnMouseDown(MouseEventArgs e)
        {
            UIObject hit = HitTest(e.Location);
            if (hit == null)
                return;
            hit.MouseDown(e);
            _dragHolder = e.Button == MouseButtons.Left ? hit as PageHolder : null;
            _dragStart = e.Location;
        }

        /// <summary>
        /// Tracks the holder under the mouse; dragging a tab past the system drag size starts a
        /// drag that moves the page where it is dropped.
        /// </summary>
        public void OnMouseMove(MouseEventArgs e)
        {
            UIObject hit = HitTest(e.Location);
            if (!object.ReferenceEquals(hit, _hover))
            {
                if (_hover != null)
                    _hover.MouseLeave();
                _hover = hit;
                if (_hover != null)
                    _hover.MouseEnter();
            }
            if (_hover != null)
                _hover.MouseMove(e);

            if (_dragHolder != null && (e.Button & MouseButtons.Left) != 0)
            {
                Size drag = SystemInformation.DragSize;
                if (Math.Abs(e.X - _dragStart.X) > drag.Width || Math.Abs(e.Y - _dragStart.Y) > drag.Height)
                {
                    PageHolder holder = _dragHolder;
                    _dragHolder = null;
                    _canvas.DoDragDrop(holder, DragDropEffects.Move);
                }
            }
        }

        public void OnMouseUp(MouseEventArgs e)
        {
            _dragHolder = null;
            UIObject hit = HitTest(e.Location);
            if (hit != null)
                hit.MouseUp(e);
        }

        public void OnMouseWheel(MouseEventArgs e)
        {
            if (!_leftHolder.IsVisible)
                return;
            if (e.Delta > 0)
                OnScrollLeft();
            else
                OnScrollRight();
        }

        public void OnMouseEnter()
        {
        }

        public void OnMouseHover()
        {
            if (_hover != null)
                _hover.MouseHover();
        }

        public void OnMouseLeave()
        {
            if (_hover != null)
                _hover.MouseLeave();
            _hover = null;
        }

        public void OnResize()
        {
            AdjustLayout();
        }

        public void OnEnter()
        {
            if (_frontIndex >= 0)
                _pages[_frontIndex].Enter();
        }

        public void OnLeave()
        {
            if (_frontIndex >= 0)
                _pages[_frontIndex].Leave();
        }

        public void OnGotFocus()
        {
            if (_frontIndex >= 0)
                _pages[_frontIndex].GotFocus();
        }

        public void OnLostFocus()
        {
            if (_frontIndex >= 0)
                _pages[_frontIndex].LostFocus();
        }

        public void OnKeyDown(KeyEventArgs e)
        {
            if (_frontIndex >= 0)
                _pages[_frontIndex].KeyDown(e);
        }

        public void OnKeyUp(KeyEventArgs e)
        {
            if (_frontIndex >= 0)
                _pages[_frontIndex].KeyUp(e);
        }

        public void OnKeyPress(KeyPressEventArgs e)
        {
            if (_frontIndex >= 0)
                _pages[_frontIndex].KeyPress(e);
        }

        public void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            if (_frontIndex >= 0)
                _pages[_frontIndex].PreviewKeyDown(e);
        }

        public void OnDragEnter(DragEventArgs e)
        {
            OnDragOver(e);
        }

        public void OnDragOver(DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(typeof(PageHolder)) ? DragDropEffects.Move : DragDropEffects.None;
        }

        public void OnDragLeave()
        {
        }

        /// <summary>
        /// A dropped tab lands before the tab under the drop point (after the last one when dropped
        /// past it), the same rule SplittedTabBody.MovePageTo follows.
        /// </summary>
        public void OnDragDrop(DragEventArgs e)
        {
            PageHolder holder = e.Data.GetData(typeof(PageHolder)) as PageHolder;
            int src = _pages.IndexOf(holder);
            if (src < 0)
                return;
            Point p = _owner.PointToClient(new Point(e.X, e.Y));
            int target = _pages.Count;
            for (int i = 0; i < _pages.Count; i++)
            {
                if (_pages[i].IsVisible && p.X < _pages[i].Rectangle.X + _pages[i].Width / 2)
                {
                    target = i;
                    break;
                }
            }
            if (target == src || target == src + 1)
                return;
            _owner.MovePageTo(src, target);
            int real = src < target ? target - 1 : target;
            _pages.RemoveAt(src);
            _pages.Insert(real, holder);
            for (int i = 0; i < _pages.Count; i++)
            {
                if (_pages[i].IsFrontPage)
                    _frontIndex = i;
            }
            AdjustLayout();
            _owner.RaisePageMoved(real);
        }

        public void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            e.UseDefaultCursors = true;
        }

        #endregion

        #region Holder events

        private void OnPageClicked(object sender, EventArgs e)
        {
            int index = _pages.IndexOf((PageHolder)sender);
            if (index != _frontIndex)
                ShowPage(index);
        }

        private void OnPageClosed(object sender, EventArgs e)
        {
            _owner.RaisePageClosed(_pages.IndexOf((PageHolder)sender));
        }

        private void OnPageDoubleClicked(object sender, EventArgs e)
        {
            _owner.RaisePageDoubleClicked(_pages.IndexOf((PageHolder)sender));
        }

        private void OnPageActived(object sender, EventArgs e)
        {
            _owner.Active();
        }

        private void OnScrollLeft()
        {
            if (_firstVisible <= 0)
                return;
            _firstVisible--;
            AdjustLayout();
        }

        private void OnScrollRight()
        {
            _firstVisible++;
            AdjustLayout();
        }

        private void OnPageListClicked(object sender, EventArgs e)
        {
            _owner.ShowPageList(new Point(_pageListHolder.X, _pageListHolder.Rectangle.Bottom));
        }

        private void OnPageListMouseEnter(object sender, EventArgs e)
        {
            _owner.RaisePageListMouseEnter();
        }

        private void OnPageListMouseLeave(object sender, EventArgs e)
        {
            _owner.RaisePageListMouseLeave();
        }

        private void OnNewPageClicked(object sender, EventArgs e)
        {
            _owner.RaiseNewPage();
        }

        private void OnLayoutPageClicked(object sender, EventArgs e)
        {
            _owner.RaiseLayoutPage();
        }

        private void OnApartPageClicked(object sender, EventArgs e)
        {
            _owner.RaiseApartPage();
        }

        private void OnFullPageClicked(object sender, EventArgs e)
        {
            _owner.RaiseFullPage();
        }

        #endregion
    }
}
