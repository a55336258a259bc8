/*
 * A WinForms row that shows a property name and its value in the two panels of a split container,
 * with click-to-edit by swapping in editor controls the caller supplies. Clicking a label copies
 * its text into the matching editor, lays the editor over the label and focuses it. When the
 * editor loses focus, its text is written back to the label and the editor is taken out of the
 * panel again. Moving the splitter is reported through ColumnWidthChanged. The rest of the class
 * exposes the control's own members through IControl and IPropertyGridItem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx {
    /// <summary>
    /// Members in the IControl regions are either public properties that hide Control's own ones
    /// with interface-typed versions, or explicit implementations that forward to the inherited
    /// member of the same name.
    /// </summary>
    public class ElvavelPropertyGridItem : UserControl, IPropertyGridItem {
        public ElvavelPropertyGridItem() {
            // InitializeComponent has to run first: it creates the labels, and the next lines read
            // lblPropertyName.Font.
            InitializeComponent();
            // The labels set no ForeColor of their own, so they take this black from the row as an
            // ambient property.
            this.ForeColor = Color.Black;

            // Seeds ItemFont with the name label's font as the designer code built it.
            _dispFont = lblPropertyName.Font;
        }

        #region Designer

        /// <summary>
        /// Panel1 holds the name label and Panel2 the value label; the splitter between them is the
        /// column boundary that PropertyNameWidth reads and writes.
        /// </summary>
        private SplitContainer splitContainer1;
        private Label lblPropertyName;
        private Label lblPropertyValue;

        /// <summary>
        /// Builds the split layout with each label docked to fill its panel, and wires both Click
        /// and LostFocus of each label to the edit-swap handlers below. Layout is suspended around
        /// the setup and resumed at the end so the controls are arranged once. The value label
        /// starts with placeholder text that stays until PropertyValue is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.lblPropertyName = new Label();
            this.lblPropertyValue = new Label();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = BorderStyle.FixedSingle;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lblPropertyName);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lblPropertyValue);
            this.splitContainer1.Size = new Size(380, 21);
            this.splitContainer1.SplitterDistance = 126;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.SplitterMoved += new SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // lblPropertyName
            // 
            this.lblPropertyName.AutoSize = true;
            this.lblPropertyName.Dock = DockStyle.Fill;
            this.lblPropertyName.Location = new Point(0, 0);
            this.lblPropertyName.Name = "lblPropertyName";
            this.lblPropertyName.Size = new Size(0, 13);
            this.lblPropertyName.TabIndex = 0;
            this.lblPropertyName.TextAlign = ContentAlignment.MiddleLeft;
            this.lblPropertyName.Click += new EventHandler(this.lblPropertyName_Click);
            this.lblPropertyName.LostFocus += new EventHandler(this.lblPropertyName_LostFocus);
            // 
            // lblPropertyValue
            // 
            this.lblPropertyValue.AutoSize = true;
            this.lblPropertyValue.Dock = DockStyle.Fill;
            this.lblPropertyValue.Location = new Point(0, 0);
            this.lblPropertyValue.Name = "lblPropertyValue";
            this.lblPropertyValue.Size = new Size(35, 13);
            this.lblPropertyValue.TabIndex = 0;
            this.lblPropertyValue.Text = "label2";
            this.lblPropertyValue.TextAlign = ContentAlignment.MiddleLeft;
            this.lblPropertyValue.Click += new EventHandler(this.lblPropertyValue_Click);
            this.lblPropertyValue.LostFocus += new EventHandler(this.lblPropertyValue_LostFocus);
            // 
            // ElvavelPropertyGridItem
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "FlaPropertyGridItem";
            this.Size = new Size(380, 21);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region IControl 

        #region Properties

        /// <summary>
        /// Returns null when the assigned menu does not implement IContextMenu; setting a value
        /// that is not a ContextMenu stores null and so removes any menu.
        /// </summary>
        public IContextMenu ContextMenu
        {
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as ContextMenu; }
        }

        /// <summary>
        /// Same conversions as ContextMenu: null on read when the strip is not an
        /// IContextMenuStrip, and null stored when the value is not a ContextMenuStrip.
        /// </summary>
        public IContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as ContextMenuStrip; }
        }

        /// <summary>
        /// Setting a value that is not a Control sets Parent to null, which takes the row out of
        /// its current container. The getter likewise returns null when the container does not
        /// implement IControl.
        /// </summary>
        public IControl Parent
        {
            get { return base.Parent as IControl; }
            set { base.Parent = value as Control; }
        }
        /// <summary>
        /// Null when there is no top-level control or when it does not implement IControl.
        /// </summary>
        public IControl TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }

        public System.Collections.IList Controls
        {
            // ControlCollection implements IList, so it needs no cast. Items added through
            // the list still go through the collection's own add rules.
            get { return base.Controls; }
        }
        #endregion

        #region Functinons

        /// <summary>
        /// Gives callers that hold only the interface the underlying WinForms control, for use
        /// where a Control is needed.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Raised from splitContainer1_SplitterMoved with the row as sender and the splitter's own
        /// event args passed on unchanged.
        /// </summary>
        public event EventHandler<SplitterEventArgs> ColumnWidthChanged;

        #endregion

        #region Variables

        /// <summary>
        /// Backing field for ItemFont only; nothing shown here applies it to the labels after
        /// construction.
        /// </summary>
        private Font _dispFont;
        /// <summary>
        /// Editors that stand in for the name or value label while editing. Each must also be a
        /// Control, because the click and LostFocus handlers cast it to Control.
        /// </summary>
        private IControl _alternatingPropertyName;
        private IControl _alternatingPropertyValue;
        #endregion

        #region Properties

        /// <summary>
        /// The setter only replaces _dispFont; the labels keep whatever font they already have.
        /// </summary>
        public Font ItemFont
        {
            get { return _dispFont; }
            set { _dispFont = value; }
        }

        /// <summary>
        /// Assigning an editor moves the LostFocus subscription. The previous editor is detached
        /// first, so it can no longer write its text into the value label, and then the new one is
        /// attached. Assigning null only detaches. Assigning the same editor twice leaves one
        /// subscription, because it is removed before it is added again.
        /// </summary>
        public IControl AlternatingPropertyValue
        {
            get { return _alternatingPropertyValue; }
            set {
                if (_alternatingPropertyValue != null) _alternatingPropertyValue.LostFocus -= lblPropertyValue_LostFocus;
                _alternatingPropertyValue = value;
                if (_alternatingPropertyValue != null) _alternatingPropertyValue.LostFocus += lblPropertyValue_LostFocus;
            }
        }

        /// <summary>
        /// Same hand-over as AlternatingPropertyValue, but for the name label and the name handler.
        /// </summary>
        public IControl AlternatingPropertyName
        {
            get { return _alternatingPropertyName; }
            set {
                if (_alternatingPropertyName != null) _alternatingPropertyName.LostFocus -= lblPropertyName_LostFocus;
                _alternatingPropertyName = value;
                if (_alternatingPropertyName != null) _alternatingPropertyName.LostFocus += lblPropertyName_LostFocus;
            }
        }

        /// <summary>
        /// The text is stored in the labels themselves, so after an editor commits an edit, these
        /// getters return the edited text.
        /// </summary>
        public string PropertyName
        {
            get { return lblPropertyName.Text; }
            set { lblPropertyName.Text = value; }
        }

        public string PropertyValue
        {
            get { return lblPropertyValue.Text; }
            set { lblPropertyValue.Text = value; }
        }
        /// <summary>
        /// Width of the name column in pixels. SplitContainer throws ArgumentOutOfRangeException
        /// for a distance that would leave either panel below its minimum size. At the designer
        /// width of 380, the 126-pixel name column and the 2-pixel splitter leave the rest, less
        /// the border, to the value column.
        /// </summary>
        public int PropertyNameWidth
        {
            get { return splitContainer1.SplitterDistance; }
            set { splitContainer1.SplitterDistance = value; }
        }
        #endregion

        #region functions

        /// <summary>
        /// Forwards each SplitterMoved of the split container. The null check skips the raise when
        /// there are no subscribers; invoking a null delegate would throw NullReferenceException.
        /// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (ColumnWidthChanged != null) ColumnWidthChanged(this, e);
        }

        #region Events

        /// <summary>
        /// Starts a name edit. The editor gets the label's current text, is docked over the whole
        /// of Panel1 and is brought to the front so that it covers the label, which is also docked
        /// Fill. Show comes before Focus because Focus only succeeds on a visible control, and the
        /// LostFocus handler hides the editor at the end of every edit. The focus set here is what
        /// later lets LostFocus end the edit. With no editor assigned, a click does nothing.
        /// </summary>
        private void lblPropertyName_Click(object sender, EventArgs e)
        {
            if (_alternatingPropertyName != null)
            {
                _alternatingPropertyName.Text = lblPropertyName.Text;
                _alternatingPropertyName.Dock = DockStyle.Fill;
                // The cast throws InvalidCastException if the editor implements IControl without
                // being a Control.
                splitContainer1.Panel1.Controls.Add((Control)_alternatingPropertyName);
                _alternatingPropertyName.BringToFront();
                _alternatingPropertyName.Show();
                _alternatingPropertyName.Focus();
            }
        }

        /// <summary>
        /// Mirrors lblPropertyName_Click for the value label, Panel2 and AlternatingPropertyValue,
        /// with the same order of Show before Focus.
        /// </summary>
        private void lblPropertyValue_Click(object sender, EventArgs e)
        {
            if (_alternatingPropertyValue != null)
            {
                _alternatingPropertyValue.Text = lblPropertyValue.Text;
                _alternatingPropertyValue.Dock = DockStyle.Fill;
                splitContainer1.Panel2.Controls.Add((Control)_alternatingPropertyValue);
                _alternatingPropertyValue.BringToFront();
                _alternatingPropertyValue.Show();
                _alternatingPropertyValue.Focus();
            }
        }

        /// <summary>
        /// This runs on the name editor's LostFocus event. It writes the editor's text back to the
        /// label and takes the editor out of Panel1. When no editor is set, it does nothing.
        /// </summary>
        private void lblPropertyName_LostFocus(object sender, EventArgs e)
        {
            if (_alternatingPropertyName != null) {
                // The editor is hidden before its text is read and it is removed. Hide leaves it
                // hidden, so a later click that re-adds it shows it again before focusing it.
                _alternatingPropertyName.Hide();
                lblPropertyName.Text = _alternatingPropertyName.Text;
                // After removal the editor stays subscribed to LostFocus until
                // AlternatingPropertyName is reassigned, so the next click can reuse it without
                // wiring it again.
                splitContainer1.Panel1.Controls.Remove((Control)_alternatingPropertyName);
            }
        }

        /// <summary>
        /// Commits a value edit the same way the name handler does: hide the editor, copy its text
        /// into the value label, then take it out of Panel2. It is wired to the value label's
        /// LostFocus and, through the AlternatingPropertyValue setter, to the editor's.
        /// </summary>
        private void lblPropertyValue_LostFocus(object sender, EventArgs e)
        {
            if (_alternatingPropertyValue != null) {
                _alternatingPropertyValue.Hide();
                lblPropertyValue.Text = _alternatingPropertyValue.Text;
                splitContainer1.Panel2.Controls.Remove((Control)_alternatingPropertyValue);
            }
        }
        #endregion

        #region IControl functions
        /// <summary>
        /// Each member in this region passes an IControl call to the Control member of the same
        /// name, so results and exceptions are the control's own. For example, BeginInvoke throws
        /// InvalidOperationException before the window handle exists.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate c) {
            return this.BeginInvoke(c);
        }

        void IControl.BringToFront() {
            this.BringToFront();
        }

        /// <summary>
        /// Renders the row, including its split container and labels, into the given bitmap within
        /// the given bounds.
        /// </summary>
        void IControl.DrawToBitmap(Bitmap c, Rectangle e) {
            this.DrawToBitmap(c, e);
        }

        DragDropEffects IControl.DoDragDrop(object c, DragDropEffects e) {
            return this.DoDragDrop(c, e);
        }

        /// <summary>
        /// Returns false when the row cannot take focus, for example while it is hidden or
        /// disabled.
        /// </summary>
        bool IControl.Focus() {
            return this.Focus();
        }

        void IControl.Hide() {
            this.Hide();
        }

        void IControl.Invalidate() {
            this.Invalidate();
        }

        void IControl.Invalidate(Rectangle c) {
            this.Invalidate(c);
        }

        void IControl.PerformLayout() {
            this.PerformLayout();
        }

        Point IControl.PointToClient(Point c) {
            return this.PointToClient(c);
        }

        Point IControl.PointToScreen(Point c) {
            return this.PointToScreen(c);
        }

        Rectangle IControl.RectangleToClient(Rectangle c) {
            return this.RectangleToClient(c);
        }

        Rectangle IControl.RectangleToScreen(Rectangle c) {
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

        #endregion

        #region IControl properties

        /// <summary>
        /// These properties forward to the inherited Control properties. Bottom, Right, HasChildren
        /// and the other getter-only ones have no setter here, because an explicit implementation
        /// must match the interface.
        /// </summary>
        int IControl.Bottom {
            get { return this.Bottom; }
        }

        bool IControl.CanFocus {
            get { return this.CanFocus; }
        }

        bool IControl.CausesValidation {
            get {
                return this.CausesValidation;
            }
            set {
                this.CausesValidation = value;
            }
        }

        Rectangle IControl.ClientRectangle {
            get { return this.ClientRectangle; }
        }

        /// <summary>
        /// Setting ClientSize changes Size by the border and non-client area around the client
        /// rectangle.
        /// </summary>
        Size IControl.ClientSize {
            get {
                return this.ClientSize;
            }
            set {
                this.ClientSize = value;
            }
        }

        bool IControl.ContainsFocus {
            get { return this.ContainsFocus; }
        }

        /// <summary>
        /// Created turns true once the window handle exists, which BeginInvoke also requires.
        /// </summary>
        bool IControl.Created {
            get { return this.Created; }
        }

        bool IControl.Disposing {
            get { return this.Disposing; }
        }

        bool IControl.Enabled {
            get {
                return this.Enabled;
            }
            set {
                this.Enabled = value;
            }
        }

        bool IControl.HasChildren {
            get { return this.HasChildren; }
        }

        int IControl.Height {
            get {
                return this.Height;
            }
            set {
                this.Height = value;
            }
        }

        System.Windows.Forms.ImeMode IControl.ImeMode {
            get {
                return this.ImeMode;
            }
            set {
                this.ImeMode = value;
            }
        }

        bool IControl.IsDisposed {
            get { return this.IsDisposed; }
        }

        /// <summary>
        /// Left, Top and Location are measured in the parent's client coordinates.
        /// </summary>
        int IControl.Left {
            get {
                return this.Left;
            }
            set {
                this.Left = value;
            }
        }

        Point IControl.Location {
            get {
                return this.Location;
            }
            set {
                this.Location = value;
            }
        }

        string IControl.Name {
            get {
                return this.Name;
            }
            set {
                this.Name = value;
            }
        }

        int IControl.Right {
            get { return this.Right; }
        }

        Size IControl.Size {
            get {
                return this.Size;
            }
            set {
                this.Size = value;
            }
        }

        int IControl.TabIndex {
            get {
                return this.TabIndex;
            }
            set {
                this.TabIndex = value;
            }
        }

        bool IControl.TabStop {
            get {
                return this.TabStop;
            }
            set {
                this.TabStop = value;
            }
        }

        object IControl.Tag {
            get {
                return this.Tag;
            }
            set {
                this.Tag = value;
            }
        }

        int IControl.Top {
            get {
                return this.Top;
            }
            set {
                this.Top = value;
            }
        }

        bool IControl.UseWaitCursor {
            get {
                return this.UseWaitCursor;
            }
            set {
                this.UseWaitCursor = value;
            }
        }

        /// <summary>
        /// Reading Visible gives true only when the row and all its parents are visible, even right
        /// after it is set to true.
        /// </summary>
        bool IControl.Visible {
            get {
                return this.Visible;
            }
            set {
                this.Visible = value;
            }
        }

        int IControl.Width {
            get {
                return this.Width;
            }
            set {
                this.Width = value;
            }
        }

        #endregion

        #region  IControl events

        /// <summary>
        /// Each accessor pair in this region forwards to the Control event of the same name. A
        /// handler attached through IControl therefore receives the row as sender, and it can be
        /// removed through either path with the same delegate.
        /// </summary>
        event EventHandler IControl.BackColorChanged {
            add {
                this.BackColorChanged += value;
            }
            remove {
                this.BackColorChanged -= value;
            }
        }

        event EventHandler IControl.BackgroundImageChanged {
            add {
                this.BackgroundImageChanged += value;
            }
            remove {
                this.BackgroundImageChanged -= value;
            }
        }

        event EventHandler IControl.BackgroundImageLayoutChanged {
            add {
                this.BackgroundImageLayoutChanged += value;
            }
            remove {
                this.BackgroundImageLayoutChanged -= value;
            }
        }

        /// <summary>
        /// This is the row's own Click. A click on a label raises that label's Click, which starts
        /// editing, and not this event.
        /// </summary>
        event EventHandler IControl.Click {
            add {
                this.Click += value;
            }
            remove {
                this.Click -= value;
            }
        }

        event EventHandler IControl.ClientSizeChanged {
            add {
                this.ClientSizeChanged += value;
            }
            remove {
                this.ClientSizeChanged -= value;
            }
        }

        event EventHandler IControl.ContextMenuChanged {
            add {
                this.ContextMenuChanged += value;
            }
            remove {
                this.ContextMenuChanged -= value;
            }
        }

        event EventHandler IControl.CursorChanged {
            add {
                this.CursorChanged += value;
            }
            remove {
                this.CursorChanged -= value;
            }
        }

        event EventHandler IControl.DockChanged {
            add {
                this.DockChanged += value;
            }
            remove {
                this.DockChanged -= value;
            }
        }

        event EventHandler IControl.DoubleClick {
            add {
                this.DoubleClick += value;
            }
            remove {
                this.DoubleClick -= value;
            }
        }

        event DragEventHandler IControl.DragDrop {
            add {
                this.DragDrop += value;
            }
            remove {
                this.DragDrop -= value;
            }
        }

        event DragEventHandler IControl.DragEnter {
            add {
                this.DragEnter += value;
            }
            remove {
                this.DragEnter -= value;
            }
        }

        event EventHandler IControl.DragLeave {
            add {
                this.DragLeave += value;
            }
            remove {
                this.DragLeave -= value;
            }
        }

        event DragEventHandler IControl.DragOver {
            add {
                this.DragOver += value;
            }
            remove {
                this.DragOver -= value;
            }
        }

        event EventHandler IControl.EnabledChanged {
            add {
                this.EnabledChanged += value;
            }
            remove {
                this.EnabledChanged -= value;
            }
        }

        event EventHandler IControl.Enter {
            add {
                this.Enter += value;
            }
            remove {
                this.Enter -= value;
            }
        }

        event EventHandler IControl.FontChanged {
            add {
                this.FontChanged += value;
            }
            remove {
                this.FontChanged -= value;
            }
        }

        event EventHandler IControl.ForeColorChanged {
            add {
                this.ForeColorChanged += value;
            }
            remove {
                this.ForeColorChanged -= value;
            }
        }

        event GiveFeedbackEventHandler IControl.GiveFeedback {
            add {
                this.GiveFeedback += value;
            }
            remove {
                this.GiveFeedback -= value;
            }
        }

        event EventHandler IControl.GotFocus {
            add {
                this.GotFocus += value;
            }
            remove {
                this.GotFocus -= value;
            }
        }

        event HelpEventHandler IControl.HelpRequested {
            add {
                this.HelpRequested += value;
            }
            remove {
                this.HelpRequested -= value;
            }
        }

        event InvalidateEventHandler IControl.Invalidated {
            add {
                this.Invalidated += value;
            }
            remove {
                this.Invalidated -= value;
            }
        }

        event KeyEventHandler IControl.KeyDown {
            add {
                this.KeyDown += value;
            }
            remove {
                this.KeyDown -= value;
            }
        }

        event KeyEventHandler IControl.KeyUp {
            add {
                this.KeyUp += value;
            }
            remove {
                this.KeyUp -= value;
            }
        }

        event KeyPressEventHandler IControl.KeyPress {
            add {
                this.KeyPress += value;
            }
            remove {
                this.KeyPress -= value;
            }
        }

        event EventHandler IControl.Leave {
            add {
                this.Leave += value;
            }
            remove {
                this.Leave -= value;
            }
        }

        /// <summary>
        /// This is this row's own LostFocus. It is separate from the editor LostFocus events that
        /// drive the editor swap.
        /// </summary>
        event EventHandler IControl.LostFocus {
            add {
                this.LostFocus += value;
            }
            remove {
                this.LostFocus -= value;
            }
        }

        event MouseEventHandler IControl.MouseClick {
            add {
                this.MouseClick += value;
            }
            remove {
                this.MouseClick -= value;
            }
        }

        event MouseEventHandler IControl.MouseDoubleClick {
            add {
                this.MouseDoubleClick += value;
            }
            remove {
                this.MouseDoubleClick -= value;
            }
        }

        event EventHandler IControl.MouseEnter {
            add {
                this.MouseEnter += value;
            }
            remove {
                this.MouseEnter -= value;
            }
        }

        event MouseEventHandler IControl.MouseDown {
            add {
                this.MouseDown += value;
            }
            remove {
                this.MouseDown -= value;
            }
        }

        event MouseEventHandler IControl.MouseUp {
            add {
                this.MouseUp += value;
            }
            remove {
                this.MouseUp -= value;
            }
        }

        event EventHandler IControl.MouseHover {
            add {
                this.MouseHover += value;
            }
            remove {
                this.MouseHover -= value;
            }
        }

        event EventHandler IControl.MouseLeave {
            add {
                this.MouseLeave += value;
            }
            remove {
                this.MouseLeave -= value;
            }
        }

        event MouseEventHandler IControl.MouseMove {
            add {
                this.MouseMove += value;
            }
            remove {
                this.MouseMove -= value;
            }
        }

        event MouseEventHandler IControl.MouseWheel {
            add {
                this.MouseWheel += value;
            }
            remove {
                this.MouseWheel -= value;
            }
        }

        event EventHandler IControl.ParentChanged {
            add {
                this.ParentChanged += value;
            }
            remove {
                this.ParentChanged -= value;
            }
        }

        event EventHandler IControl.RegionChanged {
            add {
                this.RegionChanged += value;
            }
            remove {
                this.RegionChanged -= value;
            }
        }

        event EventHandler IControl.Resize {
            add {
                this.Resize += value;
            }
            remove {
                this.Resize -= value;
            }
        }

        event EventHandler IControl.SizeChanged {
            add {
                this.SizeChanged += value;
            }
            remove {
                this.SizeChanged -= value;
            }
        }

        event EventHandler IControl.TabIndexChanged {
            add {
                this.TabIndexChanged += value;
            }
            remove {
                this.TabIndexChanged -= value;
            }
        }

        event EventHandler IControl.TabStopChanged {
            add {
                this.TabStopChanged += value;
            }
            remove {
                this.TabStopChanged -= value;
            }
        }

        event EventHandler IControl.TextChanged {
            add {
                this.TextChanged += value;
            }
            remove {
                this.TextChanged -= value;
            }
        }

        event EventHandler IControl.Validated {
            add {
                this.Validated += value;
            }
            remove {
                this.Validated -= value;
            }
        }

        /// <summary>
        /// Validating handlers can set Cancel to keep focus on the row when focus would otherwise
        /// leave it.
        /// </summary>
        event CancelEventHandler IControl.Validating {
            add {
                this.Validating += value;
            }
            remove {
                this.Validating -= value;
            }
        }

        /// <summary>
        /// VisibleChanged also fires when a change in a parent's visibility changes the row's
        /// effective Visible value.
        /// </summary>
        event EventHandler IControl.VisibleChanged {
            add {
                this.VisibleChanged += value;
            }
            remove {
                this.VisibleChanged -= value;
            }
        }
        #endregion

        #endregion
    }
}
