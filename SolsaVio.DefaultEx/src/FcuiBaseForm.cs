using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Borderless themed window, base of FcuiCompactWindow, FcuiMessageBox and FcuiMainWindow. Its
    /// bounds, colours and frame come from the theme element of its type merged with the template
    /// object of its name; children added with AddChild are placed and themed through a
    /// LayoutManager. It follows the theme manager's ThemeChanged and SchemaChanged, draws its own
    /// frame (background image, border, caption, app image) and is moved by dragging its surface.
    /// </summary>
    public class FcuiBaseForm : Form
    {
        protected const int WM_SYSCOMMAND = 0x0112;
        protected const int SC_CLOSE = 0xF060;
        private const int ResizeGrip = 6;

        protected IThemeManager _themeMgr;
        protected ThemeAdapter<WindowTheme> _theme;
        protected LayoutManager _layoutManager;

        /// <summary>
        /// The area inside the theme's frame margin, in window coordinates; theme rectangles of
        /// the frame's parts (the close box) are placed relative to its top and right edges.
        /// </summary>
        protected Rectangle _marginRect = Rectangle.Empty;

        /// <summary>
        /// Drawn at the theme's "app-img-rect" (the message box sets its icon here).
        /// </summary>
        protected Image _appImage;

        private Rectangle _titleRect = Rectangle.Empty;
        private Rectangle _appImageRect = Rectangle.Empty;
        private Image _bgImage;
        private Color _borderColor = Color.Empty;
        private bool _enableResize = true;
        private bool _enableResizeV = true;

        // Moving and resizing follow the cursor on a timer until the left button is released, so
        // they work wherever the drag started (own surface or a child such as the title bar).
        private Timer _dragTimer;
        private Point _dragCursor;
        private Rectangle _dragBounds;
        private bool _dragResize;

        /// <summary>
        /// Raised when the window is asked to close through its close box or system menu
        /// (WM_SYSCOMMAND SC_CLOSE), not by a plain Close call.
        /// </summary>
        public event EventHandler CloseButtonClicked;

        public FcuiBaseForm(IThemeManager themeMgr, string type, string name)
        {
            _themeMgr = themeMgr;
            _theme = new ThemeAdapter<WindowTheme>(type);
            _layoutManager = new LayoutManager(this);
            Name = name;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            DoubleBuffered = true;

            _themeMgr.ThemeChanged += new EventHandler(OnThemeMgrThemeChanged);
            _themeMgr.SchemaChanged += new EventHandler(OnThemeMgrSchemaChanged);
        }

        /// <summary>
        /// Horizontal resizing by dragging the right edge.
        /// </summary>
        public bool EnableResize
        {
            get { return _enableResize; }
            set { _enableResize = value; }
        }

        /// <summary>
        /// Vertical resizing by dragging the bottom edge.
        /// </summary>
        public bool EnableResizeV
        {
            get { return _enableResizeV; }
            set { _enableResizeV = value; }
        }

        /// <summary>
        /// Registers the child with the window's layout. The first child themes the window (a
        /// message box, which its callers never SetTheme, adds its controls in its constructor);
        /// a later one is themed and shown at once. SetTheme lays every child out again. A control
        /// that is not a Windows Forms Control is ignored.
        /// </summary>
        public virtual void AddChild(IControl control)
        {
            Control c = control as Control;
            _layoutManager.AddControl(c);
            if (_theme.Theme == null)
            {
                SetThemeInternal();
            }
            else if (c != null)
            {
                IThemedControl themed = c as IThemedControl;
                if (themed != null)
                    themed.UpdateTheme(_theme.Theme, _theme.Object);
                Controls.Add(c);
            }
        }

        #region Theme

        /// <summary>
        /// Applies the theme manager's current theme to the window and its children.
        /// </summary>
        protected void SetThemeInternal()
        {
            SuspendLayout();
            _theme.SetTheme(_themeMgr.CurrentTheme, (ThemeObject)null, this);
            UpdateTheme();
            UpdateSchema();
            ResumeLayout(false);
            PerformLayout();
        }

        protected void UpdateTheme()
        {
            if (_theme.ShouldMergeTheme)
                UpdateThemeFromBoth();
            else
                UpdateThemeFromTheme(_theme.AvailableElement);
        }

        protected void UpdateSchema()
        {
            if (_theme.ShouldMergeTheme)
                UpdateSchemaFromBoth();
            else
                UpdateSchemaFromTheme(_theme.AvailableElement);
        }

        /// <summary>
        /// Frame rectangles from the object element, an unset one from the type element; then the
        /// children are laid out again.
        /// </summary>
        protected virtual void UpdateThemeFromBoth()
        {
            WindowTheme o = _theme.ObjElement;
            WindowTheme e = _theme.Element;
            SetMargin(o.Margin != Padding.Empty ? o.Margin : e.Margin);
            _titleRect = o.TitleRect != Rectangle.Empty ? o.TitleRect : e.TitleRect;
            _appImageRect = o.AppImageRect != Rectangle.Empty ? o.AppImageRect : e.AppImageRect;
            RelayoutChildren();
        }

        protected virtual void UpdateThemeFromTheme(WindowTheme wt)
        {
            SetMargin(wt.Margin);
            _titleRect = wt.TitleRect;
            _appImageRect = wt.AppImageRect;
            RelayoutChildren();
        }

        protected virtual void UpdateSchemaFromBoth()
        {
            _theme.UpdateSchema(this);
            WindowTheme o = _theme.ObjElement;
            WindowTheme e = _theme.Element;
            _bgImage = _theme.GetImage(o.bgImage != 0 ? o.bgImage : e.bgImage);
            _borderColor = _theme.GetColor(o.BorderColor != 0 ? o.BorderColor : e.BorderColor);
            _layoutManager.UpdateSchema();
            Invalidate();
        }

        protected virtual void UpdateSchemaFromTheme(WindowTheme wt)
        {
            _theme.UpdateSchema(this);
            _bgImage = _theme.GetImage(wt.bgImage);
            _borderColor = _theme.GetColor(wt.BorderColor);
            _layoutManager.UpdateSchema();
            Invalidate();
        }

        /// <summary>
        /// Rebinds the window to a newly selected theme, keeping its location.
        /// </summary>
        protected virtual void ThemeMgrThemeChanged(Theme theme)
        {
            SuspendLayout();
            _theme.SetTheme(theme, (ThemeObject)null, this, true);
            UpdateTheme();
            UpdateSchema();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Docked children keep inside the margin, so the frame stays visible.
        /// </summary>
        private void SetMargin(Padding margin)
        {
            Padding = margin;
            _marginRect = new Rectangle(margin.Left, margin.Top, Width - margin.Horizontal, Height - margin.Vertical);
        }

        private void RelayoutChildren()
        {
            _layoutManager.UpdateTheme(_theme.Theme, _theme.Object, _theme.Layouts);
            _layoutManager.Relayout(false);
        }

        private void OnThemeMgrThemeChanged(object sender, EventArgs e)
        {
            // A window that was never themed waits for its own SetTheme.
            if (_theme.Theme == null || IsDisposed)
                return;
            ThemeMgrThemeChanged(_themeMgr.CurrentTheme);
        }

        private void OnThemeMgrSchemaChanged(object sender, EventArgs e)
        {
            if (_theme.Theme == null || IsDisposed)
                return;
            UpdateSchema();
        }

        protected override void Dispose(bool disposing)
        {
            // A modal window its own buttons dispose (to end ShowDialog) is closed first: Mono,
            // unlike Windows, leaves the other windows disabled when it is only disposed.
            if (disposing && Modal)
                Close();
            if (disposing)
            {
                _themeMgr.ThemeChanged -= new EventHandler(OnThemeMgrThemeChanged);
                _themeMgr.SchemaChanged -= new EventHandler(OnThemeMgrSchemaChanged);
                if (_dragTimer != null)
                    _dragTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Frame

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            if (_bgImage != null)
                g.DrawImage(_bgImage, ClientRectangle);
            if (_appImage != null && _appImageRect != Rectangle.Empty)
                g.DrawImage(_appImage, _appImageRect);
            if (_titleRect != Rectangle.Empty && !string.IsNullOrEmpty(Text))
            {
                TextRenderer.DrawText(g, Text, Font, _titleRect, ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            if (_borderColor != Color.Empty)
            {
                using (Pen pen = new Pen(_borderColor))
                    g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (_titleRect != Rectangle.Empty)
                Invalidate(_titleRect);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Invalidate();
        }

        /// <summary>
        /// A press on the right or bottom edge resizes (where allowed); anywhere else on the
        /// window's own surface it moves the window.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || WindowState != FormWindowState.Normal)
                return;
            bool resize = (_enableResize && e.X >= Width - ResizeGrip) ||
                (_enableResizeV && e.Y >= Height - ResizeGrip);
            StartDrag(resize);
        }

        /// <summary>
        /// Starts moving the window with the cursor while the left button stays down; called by
        /// children that act as a caption (the main window's title bar).
        /// </summary>
        protected void StartDrag(bool resize)
        {
            if (_dragTimer != null && _dragTimer.Enabled)
                return;
            if (_dragTimer == null)
            {
                _dragTimer = new Timer();
                _dragTimer.Interval = 15;
                _dragTimer.Tick += new EventHandler(OnDragTimerTick);
            }
            _dragResize = resize;
            _dragCursor = Cursor.Position;
            _dragBounds = Bounds;
            _dragTimer.Start();
        }

        private void OnDragTimerTick(object sender, EventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Left) == 0)
            {
                _dragTimer.Stop();
                return;
            }
            Point p = Cursor.Position;
            int dx = p.X - _dragCursor.X;
            int dy = p.Y - _dragCursor.Y;
            if (!_dragResize)
            {
                Location = new Point(_dragBounds.X + dx, _dragBounds.Y + dy);
                return;
            }
            Size = new Size(
                _enableResize ? Math.Max(MinimumSize.Width, _dragBounds.Width + dx) : Width,
                _enableResizeV ? Math.Max(MinimumSize.Height, _dragBounds.Height + dy) : Height);
        }

        /// <summary>
        /// The close box and the system menu send SC_CLOSE; it raises CloseButtonClicked before the
        /// default handling closes the window.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_SYSCOMMAND && (m.WParam.ToInt32() & 0xFFF0) == SC_CLOSE)
            {
                if (CloseButtonClicked != null)
                    CloseButtonClicked(this, EventArgs.Empty);
                // A handler may already have disposed the window.
                if (IsDisposed)
                    return;
            }
            base.WndProc(ref m);
        }

        #endregion
    }
}
