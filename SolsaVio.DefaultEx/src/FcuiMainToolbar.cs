/*
 * A Windows Forms control that forms a vertical main toolbar: a system button bar plus an optional
 * tool strip, both added to a layout manager and styled through a theme adapter. When it is first
 * parented to an FcuiMainWindow, it subscribes to that window's full-screen, activation,
 * deactivation and resize events and passes the resulting state on to the button bar. Mouse down,
 * up and move on the button bar are raised again as the toolbar's own events. Theme changes reach
 * the children only when UpdateTheme or UpdateSchema is called.
 */
using System;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    using themeproc = ThemeAdapter<ThemeElement>;

    public class FcuiMainToolbar : UserControl, IThemedControl
    {
        private ThemeAdapter<ThemeElement> _theme;
        private LayoutManager _layoutManager;
        private FcuiSystemButtonBar _sysButtons;
        private FcuiToolStrip _toolStrip;
        /// <summary>
        /// Set once the main window's events are subscribed, so that later parent changes never add
        /// duplicate handlers.
        /// </summary>
        private bool _registeredToParent;
        private bool _isFullScreen;
        private System.ComponentModel.IContainer components = null;

        public event MouseEventHandler MainToolBarMouseDown;
        public event MouseEventHandler MainToolBarMouseUp;
        public event MouseEventHandler MainToolBarMouseMove;

        public bool FullScreen
        {
            get { return _isFullScreen; }
            // In full screen the strip fills the whole control from the origin; otherwise it
            // starts below the button bar. For example, with height 343 and a bar 40 high, the
            // strip sits at y=40 with height 303.
            set
            {
                _isFullScreen = value;
                if (_isFullScreen)
                {
                    _sysButtons.Hide();
                    _toolStrip.Location = new System.Drawing.Point(0, 0);
                    _toolStrip.Height = this.Height;
                }
                else
                {
                    _sysButtons.Show();
                    _toolStrip.Location = new System.Drawing.Point(_sysButtons.Left, _sysButtons.Height);
                    _toolStrip.Height = this.Height - _sysButtons.Height;
                }
                // Invalidate followed by Update repaints at once instead of waiting for the next
                // paint message.
                this.Invalidate();
                this.Update();
            }
        }

        public FcuiMainToolbar(string name)
        {
            // The adapter and layout manager must exist before CreateDefaultControls, which adds
            // the button bar to the layout manager.
            _theme = new themeproc("main-toolbar");
            _layoutManager = new LayoutManager(this);
            InitializeComponent();
            this.Name = name;
            CreateDefaultControls();
            // Replaces the solid back color set in InitializeComponent.
            this.BackColor = System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// The previous strip is detached from this control and from the layout manager before the
        /// new one is stored. The new strip is then forced into vertical stacking with overflow.
        /// </summary>
        public void SetToolStrip(FcuiToolStrip toolStrip)
        {
            if (_toolStrip != null)
            {
                _toolStrip.Parent = null;
            }
            _layoutManager.RemoveControl(_toolStrip);
            _toolStrip = toolStrip;

            _toolStrip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            _toolStrip.CanOverflow = true;
            _layoutManager.AddControl(_toolStrip);
        }

        public bool ToolViewMode
        {
            get { return _sysButtons.ToolViewMode; }
            set { _sysButtons.ToolViewMode = value; }
        }

        public string LayoutPath { get { return _theme.LayoutPath; } }

        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            // Layout stays suspended while the theme, the schema and the layout manager's relayout
            // are applied. ResumeLayout(false) followed by PerformLayout then runs one layout pass
            // at the end.
            this.SuspendLayout();
            _theme.SetTheme(theme, parent, this);
            _theme.UpdateSchema(this);
            _layoutManager.UpdateTheme(_theme.Theme, _theme.Object, _theme.Layouts);
            _layoutManager.Relayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Applies the current schema again without loading a new theme.
        /// </summary>
        public void UpdateSchema()
        {
            _theme.UpdateSchema(this);
            _layoutManager.UpdateSchema();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            this.BackColor = System.Drawing.Color.Transparent;

            if (_registeredToParent)
            {
                return;
            }
            // For any other parent the flag stays false, so a later move into a main window still
            // subscribes.
            if (this.Parent == null || !(this.Parent is FcuiMainWindow))
            {
                return;
            }

            _registeredToParent = true;
            FcuiMainWindow mw = (FcuiMainWindow)this.Parent;
            _sysButtons.MainWindow = mw;
            mw.FullScreenStateChanged += new EventHandler(OnMainWindowFullScreenStateChanged);
            mw.Activated += new EventHandler(OnMainWindowActivated);
            mw.Deactivate += new EventHandler(OnMainWindowDeactivate);
            mw.Resize += new EventHandler(OnMainWindowResized);
        }

        private void OnMainWindowFullScreenStateChanged(object sender, EventArgs e)
        {
            // This follows the window's own FullScreen state and does not change this control's
            // FullScreen property.
            _sysButtons.Visible = !((FcuiMainWindow)sender).FullScreen;
        }

        private void OnMainWindowDeactivate(object sender, EventArgs e)
        {
            _sysButtons.WindowIsActive = false;
        }

        private void OnMainWindowActivated(object sender, EventArgs e)
        {
            _sysButtons.WindowIsActive = true;
        }

        private void OnMainWindowResized(object sender, EventArgs e)
        {
            // The state is copied only when it differs, so a resize that leaves the state
            // unchanged sets nothing.
            if (_sysButtons.WindowState != ((FcuiMainWindow)sender).WindowState)
            {
                _sysButtons.WindowState = ((FcuiMainWindow)sender).WindowState;
            }
        }

        private void CreateDefaultControls()
        {
            // The button bar is the only child created here; the tool strip comes later through
            // SetToolStrip.
            _sysButtons = new FcuiSystemButtonBar("sys-btn-bar");

            _sysButtons.MouseDown += new MouseEventHandler(OnSysButtonsMouseDown);
            _sysButtons.MouseUp += new MouseEventHandler(OnSysButtonsMouseUp);
            _sysButtons.MouseMove += new MouseEventHandler(OnSysButtonsMouseMove);
            
            _layoutManager.AddControl(_sysButtons);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        private void OnSysButtonsMouseMove(object sender, MouseEventArgs e)
        {
            if (MainToolBarMouseMove != null)
            {
                // The sender passed on is the button bar, not this toolbar.
                MainToolBarMouseMove(sender, e);
            }
        }

        private void OnSysButtonsMouseUp(object sender, MouseEventArgs e)
        {
            if (MainToolBarMouseUp != null)
            {
                MainToolBarMouseUp(sender, e);
            }
        }

        private void OnSysButtonsMouseDown(object sender, MouseEventArgs e)
        {
            if (MainToolBarMouseDown != null)
            {
                MainToolBarMouseDown(sender, e);
            }
        }


        #region Component Designer generated code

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

        /// <summary>
        /// The designer size of 50 by 343 is the starting size; the back color set here is
        /// overwritten by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FcuiMainToolbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FcuiMainToolbar";
            this.Size = new System.Drawing.Size(50, 343);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
