/*
 * Adapts a WinForms LinkLabel to the program's control interfaces (ILinkLabel, ILabel, IControl,
 * IThemedControl) and lets a theme adapter color it. Interface-typed properties hide the base ones
 * and convert with 'as', while explicit interface members forward one-to-one to the inherited
 * LinkLabel or Control members. Theming goes through the ThemeAdapter created in the constructor:
 * UpdateTheme hands it the theme and parent, then UpdateSchema lets it restyle the control and
 * copies the resulting ForeColor into LinkColor. SetForeColor and SetBackColor save the current
 * color before applying an app color, so the matching Reset method can put it back.
 */
namespace SolsaVio.DefaultEx {
using System ;
using System.Collections ;
using System.ComponentModel ;
using System.Drawing ;
using System.Windows.Forms ;

  /// <summary>
  /// Inside the explicit members below, a simple-name call such as BringToFront() resolves to the
  /// inherited public method, not back to the explicit member, so the forwarding does not recurse.
  /// </summary>
  public class ElvavelLinkLabel 
    : LinkLabel ,
      ILinkLabel ,
      ILabel ,
      IControl ,
      IThemedControl {
    #region Fields

    /// <summary>
    /// Created once in the constructor with the key "link-label" and kept for the control's
    /// lifetime; the theming methods and LayoutPath all go through it.
    /// </summary>
    private ThemeAdapter<ThemeElement>     _theme           ;

    /// <summary>
    /// Color held just before the latest SetForeColor call, restored by ResetDefaultForeColor;
    /// until SetForeColor runs it keeps its default value, Color.Empty.
    /// </summary>
    private Color _oldForeColor ;
    /// <summary>
    /// Same role for BackColor: written by SetBackColor, read by ResetDefaultBackColor.
    /// </summary>
    private Color _oldBackColor ;

    #endregion

    #region Constructors and Destructor

    /// <summary>
    /// Other colors keep their LinkLabel defaults until UpdateTheme or one of the Set methods
    /// changes them.
    /// </summary>
    public  ElvavelLinkLabel(string name) {
      Name       = name ;
      // A transparent background lets the parent's surface show through behind the link text.
      BackColor  = Color.Transparent ;
      _theme     = new ThemeAdapter<ThemeElement>("link-label") ;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Hides the base ContextMenu with an interface-typed version; because both directions use
    /// 'as', the getter returns null when the attached menu does not implement IContextMenu, and
    /// the setter clears the menu when the value is not a ContextMenu.
    /// </summary>
    public  new IContextMenu ContextMenu {
      get { return base.ContextMenu as IContextMenu ; }
      set { base.ContextMenu = value as ContextMenu ; }
    }

    /// <summary>
    /// Same 'as' conversion as ContextMenu: a mismatched type reads as null and writes null.
    /// </summary>
    public  new IContextMenuStrip ContextMenuStrip {
      get { return base.ContextMenuStrip as IContextMenuStrip ; }
      set { base.ContextMenuStrip = value as ContextMenuStrip ; }
    }

    /// <summary>
    /// Setting a value that is not a Control assigns null, which takes the label out of its current
    /// parent.
    /// </summary>
    public  new IControl Parent {
      get { return base.Parent as IControl ; }
      set { base.Parent = value as Control ; }
    }

    /// <summary>
    /// Yields null when the top-level control does not implement IControl.
    /// </summary>
    public  new IControl TopLevelControl {
      get { return base.TopLevelControl as IControl ; }
    }

    /// <summary>
    /// Returns the live child collection typed as IList, so adds and removes through it change the
    /// actual children.
    /// </summary>
    public  new IList Controls {
      get { return base.Controls ; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Gives callers that hold only an interface the concrete control object behind it.
    /// </summary>
    public  object GetControlObj() {
      return this ;
    }

    /// <summary>
    /// Saves the current ForeColor, then asks the adapter for the color tied to appID, passing the
    /// current color as the second argument; calling it twice before a reset overwrites the saved
    /// color with the first call's result.
    /// </summary>
    public  void SetForeColor(string appID) {
      _oldForeColor = ForeColor ;
      ForeColor = _theme.GetAppColor(appID, ForeColor) ;
    }

    /// <summary>
    /// Mirror of SetForeColor for BackColor; when nothing else changed the background since
    /// construction, the saved value is Color.Transparent.
    /// </summary>
    public  void SetBackColor(string appID) {
      _oldBackColor = BackColor ;
      BackColor = _theme.GetAppColor(appID, BackColor) ;
    }

    /// <summary>
    /// Before any SetForeColor call this writes Color.Empty.
    /// </summary>
    public  void ResetDefaultForeColor() {
      ForeColor = _oldForeColor ;
    }

    public  void ResetDefaultBackColor() {
      BackColor = _oldBackColor ;
    }

    public  string LayoutPath {
      get { return _theme.LayoutPath ; }
    }

    /// <summary>
    /// Passes the theme, the parent and this control to the adapter, then reapplies the schema so
    /// the new settings reach the control and its LinkColor.
    /// </summary>
    public  void UpdateTheme(Theme theme, ThemeObject parent) {
      _theme.SetTheme(theme, parent, this) ;
      UpdateSchema() ;
    }

    /// <summary>
    /// LinkColor is copied from ForeColor after the adapter has run, so the link is drawn in
    /// whatever foreground the control has once the adapter is done.
    /// </summary>
    public  void UpdateSchema() {
      _theme.UpdateSchema(this) ;
      LinkColor = ForeColor ;
    }

    #endregion

    #region ILinkLabel ÉùÃ÷µÄ»Øµ÷

    /// <summary>
    /// The ILinkLabel members forward to the LinkLabel properties of the same name and add no
    /// checks of their own.
    /// </summary>
    Color ILinkLabel.DisabledLinkColor {
      get { return this.DisabledLinkColor ; }
      set { this.DisabledLinkColor = value ; }
    }

    LinkBehavior ILinkLabel.LinkBehavior {
      get { return this.LinkBehavior ; }
      set { this.LinkBehavior = value ; }
    }

    Color ILinkLabel.LinkColor {
      get { return this.LinkColor ; }
      set { this.LinkColor = value ; }
    }

    bool ILinkLabel.LinkVisited {
      get { return this.LinkVisited ; }
      set { this.LinkVisited = value ; }
    }

    Color ILinkLabel.VisitedLinkColor {
      get { return this.VisitedLinkColor ; }
      set { this.VisitedLinkColor = value ; }
    }

    /// <summary>
    /// Handlers added through the interface subscribe to the real LinkClicked event, so removal
    /// must pass the same delegate instance.
    /// </summary>
    event LinkLabelLinkClickedEventHandler ILinkLabel.LinkClicked {
      add    { this.LinkClicked += value ; }
      remove { this.LinkClicked -= value ; }
    }

    Image ILabel.Image {
      get { return base.Image ; }
      set { base.Image = value ; }
    }

    /// <summary>
    /// Forwards to Control.BeginInvoke, which queues the delegate on the thread that owns the
    /// control's handle.
    /// </summary>
    IAsyncResult IControl.BeginInvoke(Delegate method) {
      return BeginInvoke(method) ;
    }

    void IControl.BringToFront() {
      BringToFront() ;
    }

    void IControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds) {
      DrawToBitmap(bitmap, targetBounds) ;
    }

    DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects) {
      return DoDragDrop(data, allowedEffects) ;
    }

    bool IControl.Focus() {
      return Focus() ;
    }

    void IControl.Hide() {
      Hide() ;
    }

    /// <summary>
    /// The two overloads stay separate: this one repaints the whole control, the next only the
    /// given rectangle.
    /// </summary>
    void IControl.Invalidate() {
      Invalidate() ;
    }

    void IControl.Invalidate(Rectangle rc) {
      Invalidate(rc) ;
    }

    void IControl.PerformLayout() {
      PerformLayout() ;
    }

    Point IControl.PointToClient(Point p) {
      return PointToClient(p) ;
    }

    Point IControl.PointToScreen(Point p) {
      return PointToScreen(p) ;
    }

    Rectangle IControl.RectangleToClient(Rectangle r) {
      return RectangleToClient(r) ;
    }

    Rectangle IControl.RectangleToScreen(Rectangle r) {
      return RectangleToScreen(r) ;
    }

    void IControl.Select() {
      base.Select() ;
    }

    void IControl.SendToBack() {
      SendToBack() ;
    }

    void IControl.Show() {
      Show() ;
    }

    void IControl.SuspendLayout() {
      SuspendLayout() ;
    }

    void IControl.Update() {
      Update() ;
    }

    /// <summary>
    /// Bottom and Right are derived by Control from Top plus Height and Left plus Width; with Top
    /// 10 and Height 20, Bottom reads 30, so set those instead.
    /// </summary>
    int IControl.Bottom {
      get { return Bottom ; }
    }

    bool IControl.CanFocus {
      get { return CanFocus ; }
    }

    /// <summary>
    /// Read-write members pass values straight to Control, so Control's own validation, events and
    /// layout apply on every set.
    /// </summary>
    bool IControl.CausesValidation {
      get { return CausesValidation ; }
      set { this.CausesValidation = value ; }
    }

    Rectangle IControl.ClientRectangle {
      get { return this.ClientRectangle ; }
    }

    Size IControl.ClientSize {
      get { return ClientSize ; }
      set { ClientSize = value ; }
    }

    bool IControl.ContainsFocus {
      get { return ContainsFocus ; }
    }

    bool IControl.Created {
      get { return Created ; }
    }

    bool IControl.Disposing {
      get { return Disposing ; }
    }

    bool IControl.Enabled {
      get { return Enabled ; }
      set { Enabled = value ; }
    }

    bool IControl.HasChildren {
      get { return HasChildren ; }
    }

    int IControl.Height {
      get { return Height ; }
      set { Height = value ; }
    }

    ImeMode IControl.ImeMode {
      get { return ImeMode ; }
      set { ImeMode = value ; }
    }

    bool IControl.IsDisposed {
      get { return IsDisposed ; }
    }

    int IControl.Left {
      get { return Left ; }
      set { Left = value ; }
    }

    Point IControl.Location {
      get { return Location ; }
      set { Location = value ; }
    }

    string IControl.Name {
      get { return Name ; }
      set { Name = value ; }
    }

    int IControl.Right {
      get { return Right ; }
    }

    Size IControl.Size {
      get { return Size ; }
      set { Size = value ; }
    }

    int IControl.TabIndex {
      get { return TabIndex ; }
      set { TabIndex = value ; }
    }

    bool IControl.TabStop {
      get { return TabStop ; }
      set { TabStop = value ; }
    }

    object IControl.Tag {
      get { return Tag ; }
      set { Tag = value ; }
    }

    int IControl.Top {
      get { return Top ; }
      set { Top = value ; }
    }

    bool IControl.UseWaitCursor {
      get { return UseWaitCursor ; }
      set { UseWaitCursor = value ; }
    }

    bool IControl.Visible {
      get { return Visible ; }
      set { Visible = value ; }
    }

    int IControl.Width {
      get { return Width ; }
      set { Width = value ; }
    }

    /// <summary>
    /// Every event below is forwarded by add and remove to the Control event of the same name, so
    /// subscriptions made through IControl and directly on the control share one handler list.
    /// </summary>
    event EventHandler IControl.BackColorChanged {
      add    { BackColorChanged += value ; }
      remove { BackColorChanged -= value ; }
    }

    event EventHandler IControl.BackgroundImageChanged {
      add    { BackgroundImageChanged += value ; }
      remove { BackgroundImageChanged -= value ; }
    }

    event EventHandler IControl.BackgroundImageLayoutChanged {
      add    { BackgroundImageLayoutChanged += value ; }
      remove { BackgroundImageLayoutChanged -= value ; }
    }

    event EventHandler IControl.Click {
      add    { Click += value ; }
      remove { Click -= value ; }
    }

    event EventHandler IControl.ClientSizeChanged {
      add    { ClientSizeChanged += value ; }
      remove { ClientSizeChanged -= value ; }
    }

    event EventHandler IControl.ContextMenuChanged {
      add    { ContextMenuChanged += value ; }
      remove { ContextMenuChanged -= value ; }
    }

    event EventHandler IControl.CursorChanged {
      add    { CursorChanged += value ; }
      remove { CursorChanged -= value ; }
    }

    event EventHandler IControl.DockChanged {
      add    { DockChanged += value ; }
      remove { DockChanged -= value ; }
    }

    event EventHandler IControl.DoubleClick {
      add    { DoubleClick += value ; }
      remove { DoubleClick -= value ; }
    }

    event DragEventHandler IControl.DragDrop {
      add    { DragDrop += value ; }
      remove { DragDrop -= value ; }
    }

    event DragEventHandler IControl.DragEnter {
      add    { DragEnter += value ; }
      remove { DragEnter -= value ; }
    }

    event EventHandler IControl.DragLeave {
      add    { DragLeave += value ; }
      remove { DragLeave -= value ; }
    }

    event DragEventHandler IControl.DragOver {
      add    { DragOver += value ; }
      remove { DragOver -= value ; }
    }

    event EventHandler IControl.EnabledChanged {
      add    { EnabledChanged += value ; }
      remove { EnabledChanged -= value ; }
    }

    event EventHandler IControl.Enter {
      add    { Enter += value ; }
      remove { Enter -= value ; }
    }

    event EventHandler IControl.FontChanged {
      add    { FontChanged += value ; }
      remove { FontChanged -= value ; }
    }

    event EventHandler IControl.ForeColorChanged {
      add    { ForeColorChanged += value ; }
      remove { ForeColorChanged -= value ; }
    }

    event GiveFeedbackEventHandler IControl.GiveFeedback {
      add    { GiveFeedback += value ; }
      remove { GiveFeedback -= value ; }
    }

    event EventHandler IControl.GotFocus {
      add    { GotFocus += value ; }
      remove { GotFocus -= value ; }
    }

    event HelpEventHandler IControl.HelpRequested {
      add    { HelpRequested += value ; }
      remove { HelpRequested -= value ; }
    }

    event InvalidateEventHandler IControl.Invalidated {
      add    { Invalidated += value ; }
      remove { Invalidated -= value ; }
    }

    event KeyEventHandler IControl.KeyDown {
      add    { KeyDown += value ; }
      remove { KeyDown -= value ; }
    }

    event KeyEventHandler IControl.KeyUp {
      add    { KeyUp += value ; }
      remove { KeyUp -= value ; }
    }

    event KeyPressEventHandler IControl.KeyPress {
      add    { KeyPress += value ; }
      remove { KeyPress -= value ; }
    }

    event EventHandler IControl.Leave {
      add    { Leave += value ; }
      remove { Leave -= value ; }
    }

    event EventHandler IControl.LostFocus {
      add    { LostFocus += value ; }
      remove { LostFocus -= value ; }
    }

    event MouseEventHandler IControl.MouseClick {
      add    { MouseClick += value ; }
      remove { MouseClick -= value ; }
    }

    event MouseEventHandler IControl.MouseDoubleClick {
      add    { MouseDoubleClick += value ; }
      remove { MouseDoubleClick -= value ; }
    }

    event EventHandler IControl.MouseEnter {
      add    { MouseEnter += value ; }
      remove { MouseEnter -= value ; }
    }

    event MouseEventHandler IControl.MouseDown {
      add    { MouseDown += value ; }
      remove { MouseDown -= value ; }
    }

    event MouseEventHandler IControl.MouseUp {
      add    { MouseUp += value ; }
      remove { MouseUp -= value ; }
    }

    event EventHandler IControl.MouseHover {
      add    { MouseHover += value ; }
      remove { MouseHover -= value ; }
    }

    event EventHandler IControl.MouseLeave {
      add    { MouseLeave += value ; }
      remove { MouseLeave -= value ; }
    }

    event MouseEventHandler IControl.MouseMove {
      add    { MouseMove += value ; }
      remove { MouseMove -= value ; }
    }

    event MouseEventHandler IControl.MouseWheel {
      add    { MouseWheel += value ; }
      remove { MouseWheel -= value ; }
    }

    event EventHandler IControl.ParentChanged {
      add    { ParentChanged += value ; }
      remove { ParentChanged -= value ; }
    }

    event EventHandler IControl.RegionChanged {
      add    { RegionChanged += value ; }
      remove { RegionChanged -= value ; }
    }

    event EventHandler IControl.Resize {
      add    { Resize += value ; }
      remove { Resize -= value ; }
    }

    event EventHandler IControl.SizeChanged {
      add    { SizeChanged += value ; }
      remove { SizeChanged -= value ; }
    }

    event EventHandler IControl.TabIndexChanged {
      add    { TabIndexChanged += value ; }
      remove { TabIndexChanged -= value ; }
    }

    event EventHandler IControl.TabStopChanged {
      add    { TabStopChanged += value ; }
      remove { TabStopChanged -= value ; }
    }

    event EventHandler IControl.TextChanged {
      add    { TextChanged += value ; }
      remove { TextChanged -= value ; }
    }

    event EventHandler IControl.Validated {
      add    { Validated += value ; }
      remove { Validated -= value ; }
    }

    /// <summary>
    /// Handlers get a CancelEventArgs; setting Cancel keeps focus on the control.
    /// </summary>
    event CancelEventHandler IControl.Validating {
      add    { Validating += value ; }
      remove { Validating -= value ; }
    }

    /// <summary>
    /// Nothing in this class raises any of these forwarded events itself.
    /// </summary>
    event EventHandler IControl.VisibleChanged {
      add    { VisibleChanged += value ; }
      remove { VisibleChanged -= value ; }
    }

    #endregion
  }
}
