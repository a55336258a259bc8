/*
 * Presents a WinForms Panel for settings dialogs through IPanel, IControl and IThemedControl, with
 * the same helper pair as FcuiPanel: a LayoutManager for children and a ThemeAdapter for the
 * "panel" theme entry. UpdateSchema is where the background is chosen. It refreshes the adapter
 * and the layout manager, then looks up an image into a field that OnPaint draws over the client
 * area on each paint. Until UpdateSchema has run that field is null, and only the plain background
 * colour is painted. Colour save and restore, and the long run of explicit interface members,
 * forward to the inherited panel members as in FcuiPanel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Panel for settings dialogs. It behaves like FcuiPanel, but it also stretches a
    /// theme-supplied background image over its client area.
    /// </summary>
    public class FcuiSettingDlgPanel : Panel, IPanel, IThemedControl
    {
        /// <summary>
        /// Adapter for the same "panel" entry that FcuiPanel uses. Its ObjElement and Element
        /// supply the background image index that UpdateSchema reads.
        /// </summary>
        private ThemeAdapter<ThemeElement> _theme;
        private LayoutManager _layout;
        private Color _oldForeColor, _oldBackColor;

        /// <summary>
        /// Image drawn by OnPaint. It is null until UpdateSchema runs and is replaced on each
        /// UpdateSchema call.
        /// </summary>
        private Image _bgImg;

        /// <summary>
        /// Creates the helpers and sets Name only. No theme, colour or image is loaded yet, so the
        /// first paints show the stock panel.
        /// </summary>
        public FcuiSettingDlgPanel(string name)
        {
            _theme = new ThemeAdapter<ThemeElement>("panel");
            _layout = new LayoutManager(this);
            Name = name;
        }

        #region IPanel Members

        /// <summary>
        /// With as, an IControl that is not a WinForms Control is passed on as null. This method
        /// adds nothing to Controls; the layout manager's AddControl decides placement.
        /// </summary>
        public void AddChild(IControl control)
        {
            _layout.AddControl(control as Control);
        }

        public void ClearChild()
        {
            // Clears the layout manager first, then the real child list behind the IList property
            // below. The removed controls are not disposed by this.
            _layout.ClearControl();
            Controls.Clear();
        }

        /// <summary>
        /// Like FcuiPanel, this does not replace BackColor, so colours from SetBackColor stay in
        /// effect.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }
        #endregion

        #region IControl Members

        /// <summary>
        /// Both directions convert with as. A menu that is not a WinForms ContextMenu is stored as
        /// null, which detaches any current menu, and a stored menu that does not implement
        /// IContextMenu reads back as null.
        /// </summary>
        public IContextMenu ContextMenu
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

        public IContextMenuStrip ContextMenuStrip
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
        /// Assigning an IControl that is not a WinForms Control sets the parent to null and
        /// detaches the panel. A parent that does not implement IControl reads as null.
        /// </summary>
        public IControl Parent
        {
            get
            {
                return base.Parent as IControl;
            }
            set
            {
                base.Parent = value as System.Windows.Forms.Control;
            }
        }

        public IControl TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }

        /// <summary>
        /// Hands out the base ControlCollection itself, not a copy, typed as IList; ClearChild
        /// above goes through this property.
        /// </summary>
        public System.Collections.IList Controls
        {
            get { return base.Controls; }
        }
        #endregion

        #region IThemedControl Members

        public object GetControlObj()
        {
            return this;
        }

        /// <summary>
        /// Saves the old colour before applying the themed one. Example: Black becomes Red on the
        /// first call, so Black is saved. A second call that turns Red into Blue saves Red, so a
        /// reset then gives Red.
        /// </summary>
        public void SetForeColor(string appID)
        {
            _oldForeColor = this.ForeColor;
            ForeColor = _theme.GetAppColor(appID, ForeColor);
        }

        /// <summary>
        /// A changed BackColor alters what base.OnPaintBackground fills, but where OnPaint draws
        /// the background image, the image covers that colour.
        /// </summary>
        public void SetBackColor(string appID)
        {
            _oldBackColor = this.BackColor;
            BackColor = _theme.GetAppColor(appID, BackColor);
        }

        public void ResetDefaultForeColor()
        {
            ForeColor = _oldForeColor;
        }

        /// <summary>
        /// Restores the colour saved by the latest SetBackColor, or Color.Empty when SetBackColor
        /// has never run; the saved slot is not cleared.
        /// </summary>
        public void ResetDefaultBackColor()
        {
            BackColor = _oldBackColor;
        }

        public string LayoutPath
        {
            get { return _theme.LayoutPath; }
        }

        /// <summary>
        /// Does not reload the background image. Only UpdateSchema assigns _bgImg, so a new theme's
        /// image shows after UpdateSchema runs and the panel repaints.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            // Layout stays suspended while the adapter and the layout manager take the new theme,
            // so those changes do not each lay out the panel.
            SuspendLayout();
            _theme.SetTheme(theme, parent, this);
            _layout.UpdateTheme(theme, _theme.Object);
            _layout.Relayout(false);
            // Resumes any pending layout, then PerformLayout runs another pass even if none was
            // pending.
            ResumeLayout();
            PerformLayout();
        }

        /// <summary>
        /// Chooses the image index by a zero check: a non-zero ObjElement.bgImage wins, and zero
        /// falls back to Element.bgImage. Example: ObjElement.bgImage 0 and Element.bgImage 5 give
        /// GetImage(5), while ObjElement.bgImage 3 gives GetImage(3) whatever Element holds.
        /// Nothing here invalidates the panel, so a new image shows at the next repaint.
        /// </summary>
        public void UpdateSchema()
        {
            _theme.UpdateSchema(this);

            // Runs after _theme.UpdateSchema, and the image lookup that follows reads ObjElement
            // and Element only after that refresh.
            _layout.UpdateSchema();

            //bg
            _bgImg = _theme.GetImage(
                (_theme.ObjElement.bgImage == 0) ? _theme.Element.bgImage : _theme.ObjElement.bgImage);
        }

        /// <summary>
        /// The base call runs first and raises any Paint handlers, and the image is then drawn on
        /// top, so it covers whatever those handlers painted in the client area.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // No image means only the BackColor fill from the background pass is left visible.
            if (_bgImg != null)
            {
                // DrawImage with a rectangle scales the image to fill ClientRectangle exactly,
                // without keeping its aspect ratio. The size is read at paint time, so after a
                // resize the image is stretched again on the next repaint.
                e.Graphics.DrawImage(_bgImg, ClientRectangle);
            }
        }

        #endregion
        #region IPanel Members

        /// <summary>
        /// Returns the live horizontal scroll settings, so changes through this object act on the
        /// panel itself.
        /// </summary>
        HScrollProperties IPanel.HorizontalScroll
        {
            get
            {
                return this.HorizontalScroll;
            }
        }

        VScrollProperties IPanel.VerticalScroll
        {
            get
            {
                return this.VerticalScroll;
            }
        }

        /// <summary>
        /// Adds and removes handlers directly on the inherited Scroll event; removal needs an equal
        /// delegate.
        /// </summary>
        event ScrollEventHandler IPanel.Scroll
        {
            add
            {
                this.Scroll += value;
            }
            remove
            {
                this.Scroll -= value;
            }
        }
        #endregion

        #region IControl Members

        /// <summary>
        /// this.BeginInvoke binds to the public Control method, not to this explicit member, so
        /// there is no recursion; the forwarders below rely on the same binding rule.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate c)
        {
            return this.BeginInvoke(c);
        }

        void IControl.BringToFront()
        {
            this.BringToFront();
        }

        /// <summary>
        /// Renders the panel into the bitmap within the given rectangle, with the background image
        /// included as OnPaint draws it.
        /// </summary>
        void IControl.DrawToBitmap(Bitmap c, Rectangle e)
        {
            this.DrawToBitmap(c, e);
        }

        DragDropEffects IControl.DoDragDrop(object c, DragDropEffects e)
        {
            return this.DoDragDrop(c, e);
        }

        bool IControl.Focus()
        {
            return this.Focus();
        }

        void IControl.Hide()
        {
            this.Hide();
        }

        /// <summary>
        /// Invalidating the whole panel makes OnPaint draw the background image again over the full
        /// client area.
        /// </summary>
        void IControl.Invalidate()
        {
            this.Invalidate();
        }

        void IControl.Invalidate(Rectangle c)
        {
            this.Invalidate(c);
        }

        void IControl.PerformLayout()
        {
            this.PerformLayout();
        }

        Point IControl.PointToClient(Point c)
        {
            return this.PointToClient(c);
        }

        Point IControl.PointToScreen(Point c)
        {
            return this.PointToScreen(c);
        }

        Rectangle IControl.RectangleToClient(Rectangle c)
        {
            return this.RectangleToClient(c);
        }

        Rectangle IControl.RectangleToScreen(Rectangle c)
        {
            return this.RectangleToScreen(c);
        }

        void IControl.Select()
        {
            this.Select();
        }

        void IControl.SendToBack()
        {
            this.SendToBack();
        }

        void IControl.Show()
        {
            this.Show();
        }

        void IControl.SuspendLayout()
        {
            this.SuspendLayout();
        }

        /// <summary>
        /// Processes pending invalidations at once, which runs OnPaint and its image drawing
        /// synchronously.
        /// </summary>
        void IControl.Update()
        {
            this.Update();
        }

        /// <summary>
        /// Top plus Height: Top 8 and Height 40 give 48.
        /// </summary>
        int IControl.Bottom
        {
            get
            {
                return this.Bottom;
            }
        }

        bool IControl.CanFocus
        {
            get
            {
                return this.CanFocus;
            }
        }

        bool IControl.CausesValidation
        {
            get
            {
                return this.CausesValidation;
            }
            set
            {
                this.CausesValidation = value;
            }
        }

        /// <summary>
        /// The rectangle OnPaint stretches the image into; it excludes borders and visible scroll
        /// bars.
        /// </summary>
        Rectangle IControl.ClientRectangle
        {
            get
            {
                return this.ClientRectangle;
            }
        }

        Size IControl.ClientSize
        {
            get
            {
                return this.ClientSize;
            }
            set
            {
                this.ClientSize = value;
            }
        }

        /// <summary>
        /// True when the panel or any child control holds the focus.
        /// </summary>
        bool IControl.ContainsFocus
        {
            get
            {
                return this.ContainsFocus;
            }
        }

        bool IControl.Created
        {
            get
            {
                return this.Created;
            }
        }

        /// <summary>
        /// True only while Dispose is running, unlike IsDisposed.
        /// </summary>
        bool IControl.Disposing
        {
            get
            {
                return this.Disposing;
            }
        }

        bool IControl.Enabled
        {
            get
            {
                return this.Enabled;
            }
            set
            {
                this.Enabled = value;
            }
        }

        bool IControl.HasChildren
        {
            get
            {
                return this.HasChildren;
            }
        }

        int IControl.Height
        {
            get
            {
                return this.Height;
            }
            set
            {
                this.Height = value;
            }
        }

        ImeMode IControl.ImeMode
        {
            get
            {
                return this.ImeMode;
            }
            set
            {
                this.ImeMode = value;
            }
        }

        bool IControl.IsDisposed
        {
            get
            {
                return this.IsDisposed;
            }
        }

        int IControl.Left
        {
            get
            {
                return this.Left;
            }
            set
            {
                this.Left = value;
            }
        }

        Point IControl.Location
        {
            get
            {
                return this.Location;
            }
            set
            {
                this.Location = value;
            }
        }

        string IControl.Name
        {
            get
            {
                return this.Name;
            }
            set
            {
                this.Name = value;
            }
        }

        /// <summary>
        /// Left plus Width: Left 12 and Width 200 give 212.
        /// </summary>
        int IControl.Right
        {
            get
            {
                return this.Right;
            }
        }

        Size IControl.Size
        {
            get
            {
                return this.Size;
            }
            set
            {
                this.Size = value;
            }
        }

        int IControl.TabIndex
        {
            get
            {
                return this.TabIndex;
            }
            set
            {
                this.TabIndex = value;
            }
        }

        /// <summary>
        /// TabStop without this binds to the inherited property, like the members above.
        /// </summary>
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

        object IControl.Tag
        {
            get
            {
                return this.Tag;
            }
            set
            {
                this.Tag = value;
            }
        }

        int IControl.Top
        {
            get
            {
                return this.Top;
            }
            set
            {
                this.Top = value;
            }
        }

        bool IControl.UseWaitCursor
        {
            get
            {
                return this.UseWaitCursor;
            }
            set
            {
                this.UseWaitCursor = value;
            }
        }

        bool IControl.Visible
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
            }
        }

        int IControl.Width
        {
            get
            {
                return this.Width;
            }
            set
            {
                this.Width = value;
            }
        }

        /// <summary>
        /// From here down, each event forwards add and remove to the inherited event of the same
        /// name, with the panel as sender.
        /// </summary>
        event EventHandler IControl.BackColorChanged
        {
            add
            {
                this.BackColorChanged += value;
            }
            remove
            {
                this.BackColorChanged -= value;
            }
        }

        /// <summary>
        /// Tracks the inherited BackgroundImage property. _bgImg is a separate field, so loading a
        /// theme image in UpdateSchema does not raise this event.
        /// </summary>
        event EventHandler IControl.BackgroundImageChanged
        {
            add
            {
                this.BackgroundImageChanged += value;
            }
            remove
            {
                this.BackgroundImageChanged -= value;
            }
        }

        /// <summary>
        /// Concerns BackgroundImageLayout of the inherited property, which does not affect the
        /// stretching done in OnPaint.
        /// </summary>
        event EventHandler IControl.BackgroundImageLayoutChanged
        {
            add
            {
                this.BackgroundImageLayoutChanged += value;
            }
            remove
            {
                this.BackgroundImageLayoutChanged -= value;
            }
        }

        event EventHandler IControl.Click
        {
            add
            {
                this.Click += value;
            }
            remove
            {
                this.Click -= value;
            }
        }

        event EventHandler IControl.ClientSizeChanged
        {
            add
            {
                this.ClientSizeChanged += value;
            }
            remove
            {
                this.ClientSizeChanged -= value;
            }
        }

        event EventHandler IControl.ContextMenuChanged
        {
            add
            {
                this.ContextMenuChanged += value;
            }
            remove
            {
                this.ContextMenuChanged -= value;
            }
        }

        event EventHandler IControl.CursorChanged
        {
            add
            {
                this.CursorChanged += value;
            }
            remove
            {
                this.CursorChanged -= value;
            }
        }

        event EventHandler IControl.DockChanged
        {
            add
            {
                this.DockChanged += value;
            }
            remove
            {
                this.DockChanged -= value;
            }
        }

        event EventHandler IControl.DoubleClick
        {
            add
            {
                this.DoubleClick += value;
            }
            remove
            {
                this.DoubleClick -= value;
            }
        }

        event DragEventHandler IControl.DragDrop
        {
            add
            {
                this.DragDrop += value;
            }
            remove
            {
                this.DragDrop -= value;
            }
        }

        event DragEventHandler IControl.DragEnter
        {
            add
            {
                this.DragEnter += value;
            }
            remove
            {
                this.DragEnter -= value;
            }
        }

        event EventHandler IControl.DragLeave
        {
            add
            {
                this.DragLeave += value;
            }
            remove
            {
                this.DragLeave -= value;
            }
        }

        event DragEventHandler IControl.DragOver
        {
            add
            {
                this.DragOver += value;
            }
            remove
            {
                this.DragOver -= value;
            }
        }

        event EventHandler IControl.EnabledChanged
        {
            add
            {
                this.EnabledChanged += value;
            }
            remove
            {
                this.EnabledChanged -= value;
            }
        }

        event EventHandler IControl.Enter
        {
            add
            {
                this.Enter += value;
            }
            remove
            {
                this.Enter -= value;
            }
        }

        event EventHandler IControl.FontChanged
        {
            add
            {
                this.FontChanged += value;
            }
            remove
            {
                this.FontChanged -= value;
            }
        }

        event EventHandler IControl.ForeColorChanged
        {
            add
            {
                this.ForeColorChanged += value;
            }
            remove
            {
                this.ForeColorChanged -= value;
            }
        }

        event GiveFeedbackEventHandler IControl.GiveFeedback
        {
            add
            {
                this.GiveFeedback += value;
            }
            remove
            {
                this.GiveFeedback -= value;
            }
        }

        event EventHandler IControl.GotFocus
        {
            add
            {
                this.GotFocus += value;
            }
            remove
            {
                this.GotFocus -= value;
            }
        }

        event HelpEventHandler IControl.HelpRequested
        {
            add
            {
                this.HelpRequested += value;
            }
            remove
            {
                this.HelpRequested -= value;
            }
        }

        event InvalidateEventHandler IControl.Invalidated
        {
            add
            {
                this.Invalidated += value;
            }
            remove
            {
                this.Invalidated -= value;
            }
        }

        event KeyEventHandler IControl.KeyDown
        {
            add
            {
                this.KeyDown += value;
            }
            remove
            {
                this.KeyDown -= value;
            }
        }

        event KeyEventHandler IControl.KeyUp
        {
            add
            {
                this.KeyUp += value;
            }
            remove
            {
                this.KeyUp -= value;
            }
        }

        event KeyPressEventHandler IControl.KeyPress
        {
            add
            {
                this.KeyPress += value;
            }
            remove
            {
                this.KeyPress -= value;
            }
        }

        event EventHandler IControl.Leave
        {
            add
            {
                this.Leave += value;
            }
            remove
            {
                this.Leave -= value;
            }
        }

        event EventHandler IControl.LostFocus
        {
            add
            {
                this.LostFocus += value;
            }
            remove
            {
                this.LostFocus -= value;
            }
        }

        event MouseEventHandler IControl.MouseClick
        {
            add
            {
                this.MouseClick += value;
            }
            remove
            {
                this.MouseClick -= value;
            }
        }

        event MouseEventHandler IControl.MouseDoubleClick
        {
            add
            {
                this.MouseDoubleClick += value;
            }
            remove
            {
                this.MouseDoubleClick -= value;
            }
        }

        event EventHandler IControl.MouseEnter
        {
            add
            {
                this.MouseEnter += value;
            }
            remove
            {
                this.MouseEnter -= value;
            }
        }

        event MouseEventHandler IControl.MouseDown
        {
            add
            {
                this.MouseDown += value;
            }
            remove
            {
                this.MouseDown -= value;
            }
        }

        event MouseEventHandler IControl.MouseUp
        {
            add
            {
                this.MouseUp += value;
            }
            remove
            {
                this.MouseUp -= value;
            }
        }

        event EventHandler IControl.MouseHover
        {
            add
            {
                this.MouseHover += value;
            }
            remove
            {
                this.MouseHover -= value;
            }
        }

        event EventHandler IControl.MouseLeave
        {
            add
            {
                this.MouseLeave += value;
            }
            remove
            {
                this.MouseLeave -= value;
            }
        }

        event MouseEventHandler IControl.MouseMove
        {
            add
            {
                this.MouseMove += value;
            }
            remove
            {
                this.MouseMove -= value;
            }
        }

        event MouseEventHandler IControl.MouseWheel
        {
            add
            {
                this.MouseWheel += value;
            }
            remove
            {
                this.MouseWheel -= value;
            }
        }

        event EventHandler IControl.ParentChanged
        {
            add
            {
                this.ParentChanged += value;
            }
            remove
            {
                this.ParentChanged -= value;
            }
        }

        event EventHandler IControl.RegionChanged
        {
            add
            {
                this.RegionChanged += value;
            }
            remove
            {
                this.RegionChanged -= value;
            }
        }

        event EventHandler IControl.Resize
        {
            add
            {
                this.Resize += value;
            }
            remove
            {
                this.Resize -= value;
            }
        }

        event EventHandler IControl.SizeChanged
        {
            add
            {
                this.SizeChanged += value;
            }
            remove
            {
                this.SizeChanged -= value;
            }
        }

        event EventHandler IControl.TabIndexChanged
        {
            add
            {
                this.TabIndexChanged += value;
            }
            remove
            {
                this.TabIndexChanged -= value;
            }
        }

        event EventHandler IControl.TabStopChanged
        {
            add
            {
                this.TabStopChanged += value;
            }
            remove
            {
                this.TabStopChanged -= value;
            }
        }

        event EventHandler IControl.TextChanged
        {
            add
            {
                this.TextChanged += value;
            }
            remove
            {
                this.TextChanged -= value;
            }
        }

        event EventHandler IControl.Validated
        {
            add
            {
                this.Validated += value;
            }
            remove
            {
                this.Validated -= value;
            }
        }

        /// <summary>
        /// A handler that sets Cancel on the event arguments keeps the focus on the panel.
        /// </summary>
        event CancelEventHandler IControl.Validating
        {
            add
            {
                this.Validating += value;
            }
            remove
            {
                this.Validating -= value;
            }
        }

        /// <summary>
        /// Final forwarded event. Handlers added here or directly on the panel share one list.
        /// </summary>
        event EventHandler IControl.VisibleChanged
        {
            add
            {
                this.VisibleChanged += value;
            }
            remove
            {
                this.VisibleChanged -= value;
            }
        }
        #endregion
    }
}
