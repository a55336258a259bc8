/*
 * Shows a borderless label whose displayed Image changes with the mouse and the enabled state, and
 * paints that image stretched over the whole control with centred text on top. A ThemeAdapter
 * supplies the normal, hover and push pictures: UpdateTheme gives it the theme and then calls
 * UpdateSchema. UpdateSchema then either merges object-level and theme-level element settings or
 * reads one available element, and any missing hover or push picture falls back to the normal one.
 * SetForeColor and SetBackColor remember the previous colour so the Reset methods can restore it.
 * The ILabel and IControl members forward to the inherited Label and Control members.
 */
using System;
using System.Diagnostics;

using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx {
    public class ElvavelHoverableLabel : Label, ILabel, IControl, IThemedControl {
        /// <summary>
        /// Keyed to "hoverable-label" in the constructor. It supplies the images, colours, elements
        /// and the merge decision that UpdateSchema reads, so it must receive a theme through
        /// UpdateTheme before the schema methods give useful images.
        /// </summary>
        private ThemeAdapter<HoverableElement> _theme;

        /// <summary>
        /// The state pictures the mouse handlers swap into Image. The schema methods overwrite
        /// normal, hover and push. The disabled picture is set only through ImageDisable, so it
        /// stays null unless a caller assigns it.
        /// </summary>
        private Image _imageNormal, _imageHover, _imagePush;
        private Image _imageDisable;

        /// <summary>
        /// A snapshot taken just before each SetForeColor or SetBackColor call. After two calls in
        /// a row, the snapshot holds the colour set by the first call, so a Reset restores that
        /// colour rather than the one from before both calls.
        /// </summary>
        private Color _oldForeColor;
        private Color _oldBackColor;

        /// <summary>
        /// Storing a picture here does not change the visible Image. It appears only when a mouse
        /// or enabled-state handler next selects it, and a later UpdateSchema overwrites the
        /// normal, hover and push pictures.
        /// </summary>
        public Image ImageNormal {
            get { return _imageNormal; }
            set { _imageNormal = value; }
        }

        public Image ImageHover {
            get { return _imageHover; }
            set { _imageHover = value; }
        }

        public Image ImagePush {
            get { return _imagePush; }
            set { _imagePush = value; }
        }

        public Image ImageDisable {
            get { return _imageDisable; }
            set { _imageDisable = value; }
        }

        /// <summary>
        /// Only the merged schema path changes this, from the object element's ShowText. The
        /// theme-only path leaves whatever value was there before, which is true initially.
        /// </summary>
        bool _showText = true;

        Color _foucsCueColor = Color.Empty;

        /// <summary>
        /// AutoSize is off, so the size comes from the caller or layout. Margin and padding are
        /// zero, and the background is transparent. No theme is applied here, so all state pictures
        /// are null until UpdateTheme runs. The EnabledChanged subscription keeps Image in step
        /// with the enabled state.
        /// </summary>
        public ElvavelHoverableLabel(string name) {
            _theme = new ThemeAdapter<HoverableElement>("hoverable-label");

            Name = name;
            this.AutoSize = false;
            this.BackColor = Color.Transparent;
            this.Margin = new Padding(0);
            this.Padding = new Padding(0);

            this.EnabledChanged += new EventHandler(OnEnabledChanged);
        }

        /// <summary>
        /// These members hide the base ones with interface-typed versions. Because of the 'as'
        /// casts, assigning a value that is not the matching WinForms type stores null in the base
        /// member. Reading returns null when the base object does not implement the interface.
        /// </summary>
        public new IContextMenu ContextMenu {
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as ContextMenu; }
        }

        public new IContextMenuStrip ContextMenuStrip {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as ContextMenuStrip; }
        }

        public new IControl Parent {
            get { return base.Parent as IControl; }
            set { base.Parent = value as Control; }
        }

        public new IControl TopLevelControl {
            get { return base.TopLevelControl as IControl; }
        }

        public new System.Collections.IList Controls {
            get { return base.Controls; }
        }

        public object GetControlObj() {
            return this;
        }

        /// <summary>
        /// Keeps the current colour first so ResetDefaultForeColor can put it back. The current
        /// colour is also handed to GetAppColor alongside the app ID.
        /// </summary>
        public void SetForeColor(string appID) {
            _oldForeColor = this.ForeColor;
            this.ForeColor = _theme.GetAppColor(appID, this.ForeColor);
        }

        public void SetBackColor(string appID) {
            _oldBackColor = this.BackColor;
            this.BackColor = _theme.GetAppColor(appID, this.BackColor);
        }

        public void ResetDefaultForeColor() {
            this.ForeColor = _oldForeColor;
        }

        public void ResetDefaultBackColor() {
            this.BackColor = _oldBackColor;
        }

        public string LayoutPath {
            get { return _theme.LayoutPath; }
        }

        /// <summary>
        /// Layout is suspended around both steps, and ResumeLayout(false) is followed by an
        /// explicit PerformLayout. This gives one layout pass after the theme and schema have both
        /// changed. SetTheme must come first because UpdateSchema reads the adapter's new state.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent) {
            this.SuspendLayout();
            _theme.SetTheme(theme, parent, this);
            UpdateSchema();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The adapter refreshes itself against this control first, and then ShouldMergeTheme picks
        /// the path. The merged path also sets text visibility, the focus-cue colour and Visible.
        /// The theme-only path sets only the pictures. Both paths end by showing the normal
        /// picture.
        /// </summary>
        public void UpdateSchema() {
            _theme.UpdateSchema(this);

            if (_theme.ShouldMergeTheme) {
                UpdateSchemaFromBoth();
            } else {
                UpdateSchemaFromTheme(_theme.AvailableElement);
            }
        }

        /// <summary>
        /// base.OnPaint is not called, so this replaces Label's own rendering. The image is
        /// stretched to the full Width by Height regardless of its aspect ratio, so a 16x16 picture
        /// on a 100x30 label is drawn at 100x30. The text is centred both ways in ForeColor. Any
        /// exception is written to Trace instead of propagating out of the paint cycle.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            try {
                Rectangle rect = new Rectangle(0, 0, Width, Height);

                if (Image != null) {
                    e.Graphics.DrawImage(Image, rect);
                }

                if (_showText) {
                    using (SolidBrush brush = new SolidBrush(ForeColor)) {
                        StringFormat format = new StringFormat(StringFormat.GenericDefault);

                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;

                        e.Graphics.DrawString(this.Text, this.Font, brush, rect, format);
                    }
                }

            } catch(System.Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Each mouse handler changes Image only while Enabled, so the disabled picture survives
        /// pointer movement. The reference check skips assigning the picture already shown. The
        /// sequence is enter to hover, down to push, up to hover and leave to normal. The base
        /// handler still runs, so subscribers receive the event.
        /// </summary>
        protected override void OnMouseEnter(System.EventArgs e) {
            try {
                if (Enabled && ! object.ReferenceEquals(Image, _imageHover)) {
                    Image = _imageHover;
                }

                base.OnMouseEnter(e);
            } catch(System.Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        protected override void OnMouseLeave(System.EventArgs e) {
            try {
                if (Enabled && ! object.ReferenceEquals(Image, _imageNormal)) {
                    Image = _imageNormal;
                }

                base.OnMouseLeave(e);
            } catch (System.Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Each move puts back the hover picture when anything else is shown. For example, after a
        /// schema update resets Image to normal while the pointer is inside, the next move restores
        /// hover.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
            try {
                if (Enabled && ! object.ReferenceEquals(Image, _imageHover)) {
                    Image = _imageHover;
                }
                base.OnMouseMove(e);
            } catch (System.Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            try {
                if (Enabled && ! object.ReferenceEquals(Image, _imagePush)) {
                    Image = _imagePush;
                }
                base.OnMouseDown(e);
            } catch (System.Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            try {
                if (Enabled && !object.ReferenceEquals(Image, _imageHover)) {
                    Image = _imageHover;
                }
                base.OnMouseUp(e);
            } catch (System.Exception ex) {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// ShowText and Visible always come from the object element. The pictures and focus-cue
        /// colour come from one element: the object's if its BgImage is not None, otherwise the
        /// theme's. So per-state pictures are never mixed. For example, if the object sets only
        /// BgImage, hover falls back to the object's normal picture, not the theme's hover picture.
        /// </summary>
        private void UpdateSchemaFromBoth() {
            _showText = _theme.ObjElement.ShowText;

            HoverableElement elem = null;

            if (_theme.ObjElement.BgImage != DecorationImage.None) {
                elem = _theme.ObjElement;
            } else {
                elem = _theme.Element;
            }

            _imageNormal = _theme.GetImage(elem.BgImage);
            _imageHover = _theme.GetImage(elem.BgImageHover);
            _imagePush = _theme.GetImage(elem.BgImagePush);

            // Falling back to the normal picture keeps a state without its own picture from
            // showing as blank.
            if (_imageHover == null) {
                _imageHover = _imageNormal;
            }

            if (_imagePush == null) {
                _imagePush = _imageNormal;
            }

            _foucsCueColor = _theme.GetColor(elem.FocusCueColor);

            Visible = _theme.ObjElement.Visible;

            // Shows the normal picture even if the control is disabled or the pointer is over it.
            // The disabled picture returns only when EnabledChanged next fires with Enabled false.
            Image = _imageNormal;
        }

        /// <summary>
        /// The element passed in is the adapter's AvailableElement. _showText, Visible and the
        /// focus-cue colour are untouched, so they keep their values from an earlier merged update
        /// or the defaults.
        /// </summary>
        private void UpdateSchemaFromTheme(HoverableElement btnTheme) {
            _imageNormal = _theme.GetImage(btnTheme.BgImage);
            _imageHover = _theme.GetImage(btnTheme.BgImageHover);
            _imagePush = _theme.GetImage(btnTheme.BgImagePush);

            if (_imageHover == null) {
                _imageHover = _imageNormal;
            }

            if (_imagePush == null) {
                _imagePush = _imageNormal;
            }

            Image = _imageNormal;
        }

        /// <summary>
        /// Re-enabling shows the normal picture even if the pointer is over the control. Disabling
        /// shows the disabled picture, which is null unless ImageDisable was set, leaving only the
        /// text. Invalidate followed by Update repaints at once rather than waiting for the message
        /// queue.
        /// </summary>
        private void OnEnabledChanged(object sender, EventArgs e) {
            if (Enabled) {
                Image = _imageNormal;
            } else {
                Image = _imageDisable;
            }

            Invalidate();
            Update();
        }

        /// <summary>
        /// Setting Image this way bypasses the state pictures, and the next mouse event while
        /// enabled replaces it.
        /// </summary>
        Image ILabel.Image {
            get { return Image; }
            set { Image = value; }
        }

        /// <summary>
        /// Inside these explicit implementations, 'this.X' resolves to the inherited Control
        /// member, not back to the interface member, so each call forwards once without recursion.
        /// </summary>
        System.IAsyncResult IControl.BeginInvoke(System.Delegate c) {
            return this.BeginInvoke(c);
        }

        void IControl.BringToFront() {
            this.BringToFront();
        }

        void IControl.DrawToBitmap(Bitmap c, Rectangle e) {
            this.DrawToBitmap(c, e);
        }

        DragDropEffects IControl.DoDragDrop(object c, DragDropEffects e) {
            return this.DoDragDrop(c, e);
        }

        bool IControl.Focus() {
            return this.Focus();
        }

        void IControl.Hide() {
            this.Hide();
        }

        void IControl.Invalidate() {
            this.Invalidate();
        }

        void IControl.Invalidate(System.Drawing.Rectangle c) {
            this.Invalidate(c);
        }

        void IControl.PerformLayout() {
            this.PerformLayout();
        }

        System.Drawing.Point IControl.PointToClient(System.Drawing.Point c) {
            return this.PointToClient(c);
        }

        System.Drawing.Point IControl.PointToScreen(System.Drawing.Point c) {
            return this.PointToScreen(c);
        }

        System.Drawing.Rectangle IControl.RectangleToClient(System.Drawing.Rectangle c) {
            return this.RectangleToClient(c);
        }

        System.Drawing.Rectangle IControl.RectangleToScreen(System.Drawing.Rectangle c) {
            return this.RectangleToScreen(c);
        }

        void IControl.Select() {
            this.Select();
        }

        void IControl.SendToBack() {
            this.SendToBack();
        }

        void IControl.Show() {
            this.Show();
        }

        void IControl.SuspendLayout() {
            this.SuspendLayout();
        }

        void IControl.Update() {
            this.Update();
        }

        int IControl.Bottom {
            get { return this.Bottom; }
        }

        bool IControl.CanFocus {
            get { return this.CanFocus; }
        }

        bool IControl.CausesValidation {
            get { return this.CausesValidation; }
            set { this.CausesValidation = value; }
        }

        System.Drawing.Rectangle IControl.ClientRectangle {
            get { return this.ClientRectangle; }
        }

        System.Drawing.Size IControl.ClientSize {
            get { return this.ClientSize; }
            set { this.ClientSize = value; }
        }

        bool IControl.ContainsFocus {
            get { return this.ContainsFocus; }
        }

        bool IControl.Created {
            get { return this.Created; }
        }

        bool IControl.Disposing {
            get { return this.Disposing; }
        }

        bool IControl.Enabled {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }

        bool IControl.HasChildren {
            get { return this.HasChildren; }
        }

        int IControl.Height {
            get { return this.Height; }
            set { this.Height = value; }
        }

        ImeMode IControl.ImeMode {
            get { return this.ImeMode; }
            set { this.ImeMode = value; }
        }

        bool IControl.IsDisposed {
            get { return this.IsDisposed; }
        }

        int IControl.Left {
            get { return this.Left; }
            set { this.Left = value; }
        }

        System.Drawing.Point IControl.Location {
            get { return this.Location; }
            set { this.Location = value; }
        }

        string IControl.Name {
            get { return this.Name; }
            set { this.Name = value; }
        }

        int IControl.Right {
            get { return this.Right; }
        }

        System.Drawing.Size IControl.Size {
            get { return this.Size; }
            set { this.Size = value; }
        }

        int IControl.TabIndex {
            get { return this.TabIndex; }
            set { this.TabIndex = value; }
        }

        bool IControl.TabStop {
            get { return this.TabStop; }
            set { this.TabStop = value; }
        }

        object IControl.Tag {
            get { return this.Tag; }
            set { this.Tag = value; }
        }

        int IControl.Top {
            get { return this.Top; }
            set { this.Top = value; }
        }

        bool IControl.UseWaitCursor {
            get { return this.UseWaitCursor; }
            set { this.UseWaitCursor = value; }
        }

        bool IControl.Visible {
            get { return this.Visible; }
            set { this.Visible = value; }
        }

        int IControl.Width {
            get { return this.Width; }
            set { this.Width = value; }
        }

        /// <summary>
        /// Subscriptions are forwarded to the inherited Control events, so handlers added through
        /// IControl are raised by the label with the label itself as sender.
        /// </summary>
        event EventHandler IControl.BackColorChanged {
            add { this.BackColorChanged += value; }
            remove { this.BackColorChanged -= value; }
        }

        event EventHandler IControl.BackgroundImageChanged {
            add { this.BackgroundImageChanged += value; }
            remove { this.BackgroundImageChanged -= value; }
        }

        event EventHandler IControl.BackgroundImageLayoutChanged {
            add { this.BackgroundImageLayoutChanged += value; }
            remove { this.BackgroundImageLayoutChanged -= value; }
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
            add { this.ContextMenuChanged += value; }
            remove { this.ContextMenuChanged -= value; }
        }

        event EventHandler IControl.CursorChanged {
            add { this.CursorChanged += value; }
            remove { this.CursorChanged -= value; }
        }

        event EventHandler IControl.DockChanged {
            add { this.DockChanged += value; }
            remove { this.DockChanged -= value; }
        }

        event EventHandler IControl.DoubleClick {
            add { this.DoubleClick += value; }
            remove { this.DoubleClick -= value; }
        }

        event DragEventHandler IControl.DragDrop {
            add { this.DragDrop += value; }
            remove { this.DragDrop -= value; }
        }

        event DragEventHandler IControl.DragEnter {
            add { this.DragEnter += value; }
            remove { this.DragEnter -= value; }
        }

        event EventHandler IControl.DragLeave {
            add { this.DragLeave += value; }
            remove { this.DragLeave -= value; }
        }

        event DragEventHandler IControl.DragOver {
            add { this.DragOver += value; }
            remove { this.DragOver -= value; }
        }

        event EventHandler IControl.EnabledChanged {
            add { this.EnabledChanged += value; }
            remove { this.EnabledChanged -= value; }
        }

        event EventHandler IControl.Enter {
            add { this.Enter += value; }
            remove { this.Enter -= value; }
        }

        event EventHandler IControl.FontChanged {
            add { this.FontChanged += value; }
            remove { this.FontChanged -= value; }
        }

        event EventHandler IControl.ForeColorChanged {
            add { this.ForeColorChanged += value; }
            remove { this.ForeColorChanged -= value; }
        }

        event GiveFeedbackEventHandler IControl.GiveFeedback {
            add { this.GiveFeedback += value; }
            remove { this.GiveFeedback -= value; }
        }

        event EventHandler IControl.GotFocus {
            add { this.GotFocus += value; }
            remove { this.GotFocus -= value; }
        }

        event HelpEventHandler IControl.HelpRequested {
            add { this.HelpRequested += value; }
            remove { this.HelpRequested -= value; }
        }

        event InvalidateEventHandler IControl.Invalidated {
            add { this.Invalidated += value; }
            remove { this.Invalidated -= value; }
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
            add { this.Leave += value; }
            remove { this.Leave -= value; }
        }

        event EventHandler IControl.LostFocus {
            add { this.LostFocus += value; }
            remove { this.LostFocus -= value; }
        }

        event MouseEventHandler IControl.MouseClick {
            add { this.MouseClick += value; }
            remove { this.MouseClick -= value; }
        }

        event MouseEventHandler IControl.MouseDoubleClick {
            add { this.MouseDoubleClick += value; }
            remove { this.MouseDoubleClick -= value; }
        }

        event EventHandler IControl.MouseEnter {
            add { this.MouseEnter += value; }
            remove { this.MouseEnter -= value; }
        }

        event MouseEventHandler IControl.MouseDown {
            add { this.MouseDown += value; }
            remove { this.MouseDown -= value; }
        }

        event MouseEventHandler IControl.MouseUp {
            add { this.MouseUp += value; }
            remove { this.MouseUp -= value; }
        }

        event EventHandler IControl.MouseHover {
            add { this.MouseHover += value; }
            remove { this.MouseHover -= value; }
        }

        event EventHandler IControl.MouseLeave {
            add { this.MouseLeave += value; }
            remove { this.MouseLeave -= value; }
        }

        event MouseEventHandler IControl.MouseMove {
            add { this.MouseMove += value; }
            remove { this.MouseMove -= value; }
        }

        event MouseEventHandler IControl.MouseWheel {
            add { this.MouseWheel += value; }
            remove { this.MouseWheel -= value; }
        }

        event EventHandler IControl.ParentChanged {
            add { this.ParentChanged += value; }
            remove { this.ParentChanged -= value; }
        }

        event EventHandler IControl.RegionChanged {
            add { this.RegionChanged += value; }
            remove { this.RegionChanged -= value; }
        }

        event EventHandler IControl.Resize {
            add { this.Resize += value; }
            remove { this.Resize -= value; }
        }

        event EventHandler IControl.SizeChanged {
            add { this.SizeChanged += value; }
            remove { this.SizeChanged -= value; }
        }

        event EventHandler IControl.TabIndexChanged {
            add { this.TabIndexChanged += value; }
            remove { this.TabIndexChanged -= value; }
        }

        event EventHandler IControl.TabStopChanged {
            add { this.TabStopChanged += value; }
            remove { this.TabStopChanged -= value; }
        }

        event EventHandler IControl.TextChanged {
            add { this.TextChanged += value; }
            remove { this.TextChanged -= value; }
        }

        event EventHandler IControl.Validated {
            add { this.Validated += value; }
            remove { this.Validated -= value; }
        }

        event System.ComponentModel.CancelEventHandler IControl.Validating {
            add { this.Validating += value; }
            remove { this.Validating -= value; }
        }

        event EventHandler IControl.VisibleChanged {
            add { this.VisibleChanged += value; }
            remove { this.VisibleChanged -= value; }
        }
    }
}
