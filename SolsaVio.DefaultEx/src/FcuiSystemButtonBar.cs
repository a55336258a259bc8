/*
 * Draws a title-bar strip of minimize, maximize, restore and close buttons for an FcuiMainWindow
 * and applies those commands to it. The constructor builds the theme adapter and layout manager
 * first, then creates the four buttons and registers them with the layout manager. UpdateTheme or
 * UpdateSchema loads the images, and OnPaint chooses among them based on the active and tool-view
 * flags. Each button click raises a cancelable event before it changes the window, so MainWindow
 * must be set before any button is clicked.
 */
namespace SolsaVio.DefaultEx {
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Drawing2D;
    using SolsaVio;

    public class FcuiSystemButtonBar : UserControl, IThemedControl {
        /// <summary>
        /// Theme section for this bar. Its Element holds the base settings, and its ObjElement
        /// overrides them when ShouldMergeTheme is true.
        /// </summary>
        ThemeAdapter<SystemButtonsTheme> _theme;
        LayoutManager                    _layoutManager;
        Image                            _bgImage;
        Image                            _bgImageD;
        Image                            _bgImageTv;
        /// <summary>
        /// Target rectangle for the box image drawn over the background. It stays empty until a
        /// theme is applied.
        /// </summary>
        Rectangle                        _bgBoxRect = Rectangle.Empty;
        Image                            _bgBoxImage;
        Image                            _bgBoxImageD;
        /// <summary>
        /// TileFlipX wrap mode on these attributes makes each repeat of the stretched background a
        /// mirror image of the one before, so there are no hard seams between repeats.
        /// </summary>
        ImageAttributes                  _iaX = new ImageAttributes();
        ElvavelHoverableLabel                _min;
        ElvavelHoverableLabel                _max;
        ElvavelHoverableLabel                _restore;
        ElvavelHoverableLabel                _close;
        FcuiMainWindow                   _mainWindow;
        bool                             _windowIsActive;
        FormWindowState                  _windowState;
        bool                             _toolViewMode;
        IContainer                       components;

        public FcuiMainWindow MainWindow {
            get {
                return _mainWindow;
            }

            // Reading the window's WindowState here needs a non-null value, and it syncs the max
            // and restore buttons to the window at once.
            set {
                _mainWindow = value;
                WindowState = _mainWindow.WindowState;
            }
        }

        public bool WindowIsActive {
            get {
                return _windowIsActive;
            }

            // Swaps the background between the active and inactive images. Invalidate followed by
            // Update repaints the bar immediately instead of waiting for the next paint message.
            set {
                _windowIsActive = value;

                if (_windowIsActive) {
                    BackgroundImage = _bgImage;
                } else {
                    BackgroundImage = _bgImageD;
                }

                Invalidate();
                Update();
            }
        }

        public bool ToolViewMode {
            get {
                return _toolViewMode;
            }

            // Tool-view mode hides every button except close.
            set {
                _toolViewMode = value;

                if (_toolViewMode) {
                    _min.Visible     = false;
                    _max.Visible     = false;
                    _restore.Visible = false;
                } else {
                    _min.Visible     = true;
                    // Turning tool-view mode off does not show max or restore directly.
                    // Re-applying the stored state lets the WindowState setter pick which one of
                    // the two is visible.
                    WindowState      = _windowState;
                }
            }

        }

        public FormWindowState WindowState {
            get {
                return _windowState;
            }

            // Exactly one of max or restore is shown. Restore appears only when the state is
            // Maximized, and max appears for Normal and Minimized.
            set {
                _windowState = value;

                if (_windowState == FormWindowState.Maximized) {
                    _restore.Visible = true;
                    _max.Visible     = false;
                } else {
                    _restore.Visible = false;
                    _max.Visible     = true;
                }
            }
        }

        /// <summary>
        /// Handlers can set Cancel to true to stop the default window action that follows the
        /// event.
        /// </summary>
        public event EventHandler<CancelEventArgs> CloseClick;
        public event EventHandler<CancelEventArgs> RestoreClick;
        public event EventHandler<CancelEventArgs> MaxClick;
        public event EventHandler<CancelEventArgs> MinClick;

        /// <summary>
        /// The layout manager must exist before CreateButtons, because that method adds each button
        /// to it.
        /// </summary>
        public FcuiSystemButtonBar(string name) {
            _theme         = new ThemeAdapter<SystemButtonsTheme>(
                "sys-buttons"
            );
            _layoutManager = new LayoutManager(this);
            _iaX.SetWrapMode(WrapMode.TileFlipX);

            InitializeComponent();
            // Runs after InitializeComponent, so it replaces the designer's default Name.
            Name = name;
            CreateButtons();

            BackColor = Color.Transparent;
        }

        public void EnableRestoreButton(bool isEnable) {
            _restore.Enabled = isEnable;
        }

        #region IThemedControl
        public string LayoutPath {
            get {
                return _theme.LayoutPath;
            }
        }

        /// <summary>
        /// Layout is suspended while the theme, images and layouts change, then resumed with a
        /// single PerformLayout so the bar is laid out once.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent) {
            this.SuspendLayout();
            _theme.SetTheme(theme, parent, this);

            // The object-level box rectangle is used only when merging is on and it is not empty.
            // Otherwise the base element's rectangle is used.
            if (_theme.ShouldMergeTheme &&
                _theme.ObjElement.BgBoxRect != Rectangle.Empty) {
                _bgBoxRect = _theme.ObjElement.BgBoxRect;
            } else {
                _bgBoxRect = _theme.Element.BgBoxRect;
            }


            _theme.UpdateSchema(this);
            var elem = _theme.Element;

