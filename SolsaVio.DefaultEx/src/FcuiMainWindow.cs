using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// The browser's main window (theme type "main-window"). It owns the title bar and the vertical
    /// main toolbar; the browser tool strip goes into the title bar, the tool strip named
    /// "main-toolbar" into the main toolbar, and every other child (menu, favourites bar, body) is
    /// placed by the theme like any window child. The bars are docked by the theme; they are
    /// stacked main toolbar, title bar, menu, favourites bar, then the rest, so hiding one closes
    /// the gap.
    /// </summary>
    public class FcuiMainWindow : FcuiBaseForm, IMainWindow, IControl
    {
        private const string MainToolStripName = "main-toolbar";

        private FcuiTitleBar _titleBar;
        private FcuiMainToolbar _mainToolbar;
        private MenuStrip _mainMenu;
        private Control _favBar;

        private bool _fullScreen;
        private FormWindowState _stateBeforeFullScreen = FormWindowState.Normal;
        private Rectangle _boundsBeforeFullScreen;
        private bool _isInToolView;
        private Rectangle _boundsBeforeToolView;
        private FormWindowState _lastState = FormWindowState.Normal;

        public event EventHandler FullScreenStateChanged;
        public event EventHandler<CancelEventArgs> OpenHolder;
        public event EventHandler<CancelEventArgs> CloseHolder;

        public FcuiMainWindow(IThemeManager themeMgr, string name)
            : base(themeMgr, "main-window", name)
        {
            _titleBar = new FcuiTitleBar("main-title-bar");
            _mainToolbar = new FcuiMainToolbar("main-tool-bar");
            _layoutManager.AddControl(_titleBar);
            _layoutManager.AddControl(_mainToolbar);
        }

        /// <summary>
        /// Routes each child to the part of the window that hosts it.
        /// </summary>
        public override void AddChild(IControl control)
        {
            if (control is IBrowserToolStrip)
            {
                _titleBar.AddBrowserToolBar((Control)control);
                return;
            }
            if (control is FcuiToolStrip && control.Name == MainToolStripName)
            {
                _mainToolbar.SetToolStrip((FcuiToolStrip)control);
                return;
            }
            if (control is MenuStrip)
                _mainMenu = (MenuStrip)control;
            else if (control is ToolStrip)
                _favBar = (Control)control;
            base.AddChild(control);
        }

        public void SetTheme()
        {
            SetThemeInternal();
        }

        protected override void UpdateThemeFromBoth()
        {
            base.UpdateThemeFromBoth();
            ArrangeBars();
        }

        protected override void UpdateThemeFromTheme(WindowTheme wt)
        {
            base.UpdateThemeFromTheme(wt);
            ArrangeBars();
        }

        /// <summary>
        /// Docking takes the last child first, so the bars are sent to the back in reverse order.
        /// </summary>
        private void ArrangeBars()
        {
            Control[] bars = new Control[] { _favBar, _mainMenu, _titleBar, _mainToolbar };
            foreach (Control c in bars)
            {
                if (c != null && c.Parent == this)
                    c.SendToBack();
            }
        }

        /// <summary>
        /// A bar brought to the front (the browser does so with its menu once the window shows)
        /// would be docked after the body and cover its top: the bars go back in place first.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (!BarsInPlace())
            {
                SuspendLayout();
                ArrangeBars();
                ResumeLayout(false);
            }
            base.OnLayout(levent);
        }

        private bool BarsInPlace()
        {
            Control[] bars = new Control[] { _favBar, _mainMenu, _titleBar, _mainToolbar };
            int next = Controls.Count;
            for (int i = bars.Length - 1; i >= 0; i--)
            {
                if (bars[i] != null && bars[i].Parent == this && Controls.GetChildIndex(bars[i]) != --next)
                    return false;
            }
            return true;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _titleBar.Text = Text;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (WindowState != FormWindowState.Minimized)
                _lastState = WindowState;
        }

        #region IMainWindow

        public bool FullScreen
        {
            get { return _fullScreen; }
            set
            {
                if (_fullScreen == value)
                    return;
                _fullScreen = value;
                if (_fullScreen)
                {
                    _stateBeforeFullScreen = WindowState;
                    _boundsBeforeFullScreen = Bounds;
                    WindowState = FormWindowState.Normal;
                    Bounds = Screen.FromControl(this).Bounds;
                }
                else
                {
                    Bounds = _boundsBeforeFullScreen;
                    WindowState = _stateBeforeFullScreen;
                }
                if (FullScreenStateChanged != null)
                    FullScreenStateChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// In tool view the window shrinks to the main toolbar (plus the theme's
        /// "tool-view-margin"), keeping its right edge; leaving it restores the bounds.
        /// </summary>
        public bool IsInToolView
        {
            get { return _isInToolView; }
            set
            {
                if (_isInToolView == value)
                    return;
                _isInToolView = value;
                _mainToolbar.ToolViewMode = value;
                if (_isInToolView)
                {
                    WindowState = FormWindowState.Normal;
                    _boundsBeforeToolView = Bounds;
                    Rectangle m = Rectangle.Empty;
                    MainWindowTheme mwt = _theme.AvailableElement as MainWindowTheme;
                    if (mwt != null)
                        m = mwt.ToolViewMargin;
                    int width = _mainToolbar.Width + m.X + m.Width;
                    Bounds = new Rectangle(Right - width, Top, width, Height);
                }
                else
                {
                    Bounds = _boundsBeforeToolView;
                }
            }
        }

        /// <summary>
        /// Brings the window back from tool view to its full size.
        /// </summary>
        public void StretchWindow()
        {
            IsInToolView = false;
        }

        /// <summary>
        /// Starts moving the window with the cursor; the title bar calls it while dragged.
        /// </summary>
        public void BeginToMoveWindow()
        {
            if (WindowState == FormWindowState.Normal && !_fullScreen)
                StartDrag(false);
        }

        /// <summary>
        /// Returns a minimised window to the state it had before (normal or maximised).
        /// </summary>
        public void RestoreWindowState()
        {
            WindowState = _lastState;
        }

        public void ShowHideMainMenu(bool bShow)
        {
            if (_mainMenu != null)
                _mainMenu.Visible = bShow;
        }

        public void ShowHideFavBar(bool bShow)
        {
            if (_favBar != null)
                _favBar.Visible = bShow;
        }

        IMenuStrip IMainWindow.MainMenuStrip
        {
            get { return (IMenuStrip)base.MainMenuStrip; }
            set { base.MainMenuStrip = (MenuStrip)value; }
        }

        IMainMenu IMainWindow.Menu
        {
            get { return (IMainMenu)base.Menu; }
            set { base.Menu = (MainMenu)value; }
        }

        void IMainWindow.AddOwnedForm(IControl ownedForm)
        {
            base.AddOwnedForm((Form)ownedForm);
        }

        void IMainWindow.RemoveOwnedForm(IControl ownedForm)
        {
            base.RemoveOwnedForm((Form)ownedForm);
        }

        #endregion

        #region IControl

        IContextMenu IControl.ContextMenu
        {
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as ContextMenu; }
        }

        IContextMenuStrip IControl.ContextMenuStrip
        {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as ContextMenuStrip; }
        }

        IControl IControl.Parent
        {
            get { return base.Parent as IControl; }
            set { base.Parent = value as Control; }
        }

        IControl IControl.TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }

        IList IControl.Controls
        {
            get { return base.Controls; }
        }

        public object GetControlObj()
        {
            return this;
        }

        #endregion
    }
}
