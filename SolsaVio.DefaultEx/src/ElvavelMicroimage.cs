/*
 * A WinForms user control that hosts a WebPageImagePanel inside a padded frame and paints a
 * rounded, bordered background behind it. Item add and remove calls go straight to the panel, and
 * the panel's open, close and context-menu events are re-raised from this control. Theme data
 * flows through a ThemeAdapter: SetTheme or UpdateTheme load a theme, then colours read from it
 * are stored in fields that OnPaint uses and are also copied onto the panel. The constructor runs
 * InitializeComponent before touching _containPanel and creates _theme as the last step of its try
 * block, so every theme call depends on that step having been reached. The long tail of explicit
 * IControl members forwards each call, property and event to the base Control.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Rounded, themed frame around a scrolling panel of web page items; exposed to callers through
    /// IMicroimage, IControl and IThemedControl.
    /// </summary>
    public class ElvavelMicroimage : UserControl, IMicroimage, IControl, IThemedControl
    {
        #region "Private components"
        private IContainer components;
        /// <summary>
        /// Inner item panel; docked Fill, so WinForms sizes it to the client area minus this
        /// control's Padding.
        /// </summary>
        private WebPageImagePanel _containPanel;
        /// <summary>
        /// Stroke colour of the painted background; also copied to the panel as its item border
        /// colour.
        /// </summary>
        private Color _borderColor;
        /// <summary>
        /// Fill colour of the painted background; also used as the panel's BackColor so the two
        /// blend.
        /// </summary>
        private Color _imageAreaColor;
        /// <summary>
        /// Theme source keyed "microimage-list"; assigned only at the end of the constructor.
        /// </summary>
        private ThemeAdapter<MicroImageTheme> _theme;
        #endregion

        #region "VSIDE code"
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; child controls such as _containPanel
            // are disposed by base.Dispose.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the panel and default geometry: with Size 180 and Padding 15 the panel lands at
        /// (15,15) as 150x150, matching its explicit Location and Size.
        /// </summary>
        private void InitializeComponent ()
        {
            this._containPanel = new WebPageImagePanel();
            // Batches the property changes below; ResumeLayout(false) ends the batch without
            // forcing an immediate layout pass.
            this.SuspendLayout();

            //containPanel
            this._containPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._containPanel.AutoScroll = true;
            this._containPanel.Location = new System.Drawing.Point(15, 15);
            this._containPanel.Size = new System.Drawing.Size(150, 150);
            // Dock Fill takes over from Anchor, Location and Size once layout runs.
            this._containPanel.Dock = DockStyle.Fill;
            this._containPanel.TabIndex = 0;
            //ElvavelMicroimage
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 12.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Size = new System.Drawing.Size(180, 180);
            this.Controls.Add(this._containPanel);
            this.Name = "ElvavelMicroimage";
            this.Padding = new System.Windows.Forms.Padding (15);
            this.ResumeLayout(false);
        }
        #endregion

        #region IControl interface members

        #region "Events"
        public event EventHandler<WebPageMicroImageEventArgs> CloseClicked;
        public event EventHandler<WebPageMicroImageEventArgs> OpenClicked;
        public event EventHandler<MainTabPageContextMenuEventArgs> PopupContextMenu;
        /// <summary>
        /// Hides Control.LostFocus; only subscribers reaching this control through its own type get
        /// this event, raised from OnLostFocus.
        /// </summary>
        public new event System.EventHandler LostFocus;
        /// <summary>
        /// Raised when focus has left this control and every child, unlike LostFocus, which also
        /// fires when focus moves inward.
        /// </summary>
        public event System.EventHandler LostAllFocus;

        /// <summary>
        /// Passes focus straight on to the panel so keyboard input reaches the items.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus (e);
            _containPanel.Focus();
        }

        /// <summary>
        /// A click on the painted border, outside the panel, still moves focus into the panel.
        /// </summary>
        protected override void OnMouseDown (System.Windows.Forms.MouseEventArgs e)
        {
           base.OnMouseDown (e);
           _containPanel.Focus ();
        }

        /// <summary>
        /// Raises the hiding LostFocus first, then checks whether focus has left the whole control.
        /// When OnGotFocus hands focus to the panel, this runs too, but ContainsFocus is then true,
        /// so LostAllFocus is not raised.
        /// </summary>
        protected override void OnLostFocus (System.EventArgs e)
        {
           base.OnLostFocus (e);
           if (LostFocus != null) {
              LostFocus (this, e);
           }
           OnLostAllFocus (e);
        }

        /// <summary>
        /// Internal, so other code in the assembly can trigger the same check; it raises nothing
        /// while this control or any child still holds focus.
        /// </summary>
        internal void OnLostAllFocus (EventArgs e)
        {
           if (!this.ContainsFocus && LostAllFocus != null) {
              LostAllFocus (this, e);
           }
        }

        #endregion
        #endregion

        #region "Variables"
        /// <summary>
        /// Corner radii for the painted background, in pixels; UpdateTheme sets both to the theme's
        /// ArcRadiu.
        /// </summary>
        int _arcXR = 20;
        int _arcYR = 20;
        /// <summary>
        /// Inset of the painted background from the control's edges; no shown code changes it, so
        /// it stays independent of Padding.
        /// </summary>
        System.Windows.Forms.Padding _paddingBg = new System.Windows.Forms.Padding(10, 10, 10, 10);
        #endregion

        #region "Constructor"
        /// <summary>
        /// Padding applied by the constructor, replacing the 15 set in InitializeComponent.
        /// </summary>
        System.Windows.Forms.Padding _padding = new System.Windows.Forms.Padding (20,20,20,20);
        /// <summary>
        /// The given name replaces the designer name. Any exception is traced and swallowed, so a
        /// partly built control can still be returned.
        /// </summary>
        public ElvavelMicroimage (string name)
        {
            try {
                InitializeComponent();
                this.Name = name;

                // Double buffering stops flicker from the custom background painting.
                this.DoubleBuffered = true;
                this.Padding = _padding;

                _containPanel.Location = new System.Drawing.Point(_padding.Left, _padding.Top);
                // With Size 180 and padding 20, the panel is placed at (20,20) as 140x140, the
                // same area Dock Fill gives it.
                _containPanel.Size = new System.Drawing.Size(this.Size.Width  - _padding.Left - _padding.Right, this.Size.Height - _padding.Top - _padding.Bottom);

                // Close-button images stay empty until SetTheme loads them from the theme.
                _containPanel.ImgClose = null;
                _containPanel.ImgCloseH = null;
                _containPanel.ImgCloseP = null;

                _containPanel.CloseClicked += new EventHandler<WebPageMicroImageEventArgs>(OnCloseClicked);
                _containPanel.OpenClicked += new EventHandler<WebPageMicroImageEventArgs>(OnOpenClicked);
                _containPanel.PopupContextMenu += new EventHandler<MainTabPageContextMenuEventArgs>(OnPopupContextMenu);
                // The background shape depends on the control's size, so every resize repaints the
                // whole control.
                this.ResizeRedraw = true;
                _theme = new ThemeAdapter<MicroImageTheme>("microimage-list");
            } catch (Exception ex) {
               Trace.WriteLine (ex.ToString());
            }
        }

        /// <summary>
        /// Unlike open and close, this passes the original sender, the inner panel, on to
        /// subscribers.
        /// </summary>
        private void OnPopupContextMenu(object sender, MainTabPageContextMenuEventArgs e)
        {
            if (PopupContextMenu != null) {
                PopupContextMenu(sender, e);
            }
        }

        /// <summary>
        /// Loads the theme with no parent, then sets the close-button images and the item hover
        /// border colour, which UpdateSchema does not set. There is no try block here, so
        /// exceptions reach the caller.
        /// </summary>
        public void SetTheme (Theme theme)
        {
            _theme.SetTheme (theme, null, this);

            _containPanel.ImgClose = _theme.GetAppImage("close-btn-img", null);
            _containPanel.ImgCloseH = _theme.GetAppImage("close-btn-img-h", null);
            _containPanel.ImgCloseP = _theme.GetAppImage("close-btn-img-p", null);
            // Colours are resolved from the theme element names through the adapter.
            BackColor = _theme.GetColor(_theme.Element.BgColor);
            _borderColor = _theme.GetColor(_theme.Element.InnerBorderColor);
            _imageAreaColor = _theme.GetColor(_theme.Element.InnerBgColor);

            _containPanel.ItemBorderHoverColor = _theme.GetColor(_theme.Element.InnerBorderHoverColor);
            _containPanel.ItemBorderColor = _borderColor;
            _containPanel.BackColor = _imageAreaColor;
        }
        #endregion

        #region IMicroImage interface members
        /// <summary>
        /// Indices and ordering of items are handled entirely by the panel.
        /// </summary>
        public void AddWebPageItem(WebPageItem item)
        {
            _containPanel.AddWebPageItem(item);
        }

        public void RemoveWebPageItem(int index)
        {
            _containPanel.RemoveWebPageItem(index);
        }

        public void RemoveAllWebPageItem()
        {
            _containPanel.RemoveAllWebPageItem();
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Re-raised with this control as sender, so subscribers see the ElvavelMicroimage rather than
        /// the inner panel. With no subscribers nothing happens.
        /// </summary>
        private void OnOpenClicked(object sender, WebPageMicroImageEventArgs e)
        {
            if (OpenClicked != null) {
                OpenClicked(this, e);
            }
        }

        /// <summary>
        /// Same pattern as OnOpenClicked: re-raised with this control as sender.
        /// </summary>
        private void OnCloseClicked(object sender, WebPageMicroImageEventArgs e)
        {
            if (CloseClicked != null) {
                CloseClicked(this, e);
            }
        }

        #endregion

        #region Drawing
        /// <summary>
        /// Painting errors are traced rather than thrown, so a bad theme colour cannot break the
        /// paint cycle.
        /// </summary>
        protected override void OnPaint (System.Windows.Forms.PaintEventArgs e)
        {
            try {
                // Width and height subtract twice the right and bottom insets; with 180x180 and
                // insets of 10 the rectangle is (10,10,160,160).
                Rectangle r = new Rectangle(_paddingBg.Left, _paddingBg.Top, this.Width - (_paddingBg.Right * 2), this.Height - (_paddingBg.Bottom * 2));
                DrawBgRectang(r, e.Graphics);
            } catch (Exception ex) {
                Trace.WriteLine (ex.ToString());
            }
        }

        /// <summary>
        /// Builds a clockwise rounded rectangle from four corner arcs; GraphicsPath joins each arc
        /// to the next with a straight edge. With bg (10,10,160,160) and radius 20, the arc boxes
        /// are (10,10), (129,10), (129,129) and (10,129), each 40x40. The -1 makes the right and
        /// bottom arcs end at 169, the rectangle's last pixel (10 + 160 - 1). If bg is smaller than
        /// twice the radius, the arc boxes overlap.
        /// </summary>
        private void DrawBgRectang (Rectangle bg, Graphics g)
        {
            Pen p = new Pen(_borderColor);
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            using (SolidBrush s = new SolidBrush(_imageAreaColor)) {
                path.AddArc(new Rectangle(bg.X, bg.Y, _arcXR * 2, _arcYR * 2), 180, 90);
                path.AddArc(new Rectangle(bg.X + (bg.Width - (_arcXR * 2) - 1), bg.Y, _arcXR * 2, _arcYR * 2), 270, 90);
                path.AddArc(new Rectangle(bg.X + (bg.Width - (_arcXR * 2) -1), bg.Y + (bg.Height - _arcYR - _arcYR - 1), _arcXR * 2, _arcYR * 2), 0, 90);
                path.AddArc(new Rectangle(bg.X, bg.Y + (bg.Height - _arcYR - _arcYR - 1), _arcXR * 2, _arcYR * 2), 90, 90);
                // Closes the left edge, from the bottom-left arc's start up to the top-left arc's
                // start.
                path.AddLine(bg.X, bg.Y + (bg.Height - _arcYR - _arcYR - 1), bg.X, bg.Y + _arcYR);
                // Fill comes before the stroke so the border is drawn on top of the fill edge.
                g.FillPath(s, path);
                g.DrawPath(p, path);
            }
            path.Dispose();
            p.Dispose();
        }
        #endregion

        #region IMicroimage interface members

        /// <summary>
        /// Both directions use "as": a menu that is not also an IContextMenu reads as null, and
        /// assigning a value that is not a WinForms ContextMenu clears the base menu.
        /// </summary>
        public new IContextMenu ContextMenu {
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as System.Windows.Forms.ContextMenu; }
        }

        public new IContextMenuStrip ContextMenuStrip {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as System.Windows.Forms.ContextMenuStrip; }
        }

        /// <summary>
        /// A real parent that does not implement IControl reads as null here even though the
        /// control is parented.
        /// </summary>
        public new IControl Parent {
            get { return base.Parent as IControl; }
            set { base.Parent = value as Control; }
        }

        public new IControl TopLevelControl {
            get { return base.TopLevelControl as IControl; }
        }

        /// <summary>
        /// Exposes the live base ControlCollection, so changes through this list add or remove real
        /// child controls.
        /// </summary>
        public new IList Controls {
            get { return base.Controls; }
        }

        /// <summary>
        /// Lets callers that hold only an interface get back the underlying Control instance.
        /// </summary>
        public object GetControlObj ()
        {
            return this;
        }

        public string LayoutPath {
            get { return _theme.LayoutPath; }
        }

        /// <summary>
        /// Order matters: the theme with its parent is loaded first, then radius, padding and item
        /// sizing are read from its element, and UpdateSchema runs last for the colours. Close
        /// images and the hover border colour are left to SetTheme.
        /// </summary>
        public void UpdateTheme (Theme theme, ThemeObject parent)
        {
            _theme.SetTheme (theme, parent, this); 

            // One value drives both radii, so corners are circular arcs.
            _arcXR = _arcYR = _theme.Element.ArcRadiu;

            // Changing Padding re-lays out the docked panel; the painted background still uses the
            // fixed _paddingBg.
            Padding = new System.Windows.Forms.Padding (_theme.Element.InnerBorderPadding.Left, _theme.Element.InnerBorderPadding.Top,
                                                               _theme.Element.InnerBorderPadding.Right, _theme.Element.InnerBorderPadding.Bottom);


            // Item width bounds and rate are handed to the panel, which does its own item layout
            // with them.
            _containPanel.ItemWidthMin = _theme.Element.ItemWidthMin;
            _containPanel.ItemWidthMax = _theme.Element.ItemWidthMax;
            _containPanel.ItemRate = _theme.Element.ItemRate;

            UpdateSchema();
        }

        /// <summary>
        /// Re-reads the colours after a schema change. A failure is traced, and any fields assigned
        /// before it keep their new values.
        /// </summary>
        public void UpdateSchema ()
        {
            try {
                _theme.UpdateSchema (this);
                BackColor = _theme.GetColor(_theme.Element.BgColor);
                _borderColor = _theme.GetColor(_theme.Element.InnerBorderColor);
                _imageAreaColor = _theme.GetColor(_theme.Element.InnerBgColor);

                _containPanel.ItemBorderColor = _borderColor;
                _containPanel.BackColor = _imageAreaColor;
            } catch (Exception ex) {
               Trace.WriteLine (ex.ToString());
            }
        }

        #region IMicroimage interface members

        /// <summary>
        /// The parameterless ResumeLayout also runs any layout that is pending.
        /// </summary>
        void IMicroimage.ResumeLayout ()
        { 
            base.ResumeLayout();
        }

        #endregion

        #region IControl interface members

        /// <summary>
        /// Each explicit IControl member forwards to the base Control, so code holding an IControl
        /// gets normal WinForms behaviour; these members are visible only through the interface.
        /// </summary>
        IAsyncResult IControl.BeginInvoke (Delegate c)
        {
            return base.BeginInvoke (c);
        }

        void IControl.BringToFront ()
        {
            base.BringToFront ();
        }

        void IControl.DrawToBitmap (Bitmap c, Rectangle e)
        {
            base.DrawToBitmap (c, e);
        }

        DragDropEffects IControl.DoDragDrop (object c, DragDropEffects e)
        {
            return base.DoDragDrop (c, e);
        }

        /// <summary>
        /// Focus given through the interface still passes through OnGotFocus, which forwards it to
        /// the panel.
        /// </summary>
        bool IControl.Focus ()
        {
            return base.Focus ();
        }

        void IControl.Hide ()
        {
            base.Hide ();
        }

        void IControl.Invalidate ()
        {
            base.Invalidate ();
        }

        void IControl.Invalidate (Rectangle c)
        {
            base.Invalidate (c);
        }

        void IControl.PerformLayout ()
        {
            base.PerformLayout ();
        }

        Point IControl.PointToClient (Point c)
        {
            return base.PointToClient (c);
        }

        Point IControl.PointToScreen (Point c)
        {
            return base.PointToScreen (c);
        }

        Rectangle IControl.RectangleToClient (Rectangle c)
        {
            return base.RectangleToClient (c);
        }

        Rectangle IControl.RectangleToScreen (Rectangle c)
        {
            return base.RectangleToScreen (c);
        }

        void IControl.Select ()
        {
            base.Select ();
        }

        void IControl.SendToBack ()
        {
            base.SendToBack ();
        }

        void IControl.Show ()
        {
            base.Show ();
        }

        void IControl.SuspendLayout ()
        {
            base.SuspendLayout ();
        }

        void IControl.Update ()
        {
            base.Update ();
        }

        int IControl.Bottom {
            get { return base.Bottom; }
        }

        bool IControl.CanFocus {
            get { return base.CanFocus; }
        }

        bool IControl.CausesValidation {
            get { return base.CausesValidation; }
            set { base.CausesValidation = value; }
        }

        Rectangle IControl.ClientRectangle {
            get { return base.ClientRectangle; }
        }

        Size IControl.ClientSize {
            get { return base.ClientSize; }
            set { base.ClientSize = value; }
        }

        /// <summary>
        /// The same value OnLostAllFocus tests before raising LostAllFocus.
        /// </summary>
        bool IControl.ContainsFocus {
            get { return base.ContainsFocus; }
        }

        bool IControl.Created {
            get { return base.Created; }
        }

        bool IControl.Disposing {
            get { return base.Disposing; }
        }

        bool IControl.Enabled {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        bool IControl.HasChildren {
            get { return base.HasChildren; }
        }

        int IControl.Height {
            get { return base.Height; }
            set { base.Height = value; }
        }

        ImeMode IControl.ImeMode {
            get { return base.ImeMode; }
            set { base.ImeMode = value; }
        }

        bool IControl.IsDisposed {
            get { return base.IsDisposed; }
        }

        int IControl.Left {
            get { return base.Left; }
            set { base.Left = value; }
        }

        Point IControl.Location {
            get { return base.Location; }
            set { base.Location = value; }
        }

        /// <summary>
        /// Returns the name given to the constructor unless it has been reassigned.
        /// </summary>
        string IControl.Name {
            get { return base.Name; }
            set { base.Name = value; }
        }

        int IControl.Right {
            get { return base.Right; }
        }

        Size IControl.Size {
            get { return base.Size; }
            set { base.Size = value; }
        }

        int IControl.TabIndex {
            get { return base.TabIndex; }
            set { base.TabIndex = value; }
        }

        bool IControl.TabStop {
            get { return base.TabStop; }
            set { base.TabStop = value; }
        }

        object IControl.Tag {
            get { return base.Tag; }
            set { base.Tag = value; }
        }

        int IControl.Top {
            get { return base.Top; }
            set { base.Top = value; }
        }

        bool IControl.UseWaitCursor {
            get { return base.UseWaitCursor; }
            set { base.UseWaitCursor = value; }
        }

        bool IControl.Visible {
            get { return base.Visible; }
            set { base.Visible = value; }
        }

        int IControl.Width {
            get { return base.Width; }
            set { base.Width = value; }
        }

        /// <summary>
        /// Event accessors attach handlers directly to the base events, so a handler added through
        /// IControl can be removed through either IControl or Control.
        /// </summary>
        event EventHandler IControl.BackColorChanged {
            add { base.BackColorChanged += value; }
            remove { base.BackColorChanged -= value; }
        }

        event EventHandler IControl.BackgroundImageChanged {
            add { base.BackgroundImageChanged += value; }
            remove { base.BackgroundImageChanged -= value; }
        }

        event EventHandler IControl.BackgroundImageLayoutChanged {
            add { base.BackgroundImageLayoutChanged += value; }
            remove { base.BackgroundImageLayoutChanged -= value; }
        }

        event EventHandler IControl.Click {
            add { base.Click += value; }
            remove { base.Click -= value; }
        }

        event EventHandler IControl.ClientSizeChanged {
            add { base.ClientSizeChanged += value; }
            remove { base.ClientSizeChanged -= value; }
        }

        event EventHandler IControl.ContextMenuChanged {
            add { base.ContextMenuChanged += value; }
            remove { base.ContextMenuChanged -= value; }
        }

        event EventHandler IControl.CursorChanged {
            add { base.CursorChanged += value; }
            remove { base.CursorChanged -= value; }
        }

        event EventHandler IControl.DockChanged {
            add { base.DockChanged += value; }
            remove { base.DockChanged -= value; }
        }

        event EventHandler IControl.DoubleClick {
            add { base.DoubleClick += value; }
            remove { base.DoubleClick -= value; }
        }

        event DragEventHandler IControl.DragDrop {
            add { base.DragDrop += value; }
            remove { base.DragDrop -= value; }
        }

        event DragEventHandler IControl.DragEnter {
            add { base.DragEnter += value; }
            remove { base.DragEnter -= value; }
        }

        event EventHandler IControl.DragLeave {
            add { base.DragLeave += value; }
            remove { base.DragLeave -= value; }
        }

        event DragEventHandler IControl.DragOver {
            add { base.DragOver += value; }
            remove { base.DragOver -= value; }
        }

        event EventHandler IControl.EnabledChanged {
            add { base.EnabledChanged += value; }
            remove { base.EnabledChanged -= value; }
        }

        event EventHandler IControl.Enter {
            add { base.Enter += value; }
            remove { base.Enter -= value; }
        }

        event EventHandler IControl.FontChanged {
            add { base.FontChanged += value; }
            remove { base.FontChanged -= value; }
        }

        event EventHandler IControl.ForeColorChanged {
            add { base.ForeColorChanged += value; }
            remove { base.ForeColorChanged -= value; }
        }

        event GiveFeedbackEventHandler IControl.GiveFeedback {
            add { base.GiveFeedback += value; }
            remove { base.GiveFeedback -= value; }
        }

        /// <summary>
        /// Fires for this control itself, even though focus then moves on to the panel.
        /// </summary>
        event EventHandler IControl.GotFocus {
            add { base.GotFocus += value; }
            remove { base.GotFocus -= value; }
        }

        event HelpEventHandler IControl.HelpRequested {
            add { base.HelpRequested += value; }
            remove { base.HelpRequested -= value; }
        }

        event InvalidateEventHandler IControl.Invalidated {
            add { base.Invalidated += value; }
            remove { base.Invalidated -= value; }
        }

        event KeyEventHandler IControl.KeyDown {
            add { base.KeyDown += value; }
            remove { base.KeyDown -= value; }
        }

        event KeyEventHandler IControl.KeyUp {
            add { base.KeyUp += value; }
            remove { base.KeyUp -= value; }
        }

        event KeyPressEventHandler IControl.KeyPress {
            add { base.KeyPress += value; }
            remove { base.KeyPress -= value; }
        }

        event EventHandler IControl.Leave {
            add { base.Leave += value; }
            remove { base.Leave -= value; }
        }

        event MouseEventHandler IControl.MouseClick {
            add { base.MouseClick += value; }
            remove { base.MouseClick -= value; }
        }

        event MouseEventHandler IControl.MouseDoubleClick {
            add { base.MouseDoubleClick += value; }
            remove { base.MouseDoubleClick -= value; }
        }

        event EventHandler IControl.MouseEnter {
            add { base.MouseEnter += value; }
            remove { base.MouseEnter -= value; }
        }

        event MouseEventHandler IControl.MouseDown {
            add { base.MouseDown += value; }
            remove { base.MouseDown -= value; }
        }

        event MouseEventHandler IControl.MouseUp {
            add { base.MouseUp += value; }
            remove { base.MouseUp -= value; }
        }

        event EventHandler IControl.MouseHover {
            add { base.MouseHover += value; }
            remove { base.MouseHover -= value; }
        }

        event EventHandler IControl.MouseLeave {
            add { base.MouseLeave += value; }
            remove { base.MouseLeave -= value; }
        }

        event MouseEventHandler IControl.MouseMove {
            add { base.MouseMove += value; }
            remove { base.MouseMove -= value; }
        }

        event MouseEventHandler IControl.MouseWheel {
            add { base.MouseWheel += value; }
            remove { base.MouseWheel -= value; }
        }

        event EventHandler IControl.ParentChanged {
            add { base.ParentChanged += value; }
            remove { base.ParentChanged -= value; }
        }

        event EventHandler IControl.RegionChanged {
            add { base.RegionChanged += value; }
            remove { base.RegionChanged -= value; }
        }

        /// <summary>
        /// Because ResizeRedraw is on, each resize also repaints the rounded background.
        /// </summary>
        event EventHandler IControl.Resize {
            add { base.Resize += value; }
            remove { base.Resize -= value; }
        }

        event EventHandler IControl.SizeChanged {
            add { base.SizeChanged += value; }
            remove { base.SizeChanged -= value; }
        }

        event EventHandler IControl.TabIndexChanged {
            add { base.TabIndexChanged += value; }
            remove { base.TabIndexChanged -= value; }
        }

        event EventHandler IControl.TabStopChanged {
            add { base.TabStopChanged += value; }
            remove { base.TabStopChanged -= value; }
        }

        event EventHandler IControl.TextChanged {
            add { base.TextChanged += value; }
            remove { base.TextChanged -= value; }
        }

        event EventHandler IControl.Validated {
            add { base.Validated += value; }
            remove { base.Validated -= value; }
        }

        event CancelEventHandler IControl.Validating {
            add { base.Validating += value; }
            remove { base.Validating -= value; }
        }

        /// <summary>
        /// Forwarded like the other events; hiding the control does not change which child holds
        /// focus.
        /// </summary>
        event EventHandler IControl.VisibleChanged {
            add { base.VisibleChanged += value; }
            remove { base.VisibleChanged -= value; }
        }

        #endregion
        #endregion
    }
}