            // The whole image set switches to the object element when merging is on and its
            // BgImage id is positive, so images never mix between the two elements.
            if (_theme.ShouldMergeTheme && _theme.ObjElement.BgImage > 0) {
                elem = _theme.ObjElement;
            }

            _bgImage    = _theme.GetImage(elem.BgImage);
            _bgImageD   = _theme.GetImage(elem.BgImageD);
            _bgBoxImage = _theme.GetImage(elem.BgBoxImage);
            _bgBoxImageD = _theme.GetImage(elem.BgBoxImage);
            _bgImageTv  = _theme.GetImage(elem.BgImageTv);

            _layoutManager.UpdateTheme(theme, _theme.Object, _theme.Layouts);
            _layoutManager.Relayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Reloads the images for the current schema without touching layout, then re-selects the
        /// background by active state just as the WindowIsActive setter does.
        /// </summary>
        public void UpdateSchema() {
            _theme.UpdateSchema(this);
            var elem = _theme.Element;

            if (_theme.ShouldMergeTheme && _theme.ObjElement.BgImage > 0) {
                elem = _theme.ObjElement;
            }

            _bgImage    = _theme.GetImage(elem.BgImage);
            _bgImageD   = _theme.GetImage(elem.BgImageD);
            _bgBoxImage = _theme.GetImage(elem.BgBoxImage);
            _bgBoxImageD = _theme.GetImage(elem.BgBoxImage);
            _bgImageTv  = _theme.GetImage(elem.BgImageTv);

            if (_windowIsActive) {
                BackgroundImage = _bgImage;
            } else {
                BackgroundImage = _bgImageD;
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            var r = ClientRectangle;

            // In tool-view mode the whole client area is tiled with the tool-view image and
            // nothing else is drawn. If that image is missing, nothing is painted.
            if (_toolViewMode) {
                if (_bgImageTv != null) {
                    using (TextureBrush tb = new TextureBrush(_bgImageTv)) {
                        e.Graphics.FillRectangle(tb, r);
                    }
                }
                return;
            }
            // Stretches the full source image over the client rectangle through the flip-tiling
            // attributes.
            if (_bgImage != null) {
                e.Graphics.DrawImage(
                    _bgImage,
                    r,
                    0,
                    0,
                    _bgImage.Width,
                    _bgImage.Height,
                    GraphicsUnit.Pixel,
                    _iaX
                );
            }

            // The box image is drawn only when the window is active. If the active box image is
            // null, painting falls through to the inactive box image instead.
            if (_windowIsActive && _bgBoxImage != null) {
                e.Graphics.DrawImage(_bgBoxImage, _bgBoxRect);
                return;
            }

            if (_bgBoxImageD != null) {
                e.Graphics.DrawImage(_bgBoxImageD, _bgBoxRect);
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// The CancelEventArgs is created only when there are subscribers. With no subscribers cea
        /// stays null, so the window always closes.
        /// </summary>
        void OnCloseClick(object sender, EventArgs e) {
            CancelEventArgs cea = null;

            if (CloseClick != null) {
                cea = new CancelEventArgs(false);
                CloseClick(this, cea);
            }

            // The window is left open if any handler set Cancel. Because all handlers share one
            // args object, the last handler to write Cancel decides.
            if (cea != null && cea.Cancel) {
                return;
            }

            _mainWindow.Close();
        }

        void OnRestoreClick(object sender, EventArgs e) {
            CancelEventArgs cea = null;

            if (RestoreClick != null) {
                cea = new CancelEventArgs(false);
                RestoreClick(this, cea);
            }

            if (cea != null && cea.Cancel) {
                return;
            }

            // This changes only the window. The bar's own WindowState is not updated here, so the
            // button visibility depends on the caller setting it.
            _mainWindow.WindowState = FormWindowState.Normal;
        }

        void OnMaxClick(object sender, EventArgs e) {
            CancelEventArgs cea = null;

            if (MaxClick != null) {
                cea = new CancelEventArgs(false);
                MaxClick(this, cea);
            }

            if (cea != null && cea.Cancel) {
                return;
            }

            _mainWindow.WindowState = FormWindowState.Maximized;
        }

        void OnMinClick(object sender, EventArgs e) {
            CancelEventArgs cea = null;

            if (MinClick != null) {
                cea = new CancelEventArgs(false);
                MinClick(this, cea);
            }

            if (cea != null && cea.Cancel) {
                return;
            }

            _mainWindow.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Each button gets a name and is added to the layout manager, which positions it from the
        /// theme layouts. Each button is then wired to its click handler.
        /// </summary>
        void CreateButtons() {
            _min = new ElvavelHoverableLabel("min");
            _layoutManager.AddControl(_min);
            _min.Click += OnMinClick;

            _max = new ElvavelHoverableLabel("max");
            _layoutManager.AddControl(_max);
            _max.Click += OnMaxClick;

            _restore = new ElvavelHoverableLabel("restore");
            _layoutManager.AddControl(_restore);
            _restore.Click += OnRestoreClick;

            _close = new ElvavelHoverableLabel("close");
            _layoutManager.AddControl(_close);
            _close.Click += OnCloseClick;
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Releases only the designer container. The images, the ImageAttributes and the buttons
        /// are not disposed here.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Double buffering prevents flicker when the background is redrawn on activation changes.
        /// The 50x23 size is only the initial default before layout.
        /// </summary>
        void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleDimensions   = new SizeF(6F, 13F);
            this.AutoScaleMode         = AutoScaleMode.Font;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.DoubleBuffered        = true;
            this.Margin                = new Padding(0);
            this.Name                  = "FcuiSystemButtonBar";
            this.Size                  = new Size(50, 23);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
