/*
 * Keeps a strip of tab headers in step with a separate SplittedTabBody that holds the page
 * contents. Pages are added to and removed from the body first and then from TabHeaderLayout as
 * PageHolder objects, so a header index and a body index name the same page. Mouse, keyboard,
 * focus, drag and resize events are handed to the layout, then the canvas is updated, and any
 * exception is written to the trace output and swallowed. The internal Raise methods show the
 * chosen body page where needed and fire the public events, and theme data sizes and places the
 * header buttons on load and again on each UpdateTheme or UpdateSchema.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// 按钮方式显示的可拆分TabHeader，（类似USB ）
    /// </summary>
    public partial class SplittedTabHeader : UserControl, IThemedControl, IMainTabControl, IControl
    {
        /// <summary>
        /// Holds the page contents; the order of its SortedControls list is the page order that
        /// every index in this class refers to.
        /// </summary>
        SplittedTabBody _body;
        /// <summary>
        /// Drawing surface shared by the layout and every PageHolder; most handlers call its Update
        /// after the layout has changed state.
        /// </summary>
        TabHeaderCanvas _canvas;
        /// <summary>
        /// Owns the page holders and the button holders and turns input on the header into state
        /// changes and event calls.
        /// </summary>
        TabHeaderLayout _layout;

        /// <summary>
        /// Theme adapter for the "main-tab" element, shared with the layout and with each
        /// PageHolder created in AddPage.
        /// </summary>
        ThemeAdapter<MainTabTheme> _theme;
        public ThemeAdapter<MainTabTheme> Theme
        {
            get { return _theme; }
        }

        /// <summary>
        /// Counted from the body, not the layout; the two counts agree as long as pages only come
        /// and go through AddPage, RemovePage and DetachPage.
        /// </summary>
        public int PageCount
        {
            get { return _body.SortedControls.Count; }
        }

        public IControl TabBody
        {
            get { return _body; }
        }


        #region event

        /// <summary>
        /// Fired through the internal Raise methods below, except PageActived, which OnMouseClick
        /// and Active fire directly.
        /// </summary>
        public event EventHandler NewPage;
        public event EventHandler<TabPageEventArgs> FrontPageChanged;
        public event EventHandler<TabPageEventArgs> PageActived;
        public event EventHandler<TabPageEventArgs> PageClosed;
        public event EventHandler<TabPageEventArgs> PageMoved;
        public event EventHandler<TabPageEventArgs> PageDoubleClicked;
        public event EventHandler<MainTabPageContextMenuEventArgs> PopupContextMenu;
        public event EventHandler PageApart;
        public event EventHandler PageFull;
        public event EventHandler PageList;
        public event EventHandler PageListMouseEnter;
        public event EventHandler PageListMouseLeave;


        #endregion    //  event

        /// <summary>
        /// The canvas must exist before the layout, and the theme adapter before both the layout
        /// and any page holder, because the layout is built from them.
        /// </summary>
        public SplittedTabHeader(String name)
        {
            InitializeComponent();
            _canvas = new TabHeaderCanvas(this);
            _theme = new ThemeAdapter<MainTabTheme>("main-tab");
            _layout = new TabHeaderLayout(this, _canvas, _theme);

            // The body is filled into its host area; AddPage sets Dock again after every
            // insertion.
            _body = new SplittedTabBody();
            _body.Dock = DockStyle.Fill;

            // Set after InitializeComponent so the given name replaces the one the designer part
            // assigns.
            this.Name = name;
        }


        #region Tabs

        /// <summary>
        /// Inserts the page into the body and a matching PageHolder into the layout at the same
        /// index, so both lists stay parallel; show is passed to both so they agree on whether the
        /// new page comes to the front.
        /// </summary>
        public void AddPage(int index, IMainTabPage page,bool show)
        {
            _body.Add(index, page,show);
            PageHolder holder = new PageHolder(_canvas, page, _theme);
            _layout.AddPageHolder(index, holder,show);
            _body.Dock = DockStyle.Fill;
            _layout.Active();
            _canvas.Update();
        }


        /// <summary>
        /// Appends at the end, using the layout count as the index, without bringing the page to
        /// the front.
        /// </summary>
        public void AddPage(IMainTabPage page)
        {

            AddPage(_layout.PageCount, page,false);
        }


        /// <summary>
        /// Returns whatever the body's SortedControls yields; its order matches the header order.
        /// </summary>
        public List<IMainTabPage> GetPages()
        {

            return _body.SortedControls;
        }

        /// <summary>
        /// No range check here; an index outside the list fails in the list indexer.
        /// </summary>
        public IMainTabPage GetPage(int index)
        {
            return _body.SortedControls[index];
        }
        public int GetFrontPageIndex()
        {
            return _body.CurrentPageIndex;

        }

        public IMainTabPage GetFrontPage()
        {
            return _body.GetCurrentControl();
        }

        /// <summary>
        /// A page that is not found (index below zero) is ignored; otherwise it is closed and the
        /// page after it comes to the front.
        /// </summary>
        public void RemovePage(IMainTabPage page)
        {
            int index = _body.GetPageIndex(page);
            if (index < 0)
                return;

            RemovePage(index, true);
        }

        public void PageDeactive()
        {
            _layout.Deactive();
        }


        public void PageActive()
        {
            _layout.Active();
        }
        /// <summary>
        /// Removes the page from header and body without closing its content, and brings the page
        /// before it to the front; an unknown page is ignored.
        /// </summary>
        public void DetachPage(IMainTabPage page)
        {
            int index = _body.GetPageIndex(page);
            if (index < 0)
                return;


            DetachPage(index, false);

        }

        public void DetachPage(int index, bool showNext)
        {
            RemovePage(index, showNext, false);
        }

        public void RemovePage(int index, bool showNext)
        {
            RemovePage(index, showNext,true );
            
        }

        /// <summary>
        /// Removes the body entry first, then picks the page to show next from the old count, and
        /// only then removes the header holder, passing it both the removed index and the new front
        /// index.
        /// </summary>
        private void RemovePage(int index, bool showNext, bool closeBody)
        {
            // Read before any removal, so this is the count including the page being removed.
            int pageCount = _layout.PageCount;
            _body.Remove(index, closeBody);
            int newIndex = index;
            if (showNext)
            {
                
                // The assignment inside the test turns pageCount into the count after removal; for
                // 5 pages and index 4 it becomes 4, so newIndex drops to 3, while for index 2 it
                // stays 2, which is the page that followed the removed one.
                if (newIndex >= (pageCount = pageCount - 1))
                {
                    newIndex = pageCount - 1;
                }
            }
            else
            {
                // Moves to the previous page; for 5 pages, removing index 3 shows new index 2, and
                // removing index 0 keeps 0, which is the old second page.
                if (newIndex > 0)
                {
                    --newIndex;
                }
                // Here pageCount is still the old count, so for a single page index 0 becomes -1
                // and nothing is shown.
                if (newIndex >= pageCount - 1)
                    newIndex = pageCount - 2;
            }


            // A newIndex of -1 means no page is left, so the body is not asked to show anything.
            if (newIndex >= 0)
            {
                _body.Show(newIndex);
            }
            _layout.RemovePageHolder(index, newIndex);
            _layout.Active();
            _canvas.Update();
        }

        /// <summary>
        /// Only the layout is asked to show the page; the body follows through
        /// RaiseFrontPageChanged if the layout calls it.
        /// </summary>
        public void ShowPage(int index)
        {
            _layout.ShowPage(index);
            _canvas.Update();
        }

        /// <summary>
        /// Places a navigation or button holder at the theme's left header padding and gives it the
        /// full header height; width is set by the caller.
        /// </summary>
        private void SetPadding(UIObject obj, ThemeAdapter<MainTabTheme> theme)
        {
            obj.X = theme.AvailableElement.HeaderPadding.Width;
            obj.Height = theme.AvailableElement.HeaderHeight;
        }

        #endregion

        #region event handler




        /// <summary>
        /// Runs once when the control loads and sizes the header buttons from the theme and the
        /// current client width; OnResize and AdjustLayout reposition them later.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            try
            {
                this.DoubleBuffered = true;
                _layout.LayoutPageHolder.Initialize(_theme);
                // The three right-hand buttons sit from the right edge leftward; with width 409,
                // right padding 10, button width 20 and ImageHolderCount 3, this button gets X
                // 339, ApartPageHolder 359 and FullPageHolder 379.
                _layout.LayoutPageHolder.X = this.ClientRectangle.Width - _theme.AvailableElement.AppImageHolderRightPadding - _theme.AvailableElement.AppImageHolderWidth * _layout.ImageHolderCount;
                _layout.LayoutPageHolder.Height = _theme.AvailableElement.HeaderHeight;

                _layout.ApartPageHolder.Initialize(_theme);
                _layout.ApartPageHolder.X = this.ClientRectangle.Width - _theme.AvailableElement.AppImageHolderRightPadding - _theme.AvailableElement.AppImageHolderWidth * (_layout.ImageHolderCount - 1);
                _layout.ApartPageHolder.Height = _theme.AvailableElement.HeaderHeight;


                _layout.FullPageHolder.Initialize(_theme);
                _layout.FullPageHolder.Initialize(_theme);
                _layout.FullPageHolder.X = this.ClientRectangle.Width - _theme.AvailableElement.AppImageHolderRightPadding - _theme.AvailableElement.AppImageHolderWidth * (_layout.ImageHolderCount - 2);
                _layout.FullPageHolder.Height = _theme.AvailableElement.HeaderHeight;

                // The push image is used as the normal image and the plain arrow image as the
                // disabled one; both arrows start enabled.
                _layout.LeftHolder.Image = _theme.GetImage(_theme.AvailableElement.NavHolderImageLeftPush);
                _layout.LeftHolder.ImageDisabled = _theme.GetImage(_theme.AvailableElement.NavHolderImageLeft);
                _layout.LeftHolder.ImageHover = _theme.GetImage(_theme.AvailableElement.NavHolderImageLeftHover);
                _layout.LeftHolder.Width = _theme.AvailableElement.NavHolderWidth;
                SetPadding(_layout.LeftHolder, _theme);
                _layout.LeftHolder.IsEnabled = true;

                _layout.RightHolder.Image = _theme.GetImage(_theme.AvailableElement.NavHolderImageRightPush);
                _layout.RightHolder.ImageDisabled = _theme.GetImage(_theme.AvailableElement.NavHolderImageRight);
                _layout.RightHolder.ImageHover = _theme.GetImage(_theme.AvailableElement.NavHolderImageRightHover);
                _layout.RightHolder.Width = _theme.AvailableElement.NavHolderWidth;
                SetPadding(_layout.RightHolder, _theme);
                _layout.RightHolder.IsEnabled = true;

                _layout.PageListHolder.Image = _theme.GetImage(_theme.AvailableElement.PageListHodlerImage);
                _layout.PageListHolder.ImageHover = _theme.GetImage(_theme.AvailableElement.PageListHodlerImageHover);
                _layout.PageListHolder.Width = _theme.AvailableElement.PageListHolderWidth;
                SetPadding(_layout.PageListHolder, _theme);

                _layout.NewPageHolder.Image = _theme.GetImage(_theme.AvailableElement.NewPageHolderImage);
                _layout.NewPageHolder.ImageHover = _theme.GetImage(_theme.AvailableElement.NewPageHolderImageHover);
                _layout.NewPageHolder.Width = _theme.AvailableElement.NewPageHolderWidth;
                SetPadding(_layout.NewPageHolder, _theme);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }

        }

        /// <summary>
        /// Painting is left to the layout alone; no canvas update is made here.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            try
            {
                _layout.OnPaint(e);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }


        /// <summary>
        /// After the layout handles the click it is activated again and the canvas redrawn, the
        /// same pair of calls AddPage and RemovePage end with.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            try
            {
                _layout.OnClick();
                _layout.Active();
                _canvas.Update();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            try
            {
                _layout.OnDoubleClick();
                _layout.Active();
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnDoubleClick" + ex.Message);
            }
        }

        private void OnEnter(object sender, EventArgs e)
        {
            try
            {
                _layout.OnEnter();
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnEnter" + ex.Message);
            }
        }

        private void OnGotFocus(object sender, EventArgs e)
        {
            try
            {
                _layout.OnGotFocus();
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnGotFocus" + ex.Message);
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                _layout.OnKeyDown(e);
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnKeyDown" + ex.Message);
            }
        }

        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                _layout.OnKeyPress(e);
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnKeyPress" + ex.Message);
            }
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                _layout.OnKeyUp(e);
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnKeyUp" + ex.Message);
            }
        }

        private void OnLeave(object sender, EventArgs e)
        {
            try
            {
                _layout.OnLeave();
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnLeave" + ex.Message);
            }
        }

        private void OnLostFocus(object sender, EventArgs e)
        {
            try
            {
                _layout.OnLostFocus();
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnLostFocus" + ex.Message);
            }
        }

        /// <summary>
        /// PageActived is fired with the body's current index before the layout sees the click, so
        /// the index is the front page as it was before this click is handled.
        /// </summary>
        private void OnMouseClick(object sender, MouseEventArgs e)
        {
            try
            {


                if (PageActived != null)
                {
                    PageActived.Invoke(this, new TabPageEventArgs(_body.CurrentPageIndex));
                }
                _layout.OnMouseClick(e);
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnMouseClick" + ex.Message);
            }
        }

        private void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                _layout.OnMouseDoubleClick(e);
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnMouseDoubleClick" + ex.Message);
            }
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                _layout.OnMouseDown(e);
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnMouseDown" + ex.Message);
            }
        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            try
            {
                _layout.OnMouseEnter();
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnMouseEnter" + ex.Message);
            }
        }

        private void OnMouseHover(object sender, EventArgs e)
        {
            try
            {
                _layout.OnMouseHover();
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnMouseHover" + ex.Message);
            }
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            try
            {
                _layout.OnMouseLeave();
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnMouseLeave" + ex.Message);
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                _layout.OnMouseMove(e);
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnMouseMove" + ex.Message);
            }
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                _layout.OnMouseUp(e);
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnMouseUp" + ex.Message);
            }
        }

        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                _layout.OnMouseWheel(e);
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnMouseWheel" + ex.Message);
            }
        }

        /// <summary>
        /// Unlike the other input handlers, no canvas update follows here.
        /// </summary>
        private void OnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                _layout.OnPreviewKeyDown(e);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnPreviewKeyDown" + ex.Message);
            }
        }

        /// <summary>
        /// The layout repositions its holders for the new size before the canvas redraws.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            try
            {
                _layout.OnResize();
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnResize" + ex.Message);
            }
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            try
            {
                _layout.OnDragOver(e);
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnDragOver" + ex.Message);
            }
        }

        private void OnDragEnter(object sender, DragEventArgs e)
        {
            try
            {
                _layout.OnDragEnter(e);
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnDragEnter" + ex.Message);
            }
        }

        private void OnDragLeave(object sender, EventArgs e)
        {
            try
            {
                _layout.OnDragLeave();
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnDragLeave" + ex.Message);
            }
        }

        private void OnDragDrop(object sender, DragEventArgs e)
        {
            try
            {
                _layout.OnDragDrop(e);
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnDragDrop" + ex.Message);
            }
        }

        private void OnGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            try
            {
                _layout.OnGiveFeedback(e);
                _canvas.Update();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SplittedTabHeaderOnGiveFeedback" + ex.Message);
            }
        }

        #endregion  //  envet handler

        #region raise event factory

        /// <summary>
        /// Swaps or moves entries in the body only; the header side is not touched by these two
        /// methods.
        /// </summary>
        internal void SwitchBody(int indexSrc, int indexTarget)
        {
            _body.SwitchBody(indexSrc, indexTarget);

        }


        internal void MovePageTo(int indexSrc, int indexTarget)
        {

            _body.MovePageTo(indexSrc, indexTarget);
        }

        /// <summary>
        /// Builds a new context menu listing every page in header order, with its image and title,
        /// the front page in bold, and shows it at pos relative to this control.
        /// </summary>
        internal void ShowPageList(Point pos)
        {
            ContextMenuStrip cms = new ContextMenuStrip();


            ContextMenuRenderer renderer = new ContextMenuRenderer();
            // Background image and line colour come from UpdateSchema, so they are set only once a
            // theme has been applied.
            renderer.ItemBgImage = _menuItemBg;
            renderer.MenuItemBgLineColor = new Pen(_menuItemBgLineColor);
            cms.Renderer = renderer;

            Graphics g = cms.CreateGraphics();
            SizeF size = SizeF.Empty;

            // Loops over the layout count but indexes the body list, which relies on both holding
            // the same number of pages.
            for (int i = 0; i < _layout.PageCount; ++i)
            {
                var page = _body.SortedControls[i];
                var title = page.Title;

                // Titles wider than 360 pixels in the default font are shortened: prefixes from
                // two characters up get "..." appended, and the longest one that still fits is
                // kept; if even the two-character form is too wide the full title stays.
                if (g.MeasureString(title, Control.DefaultFont).Width > 360)
                {
                    for (int j = 2; j <= page.Title.Length; j++)
                    {
                        var tmp = page.Title.Substring(0, j) + "...";
                        size = g.MeasureString(tmp, Control.DefaultFont);
                        if (size.Width > 360)
                            break;
                        title = tmp;
                    }

                }
                ToolStripItem item = cms.Items.Add(title);
                item.Image = page.Image;
                // The page itself is stored in Tag so OnPageListMenuClick can find its current
                // index when the item is picked.
                item.Tag = page;
                item.Click += new EventHandler(OnPageListMenuClick);

                if (_layout.GetPageHolder(i).IsFrontPage)
                    item.Font = new Font(item.Font, FontStyle.Bold);
            }

            cms.Show(this, pos);
        }

        internal void RaiseNewPage()
        {
            if (NewPage != null)
            {
                NewPage.Invoke(this, EventArgs.Empty);
            }
        }

        internal void RaiseFullPage()
        {
            if (PageFull != null)
            {
                PageFull.Invoke(this, EventArgs.Empty);
            }
        }

        internal void RaiseApartPage()
        {
            if (PageApart != null)
            {
                PageApart.Invoke(this, EventArgs.Empty);
            }
        }

        internal void RaiseLayoutPage()
        {
            if (PageList != null)
            {
                PageList.Invoke(this, EventArgs.Empty);
            }
        }
        internal void RaisePageListMouseEnter()
        {
            if (PageListMouseEnter != null)
            {
                PageListMouseEnter.Invoke(this, EventArgs.Empty);
            }
        }

        internal void RaisePageListMouseLeave()
        {
            if (PageListMouseLeave != null)
            {
                PageListMouseLeave.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The body shows the page before handlers run, so a handler calling GetFrontPage already
        /// sees the new front page.
        /// </summary>
        internal void RaiseFrontPageChanged(int pageIndex)
        {
            _body.Show(pageIndex);
            if (FrontPageChanged != null)
            {
                FrontPageChanged.Invoke(this, new TabPageEventArgs(pageIndex));
            }
        }
        /// <summary>
        /// Shows the page at pageIndex in the body, fires PageClosed, then activates the layout
        /// again.
        /// </summary>
        internal void RaisePageClosed(int pageIndex)
        {
            _body.Show(pageIndex);
            if (PageClosed != null)
            {
                PageClosed.Invoke(this, new TabPageEventArgs(pageIndex));
            }
            _layout.Active();
        }

        internal void RaisePageMoved(int pageIndex)
        {
            if (PageMoved != null)
            {
                PageMoved.Invoke(this, new TabPageEventArgs(pageIndex));
            }
        }

        internal void RaisePageDoubleClicked(int index)
        {
            if (PageDoubleClicked != null)
            {
                PageDoubleClicked.Invoke(this, new TabPageEventArgs(index));
            }
        }

        /// <summary>
        /// An index outside the body's control count is reported as -1, so handlers can tell a
        /// click on no page from a click on a page.
        /// </summary>
        internal void RaisePopupContextMenu(Point pos, int pageIndex)
        {

            if (pageIndex < 0 || pageIndex >= _body.Controls.Count)
            {
                pageIndex = -1;
            }
            if (PopupContextMenu != null)
            {
                PopupContextMenu.Invoke(this, new MainTabPageContextMenuEventArgs(pageIndex, pos));
            }
        }

        /// <summary>
        /// Fires PageActived with null event data, unlike OnMouseClick, which passes the current
        /// index.
        /// </summary>
        internal void Active()
        {
            if (PageActived != null)
            {
                PageActived.Invoke(this, null);
            }
        }

        # endregion  //    raise event factory

        #region Page list popup menu events

        /// <summary>
        /// Looks the page up by reference in the sorted list, so the index is correct even if pages
        /// moved after the menu was built.
        /// </summary>
        private void OnPageListMenuClick(object sender, EventArgs e)
        {

            IMainTabPage page = (sender as ToolStripItem).Tag as IMainTabPage;
            int index = _body.SortedControls.IndexOf(page);
            _layout.ShowPage(index);

        }

        #endregion  //   page list menu events

        /// <summary>
        /// Layout is only adjusted when the control becomes visible, not when it is hidden.
        /// </summary>
        private void OnVisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
                _layout.AdjustLayout();
        }

        #region IThemedControl  Member

        public string LayoutPath
        {
            get { return _theme.LayoutPath; }
        }

        /// <summary>
        /// Layout is suspended while the theme and schema change so the control lays out once,
        /// through PerformLayout, at the end.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            SuspendLayout();
            _theme.SetTheme(theme, parent, this);
            UpdateSchema();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Reloads theme values, rebuilds the layout's schema and positions, then invalidates and
        /// repaints at once.
        /// </summary>
        public void UpdateSchema()
        {
            _theme.UpdateSchema(this);
            // A zero in the object element means no override, so the value from the general
            // element is used instead; the line colour follows the same rule.
            _menuItemBg = _theme.GetImage(_theme.ObjElement.MenuItemBg == 0 ? _theme.Element.MenuItemBg : _theme.ObjElement.MenuItemBg);
            _menuItemBgLineColor = _theme.GetColor(_theme.ObjElement.MenuItemBgLineColor == 0 ? _theme.Element.MenuItemBgLineColor : _theme.ObjElement.MenuItemBgLineColor);

            _layout.UpdateSchema(_theme);
            _layout.AdjustLayout();

            Invalidate();
            Update();
        }
        #endregion  //  IThemedControl  Member
        //绘制Menu item背景图片
        private Image _menuItemBg;
        //绘制Menu item 背景线颜色
        private Color _menuItemBgLineColor;

        #region IControl  Member

        /// <summary>
        /// The as casts yield null when the stored menu is not of the other type, so setting an
        /// object that is not a WinForms ContextMenu clears the base menu.
        /// </summary>
        public new IContextMenu ContextMenu
        {
            get
            {
                return base.ContextMenu as IContextMenu;
            }
            set
            {
                base.ContextMenu = value as System.Windows.Forms.ContextMenu;
            }
        }

        public new IContextMenuStrip ContextMenuStrip
        {
            get
            {
                return base.ContextMenuStrip as IContextMenuStrip;
            }
            set
            {
                base.ContextMenuStrip = value as System.Windows.Forms.ContextMenuStrip;
            }
        }

        /// <summary>
        /// Exposes the base control collection through the non-generic IList interface.
        /// </summary>
        public new IList Controls
        {
            get
            {
                return base.Controls;
            }
        }

        /// <summary>
        /// Setting a parent that is not a WinForms Control sets the base parent to null.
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

        public new IControl TopLevelControl
        {
            get
            {
                return base.TopLevelControl as IControl;
            }
        }

        public object GetControlObj()
        {
            return this;
        }

        #endregion  //     IControl  Member

        /// <summary>
        /// Both state setters only forward to the matching button holder in the layout.
        /// </summary>
        public void SetFullState()
        {
            _layout.FullPageHolder.SetState();
        }

        public void SetApartState()
        {
            _layout.ApartPageHolder.SetState();
        }


        /// <summary>
        /// Forwarded to the body, which decides what to show for the given flag.
        /// </summary>
        public void ShowMicroImage(bool show)
        {
            _body.ShowLayoutBody(show);
           
        }


    }//  end class SplittedTabHeader

}//  end namespace
