/*
 * A title bar control for a custom main window. It builds an app icon, a title label and a
 * system-button bar, and places them through a layout manager. The first time it is parented to an
 * FcuiMainWindow, it subscribes to that window's activation, resize and full-screen events. It
 * turns mouse gestures into window actions: dragging, toggling maximize, closing, and opening the
 * native system menu. Theme updates supply the active and inactive background images, a base
 * rectangle, and a table of extra heights that the bar gains or loses as named optional controls
 * are added or removed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace SolsaVio.DefaultEx {
	/// <summary>
	/// program title bar
	/// </summary>
	public class FcuiTitleBar : UserControl, IThemedControl {
		private System.ComponentModel.IContainer components;

		private const uint TPM_LEFTBUTTON = 0x0;
		private const uint TPM_RIGHTBUTTON = 0x2;
		private const uint TPM_LEFTALIGN = 0x0;
		private const uint TPM_CENTERALIGN = 0x4;
		private const uint TPM_RIGHTALIGN = 0x8;
		private const uint TPM_TOPALIGN = 0x0;
		private const uint TPM_VCENTERALIGN = 0x10;
		private const uint TPM_BOTTOMALIGN = 0x20;
		/// <summary>
		/// With this flag TrackPopupMenu returns the chosen command id instead of posting it, so
		/// ShowSystemMenu can forward it itself as a WM_SYSCOMMAND.
		/// </summary>
		private const uint TPM_RETURNCMD = 0x100;
		private const uint WM_SYSCOMMAND = 274;

		/// <summary>
		/// With bRevert false this returns a handle to the window's own copy of the system menu,
		/// which can be modified.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("User32.dll")]
		private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

		[System.Runtime.InteropServices.DllImport("User32.dll")]
		private static extern bool EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);

		[System.Runtime.InteropServices.DllImport("User32.dll")]
		private static extern bool DeleteMenu(IntPtr hMenu, int uPosition, int uFlags);

		[System.Runtime.InteropServices.DllImport("User32.dll")]
		private static extern bool GetCursorPos(out Point lpPoint);

		/// <summary>
		/// With TPM_RETURNCMD the result is the selected item's command id, or 0 when the menu is
		/// dismissed without a choice.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("User32.dll")]
		private static extern int TrackPopupMenu(IntPtr hMenu, uint uFlags, int x, int y, int nReserved, IntPtr hWnd, out Rectangle prcRect);
		[System.Runtime.InteropServices.DllImport("User32.dll")]
		public static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

		/// <summary>
		/// Copied from the theme in UpdateTheme, so it stays Rectangle.Empty until the first theme
		/// update. SetRectangle does not change it.
		/// </summary>
		private Rectangle _baseRect = Rectangle.Empty;
		/// <summary>
		/// Adapter for the "title-bar" theme element. It supplies either Element or, when
		/// ShouldMergeTheme is set, ObjElement.
		/// </summary>
		private ThemeAdapter<TitleBarTheme> _theme;
		private LayoutManager _layoutManager;
		/// <summary>
		/// Fetched lazily on the first ShowSystemMenu and cached, so the menu item deletion happens
		/// only once per title bar.
		/// </summary>
		private IntPtr _sysMenu = IntPtr.Zero;

		/// <summary>
		/// Background for the active window. The D variant is the inactive one. The activation
		/// handlers swap between them, so the theme images only show after the window's next
		/// Activated or Deactivate.
		/// </summary>
		private Image _bgImage;
		private Image _bgImageD;

		private IBrowserToolStrip _BrowserToolBar;
		/// <summary>
		/// Maps a control name to the height the bar gains when that control is added. It starts
		/// empty and is replaced by the theme's table in UpdateTheme, so controls added before the
		/// first theme update do not change the height.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, int> _optionalControls;

		private ElvavelHoverableLabel _appIcon;
		private FcuiLabel _title;
		private FcuiSystemButtonBar _sysButtons;

		/// <summary>
		/// Ensures the main-window event subscriptions in OnParentChanged are made at most once,
		/// even if the bar is reparented later.
		/// </summary>
		private bool _registeredToParent;
		/// <summary>
		/// Only stored and returned. System-button visibility follows the main window's FullScreen
		/// flag instead.
		/// </summary>
		private bool _fullScreenMode;

        /// <summary>
        /// title bar closing
        /// </summary>
		public event EventHandler<CancelEventArgs> TitleBarClosing;

        /// <summary>
        /// title bar is going to be restored
        /// </summary>
		public event EventHandler<CancelEventArgs> TitleBarRestore;

        /// <summary>
        /// minimize button has been clicked
        /// </summary>
		public event EventHandler<CancelEventArgs> TitleBarMinClick;

        /// <summary>
        /// title bar has been clicked
        /// </summary>
        public event EventHandler TitleBarClicked;

        /// <summary>
        /// Initialize FcuiTitleBar by the name
        /// </summary>
        public FcuiTitleBar(string name)
        {
            // The theme, layout manager and height table must exist before CreateDefaultControls,
            // which registers controls with the layout manager.
            this._theme = new ThemeAdapter<TitleBarTheme>("title-bar");
            this._layoutManager = new LayoutManager(this);
            this._optionalControls = new System.Collections.Generic.Dictionary<string, int>();
            this.InitializeComponent();
            this.DoubleBuffered = true; 
            // Set after InitializeComponent, which assigns the default name "FcuiTitleBar".
            this.Name = name;            
            this.CreateDefaultControls();
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FcuiTitleBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DimGray;
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "FcuiTitleBar";
            this.Size = new System.Drawing.Size(596, 53);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// title text
        /// </summary>
		public string Text {
			get {
				// Text lives in the title label, so the label must have been created by
				// CreateDefaultControls before this property is used.
				return this._title.Text;
			}
			set {
				this._title.Text = value;
			}
		}

        /// <summary>
        /// program displayed under fullscreen mode
        /// </summary>
		public bool FullScreen {
			get {
				return this._fullScreenMode;
			}
			set {
				this._fullScreenMode = value;
			}
		}

        /// <summary>
        /// the address box of the browser toolbar is dropped down
        /// </summary>
		public bool IsDroppingDown {
			get {
				// Returns false when no toolbar has been added, or when the toolbar has no address
				// box.
				if (this._BrowserToolBar == null) {
					return false;
				}
				if (this._BrowserToolBar.AddressBox == null) {
					return false;
				}
				return this._BrowserToolBar.AddressBox.DroppedDown;
			}
		}
        #region Methods

        /// <summary>
        /// Add new child control
        /// </summary>
        public void AddChild(Control c)
        {
            this._layoutManager.AddControl(c);
            if (this._optionalControls.ContainsKey(c.Name))
            {
                // Example: with a table entry mapping this name to 30 and a current height of 53,
                // the bar grows to 83. Names missing from the table leave the height unchanged.
                this.Height += this._optionalControls[c.Name];
            }
        }

        /// <summary>
        /// Add BrowserToolBar to the title bar
        /// </summary>
        public void AddBrowserToolBar(Control c)
        {
            this._layoutManager.AddControl(c);
            if (this._optionalControls.ContainsKey(c.Name))
            {
                this.Height += this._optionalControls[c.Name];
            }
            // The control must implement IBrowserToolStrip, because this cast runs after the
            // control is already in the layout manager.
            this._BrowserToolBar = (IBrowserToolStrip)c;
        }
        /// <summary>
        /// Remove BrowserToobar the title bar
        /// </summary>
        public void RemoveBrowserToolBar()
        {
            if (this._BrowserToolBar == null)
            {
                return;
            }
            Control theControl = (Control)this._BrowserToolBar;

            // Detaching and shrinking happen only when RemoveControl returns true, mirroring the
            // height added by AddBrowserToolBar.
            if (this._layoutManager.RemoveControl(theControl))
            {
                theControl.Parent = null;

                if (this._optionalControls.ContainsKey(theControl.Name))
                {
                    // The entry stays in the theme's table, so adding the control again adds its
                    // height back.
                    this.Height -= this._optionalControls[theControl.Name];
                }
            }
        }
        /// <summary>
        /// Remove child control
        /// </summary>
        public void RemoveChild(Control c)
        {
            // The reverse of AddChild: when RemoveControl returns true, the control is detached
            // and the height it added is subtracted.
            if (this._layoutManager.RemoveControl(c))
            {
                c.Parent = null;

                if (this._optionalControls.ContainsKey(c.Name))
                {
                    this.Height -= this._optionalControls[c.Name];
                }
            }
        }
        /// <summary>
        /// Set the rectangle for title bar
        /// </summary>
        public void SetRectangle(Rectangle rect)
        {
            // Writes into the theme's available element rather than into _baseRect. Refresh then
            // repaints at the new height immediately.
            this._theme.AvailableElement.Rect = rect;
            this.Height = rect.Height;
            this.Refresh();
        }
        /// <summary>
        /// get base rectangle from theme
        /// </summary>
        public Rectangle GetThemeRectangle()
        {
            return this._baseRect;
        }
        /// <summary>
        /// show or hide sys button bar row
        /// </summary>
        public void ShowSysMenu(bool isShow)
        {
            // Toggles the system-button bar directly. A later full-screen change still resets its
            // visibility through OnMainWindowFullScreenStateChanged.
            if (isShow)
            {
                this._sysButtons.Show();
            }
            else
            {
                this._sysButtons.Hide();
            }
        }
        #endregion Methods
        #region IThemedControl 成员

        /// <summary>
        /// layout path of the theme
        /// </summary>
        public string LayoutPath
        {
            get { return this._theme.LayoutPath; }
        }

        /// <summary>
        /// Layout is suspended so the theme, the image swap and the layout manager update apply as
        /// a single layout pass at PerformLayout. The height table is replaced without recomputing
        /// heights already added for controls that are in place.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            this.SuspendLayout();
            this._theme.SetTheme(theme, parent, this);
            this._theme.UpdateSchema(this);
            TitleBarTheme titleBarTheme = this._theme.Element;
            // When merging is requested, the object-level element replaces the plain element as
            // the source for images, rectangle and table.
            if (this._theme.ShouldMergeTheme)
            {
                titleBarTheme = this._theme.ObjElement;
            }
            this._bgImage = this._theme.GetImage(titleBarTheme.BgImage);
            this._bgImageD = this._theme.GetImage(titleBarTheme.BgImageD);
            this._baseRect = titleBarTheme.Rect;
            this._optionalControls = titleBarTheme.OptionalControls;
            this._layoutManager.UpdateTheme(this._theme.Theme, this._theme.Object, this._theme.Layouts);
            this._layoutManager.Relayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// A lighter refresh than UpdateTheme. It reloads only the two background images and the
        /// layout manager's schema, keeping the base rectangle and the height table.
        /// </summary>
        public void UpdateSchema()
        {
            this._theme.UpdateSchema(this);
            if (this._theme.ShouldMergeTheme)
            {
                this._bgImage = this._theme.GetImage(this._theme.ObjElement.BgImage);
                this._bgImageD = this._theme.GetImage(this._theme.ObjElement.BgImageD);
            }
            else
            {
                this._bgImage = this._theme.GetImage(this._theme.Element.BgImage);
                this._bgImageD = this._theme.GetImage(this._theme.Element.BgImageD);
            }
            this._layoutManager.UpdateSchema();
        }
        #endregion

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Subscriptions happen only on the first parent that is an FcuiMainWindow. Null or
            // other parents are ignored, so registration can still occur on a later reparent.
            if (this._registeredToParent)
            {
                return;
            }
            if (this.Parent == null)
            {
                return;
            }
            FcuiMainWindow tMainWindow = this.Parent as FcuiMainWindow;
            if (tMainWindow == null)
            {
                return;
            }
            this._registeredToParent = true;
            // The system buttons need the window reference before any of the events below can
            // fire.
            this._sysButtons.MainWindow = tMainWindow;
            tMainWindow.FullScreenStateChanged += new System.EventHandler(this.OnMainWindowFullScreenStateChanged);
            tMainWindow.Activated += new System.EventHandler(this.OnMainWindowActivated);
            tMainWindow.Deactivate += new System.EventHandler(this.OnMainWindowDeactivate);
            tMainWindow.Resize += new System.EventHandler(this.OnMainWindowResized);
        }

        #region register events
        private void OnMainWindowFullScreenStateChanged(object sender, EventArgs e)
        {
            // The sender is cast directly, so this handler only works when subscribed to an
            // FcuiMainWindow. The buttons are shown only in full screen.
            FcuiMainWindow tMainWindow = (FcuiMainWindow)sender;
            this._sysButtons.Visible = tMainWindow.FullScreen;
        }

        private void OnMainWindowDeactivate(object sender, EventArgs e)
        {
            // The inactive image and the buttons' inactive state are applied together, and
            // reversed in OnMainWindowActivated.
            this._sysButtons.WindowIsActive = false;
            this.BackgroundImage = this._bgImageD;
        }

        private void OnMainWindowActivated(object sender, EventArgs e)
        {
            this._sysButtons.WindowIsActive = true;
            this.BackgroundImage = this._bgImage;
        }

        private void OnMainWindowResized(object sender, EventArgs e)
        {
            FcuiMainWindow window = (FcuiMainWindow)sender;
            // Copies the window state only when it differs, so resizes within the same state do
            // not reassign the buttons' property.
            if (this._sysButtons.WindowState != window.WindowState)
            {
                this._sysButtons.WindowState = window.WindowState;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        private void CreateDefaultControls()
        {
            // App icon
            this._appIcon = new ElvavelHoverableLabel("app-icon");
            // The icon, title and button bar are added in this order, which is the order the
            // layout manager receives them.
            this._layoutManager.AddControl(this._appIcon);
            // Double-clicking the icon closes the window, and a left press on the icon opens the
            // system menu.
            this._appIcon.DoubleClick += new EventHandler(OnAppIconDoubleClick);
            this._appIcon.MouseDown += new MouseEventHandler(OnAppIconKeyDown);
            // Title with align middle and ellipsis(omission) if longer than available rectangle
            this._title = new FcuiLabel("title-bar");
            this._title.Text = "";
            this._title.AutoEllipsis = true;
            this._title.AutoSize = false;
            this._title.TextAlign = ContentAlignment.MiddleLeft;
            this._title.BackColor = Color.Red;
            this._layoutManager.AddControl(this._title);
            // Dragging, double-click toggling and the right-click menu are all driven from the
            // title label, not from the bar itself.
            this._title.MouseMove += new MouseEventHandler(OnTitleMouseMove);
            this._title.MouseDown += new MouseEventHandler(OnTitleMouseDown);
            this._title.MouseUp += new MouseEventHandler(OnTitleMouseUp);
            // Sytem buttons, hidden until full screen
            this._sysButtons = new FcuiSystemButtonBar("sys-btn-bar");
            this._sysButtons.Visible = false;
            // The button bar's events are re-raised as the title bar's own public events.
            this._sysButtons.CloseClick += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this._sysButtons_CloseClick);
            this._sysButtons.RestoreClick += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this._sysButtons_RestoreClick);
            this._sysButtons.MinClick += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this._sysButtons_MinClick);
            this._layoutManager.AddControl(this._sysButtons);
        }
        #endregion

        #region sysButtons event handlers
        private void _sysButtons_MinClick(object sender, CancelEventArgs e)
        {
            if (TitleBarMinClick == null)
            {
                return;
            }
            // The same CancelEventArgs instance is passed on, so a subscriber setting Cancel is
            // seen by the button bar. With no subscribers nothing happens.
            TitleBarMinClick(this, e);
        }
        private void _sysButtons_RestoreClick(object sender, CancelEventArgs e)
        {            
            if (this.TitleBarRestore == null)
            {
                return;
            }
            this.TitleBarRestore(this, e);
        }
        private void _sysButtons_CloseClick(object sender, CancelEventArgs e)
        {
            if (this.TitleBarClosing == null)
            {
                return;
            }
            this.TitleBarClosing(this, e);
        }
        #endregion
        #region title bar control events
        private void OnTitleMouseDown(object sender, MouseEventArgs e)
        {   
           
            if (e.Button == MouseButtons.Left)
            {
                // Only the second click of a double-click acts: it toggles maximize, then raises
                // TitleBarClicked, which therefore fires only on double-clicks.
                if (e.Clicks >= 2)
                {
                        this.MaxOrNormalWindow();
                        //when title bar double clicked , trigger event if possable
                        if (this.TitleBarClicked != null)
                            this.TitleBarClicked(this, EventArgs.Empty);
                }
            }
        }

        private void OnTitleMouseUp(object sender, MouseEventArgs e)
        {
            if (MouseButtons.Right == e.Button)
            {
                // Acts on button release, so the menu opens after the right click finishes, at the
                // cursor position.
                ShowSystemMenu();
            }
        }

        private void OnAppIconDoubleClick(object sender, EventArgs e)
        {
            // close
            if (this.Parent == null)
            {
                return;
            }
            FcuiMainWindow mainWindow = this.Parent as FcuiMainWindow;
            if (mainWindow != null)
            {
                mainWindow.Close();
            }
        }
        private void OnTitleMouseMove(object sender, MouseEventArgs e)
        {
                // check left pressed, then begin move action
                if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
                {
                    return;
                }
                if (this.Parent == null)
                {
                    return;
                }
                FcuiMainWindow mainWindow = this.Parent as FcuiMainWindow;
                if (mainWindow != null)                {
                    mainWindow.BeginToMoveWindow();
                }          
        }
       
        /// <summary>
        /// show system menu if left mouse button down
        /// </summary>
        private void OnAppIconKeyDown(object sender, MouseEventArgs e)
        {
            if (MouseButtons.Left == e.Button)
            {
                ShowSystemMenu();
            }
        }
        #endregion
        #region private methods

        private void MaxOrNormalWindow()
        {
            if (this.Parent == null)
            {
                return;
            }
            FcuiMainWindow mainWindow = this.Parent as FcuiMainWindow;
            if (mainWindow == null)
            {
                return;
            }
            // Toggles between Normal and Maximized only. A minimized window is left unchanged.
            if (mainWindow.WindowState == FormWindowState.Normal)
            {
                mainWindow.WindowState = FormWindowState.Maximized;
            }
            else
            {
                if (mainWindow.WindowState == FormWindowState.Maximized)
                {
                    mainWindow.WindowState = FormWindowState.Normal;
                }
            }
        }

        private void ShowSystemMenu()
        {
            Point pt;
            // Screen coordinates of the cursor, used as the menu's position.
            GetCursorPos(out pt);
            if (IntPtr.Zero == this._sysMenu)
            {
                // The parent must be non-null here, because its handle identifies which window's
                // system menu is shown and which window receives the chosen command.
                this._sysMenu = GetSystemMenu(this.Parent.Handle, false);
                DeleteMenu(this._sysMenu, 1, 0x400);
            }
            Rectangle rt;
            // TrackPopupMenu runs first and blocks until the user chooses or dismisses. Its
            // returned command id, 0 if dismissed, becomes the WM_SYSCOMMAND wParam, so the parent
            // window carries out the chosen command itself.
            SendMessage(this.Parent.Handle,
            WM_SYSCOMMAND,
            TrackPopupMenu(this._sysMenu, TPM_RETURNCMD, pt.X, pt.Y, 0,
            this.Handle, out rt), 0);
        }
        #endregion
    }
}
