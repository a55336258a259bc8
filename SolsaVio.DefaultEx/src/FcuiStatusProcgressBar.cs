/*
 * Wraps a ToolStripProgressBar so it can be used through IStatusProcgressBar and IToolStripItem,
 * and adds per-state bookkeeping. The constructor fixes size handling, explicit interface members
 * forward to the inherited ToolStripItem and ToolStripProgressBar members, and interface-typed
 * members convert with direct casts. Business states are registered through InitBusinessState as
 * keys of a Hashtable whose values start null, and setting BusinessState stores the current state
 * and repaints. ImgTag and IsNeedByTheme are plain stored values the class does nothing else with.
 */
namespace SolsaVio.DefaultEx {
using System;
using System.Drawing ;
using System.Windows.Forms;
using System.Collections;

  /// <summary>
  /// Declared without an access modifier, so it is internal; code outside the assembly can reach it
  /// only through its public interfaces.
  /// </summary>
  class FcuiStatusProcgressBar 
    : ToolStripProgressBar ,
      IStatusProcgressBar ,
      IToolStripItem {
    #region Fields

    /// <summary>
    /// Free-form object for callers; nothing in this class reads it.
    /// </summary>
    private object          _imgTag = null ;
    /// <summary>
    /// Starts empty and changes only through the BusinessState setter.
    /// </summary>
    private string          _businessState = string.Empty ;
    /// <summary>
    /// Keys are the state names given to InitBusinessState, each mapped to null at first; the
    /// capacity of 5 is only a sizing hint, and the table grows past it.
    /// </summary>
    private Hashtable       _businessImgTag = new Hashtable(5) ;
    /// <summary>
    /// Defaults to true; the class stores it but does not act on it.
    /// </summary>
    private bool            _isNeedByTheme = true ;

    #endregion

    #region Constructors and Destructor

    public  FcuiStatusProcgressBar (string id) {
      this.Name  = id ;

      // With AutoSize off, the item keeps the size it is given instead of fitting its content.
      this.AutoSize = false ;
      // Caps the hosted ProgressBar at 100 by 15 pixels; larger sizes requested by layout are
      // clamped to this.
      ProgressBar.MaximumSize = new Size(100, 15) ;
    }

    #endregion

    #region Properties

      // IToolStripItem
    ToolStripItem IToolStripItem.Item {
      // Returns the object itself, so callers holding the interface can reach the ToolStripItem.
      get { return this ; }
    }

      // IToolStripItem
    IToolStripItem IToolStripItem.OwnerItem {
      // A direct cast: null passes through, but an owner item that does not implement
      // IToolStripItem raises InvalidCastException.
      get { return (IToolStripItem) OwnerItem ; }
    }

      // IToolStripItem
    IToolStrip IToolStripItem.Owner {
      get { return (IToolStrip) Owner ; }
      // Casts back to ToolStrip the same way; assigning Owner moves the item into that strip's
      // Items.
      set { Owner = (ToolStrip) value ; }
    }

      // IStatusProcgressBar
    IProgressBar IStatusProcgressBar.ProgressBar {
      get { return (IProgressBar) ProgressBar ; }
    }

      // IStatusProcgressBar
    public  object  ImgTag {
      get { return _imgTag ; }
      set { _imgTag = value ; }
    }

      // IStatusProcgressBar
    public  string  BusinessState {
      get { return _businessState ; }
      set {
        _businessState = value ;
        // Invalidate schedules a repaint on every assignment, even when the value equals the old
        // one or is not a key registered by InitBusinessState.
        Invalidate() ;
      }
    }

      // IStatusProcgressBar
    public  Hashtable  BusinessImgTag {
      // The same table is always returned, so callers can write entries through it.
      get { return _businessImgTag ; }
    }

      // IStatusProcgressBar
    public  bool  IsNeedByTheme {
      get { return _isNeedByTheme ; }
      set { _isNeedByTheme = value ; }
    }

    #endregion

    #region Methods

      // IStatusProcgressBar
    public  void InitBusinessState(string[] businessStates) {
      // Adds each name with a null value; for {"Idle","Busy"} this yields two keys. Hashtable.Add
      // throws ArgumentException on a repeated name, including one left by an earlier call, and
      // ArgumentNullException on a null name, and names added before the failure stay; a null
      // array fails at Length.
      for (int i = 0 ; i < businessStates.Length ; i++) {
        _businessImgTag.Add(businessStates[i], null) ;
      }
    }

      // IStatusProcgressBar
    void IStatusProcgressBar.Increment(int value) {
      // ToolStripProgressBar.Increment clamps at the bounds: with Minimum 0, Maximum 100 and Value
      // 95, Increment(10) leaves Value at 100.
      Increment(value) ;
    }

      // IStatusProcgressBar
    void IStatusProcgressBar.PerformStep() {
      // PerformStep adds Step to Value with the same clamping, so Step 10 from 95 also stops at
      // 100.
      PerformStep() ;
    }

    #endregion

    #region IStatusProcgressBar ÉùÃ÷µÄ»Øµ÷

      // IStatusProcgressBar
    int IStatusProcgressBar.Maximum {
      get { return this.Maximum ; }
      set { this.Maximum = value ; }
    }

      // IStatusProcgressBar
    int IStatusProcgressBar.Minimum {
      get { return this.Minimum ; }
      set { this.Minimum = value ; }
    }

      // IStatusProcgressBar
    int IStatusProcgressBar.Step {
      get { return this.Step ; }
      set { this.Step = value ; }
    }

      // IStatusProcgressBar
    ProgressBarStyle IStatusProcgressBar.Style {
      // In Marquee style the bar animates continuously and Value does not drive the display.
      get { return this.Style ; }
      set { this.Style = value ; }
    }

      // IStatusProcgressBar
    int IStatusProcgressBar.Value {
      // ToolStripProgressBar.Value throws ArgumentOutOfRangeException for a value outside
      // Minimum..Maximum, so set the bounds before a value that needs the wider range.
      get { return this.Value ; }
      set { this.Value = value ; }
    }

    #endregion

    #region IToolStripItem ÉùÃ÷µÄ»Øµ÷

      // IToolStripItem
    DragDropEffects IToolStripItem.DoDragDrop(object data, DragDropEffects allowedEffects) {
      // Each IToolStripItem member below forwards to the inherited ToolStripItem member of the
      // same name, so behavior, validation and events are those of the base class.
      return DoDragDrop(data, allowedEffects) ;
    }

      // IToolStripItem
    void IToolStripItem.Invalidate() {
      Invalidate() ;
    }

      // IToolStripItem
    void IToolStripItem.Invalidate(Rectangle rect) {
      Invalidate(rect) ;
    }

      // IToolStripItem
    void IToolStripItem.Select() {
      Select() ;
    }

      // IToolStripItem
    ToolStripItemAlignment IToolStripItem.Alignment {
      get { return this.Alignment ; }
      set { this.Alignment = value ; }
    }

      // IToolStripItem
    AnchorStyles IToolStripItem.Anchor {
      get { return this.Anchor ; }
      set { this.Anchor = value ; }
    }

      // IToolStripItem
    bool IToolStripItem.AutoToolTip {
      get { return this.AutoToolTip ; }
      set { this.AutoToolTip = value ; }
    }

      // IToolStripItem
    bool IToolStripItem.Available {
      get { return this.Available ; }
      set { this.Available = value ; }
    }

      // IToolStripItem
    bool IToolStripItem.DoubleClickEnabled {
      get { return this.DoubleClickEnabled ; }
      set { this.DoubleClickEnabled = value ; }
    }

      // IToolStripItem
    ToolStripItemDisplayStyle IToolStripItem.DisplayStyle {
      get { return this.DisplayStyle ; }
      set { this.DisplayStyle = value ; }
    }

      // IToolStripItem
    int IToolStripItem.Height {
      get { return this.Height ; }
      set { this.Height = value ; }
    }

      // IToolStripItem
    ContentAlignment IToolStripItem.ImageAlign {
      get { return this.ImageAlign ; }
      set { this.ImageAlign = value ; }
    }

      // IToolStripItem
    int IToolStripItem.ImageIndex {
      get { return this.ImageIndex ; }
      set { this.ImageIndex = value ; }
    }

      // IToolStripItem
    string IToolStripItem.ImageKey {
      get { return this.ImageKey ; }
      set { this.ImageKey = value ; }
    }

      // IToolStripItem
    ToolStripItemImageScaling IToolStripItem.ImageScaling {
      get { return this.ImageScaling ; }
      set { this.ImageScaling = value ; }
    }

      // IToolStripItem
    Color IToolStripItem.ImageTransparentColor {
      get { return this.ImageTransparentColor ; }
      set { this.ImageTransparentColor = value ; }
    }

      // IToolStripItem
    bool IToolStripItem.IsDisposed {
      // IsDisposed, IsOnDropDown, IsOnOverflow and Placement are read-only on the base class, so
      // the interface offers only getters for them.
      get { return this.IsDisposed ; }
    }

      // IToolStripItem
    bool IToolStripItem.IsOnDropDown {
      get { return this.IsOnDropDown ; }
    }

      // IToolStripItem
    bool IToolStripItem.IsOnOverflow {
      get { return this.IsOnOverflow ; }
    }

      // IToolStripItem
    MergeAction IToolStripItem.MergeAction {
      get { return this.MergeAction ; }
      set { this.MergeAction = value ; }
    }

      // IToolStripItem
    int IToolStripItem.MergeIndex {
      // MergeAction and MergeIndex take effect only when ToolStripManager merges strips.
      get { return this.MergeIndex ; }
      set { this.MergeIndex = value ; }
    }

      // IToolStripItem
    string IToolStripItem.Name {
      get { return this.Name ; }
      set { this.Name = value ; }
    }

      // IToolStripItem
    ToolStripItemOverflow IToolStripItem.Overflow {
      get { return this.Overflow ; }
      set { this.Overflow = value ; }
    }

      // IToolStripItem
    ToolStripItemPlacement IToolStripItem.Placement {
      // Tells whether layout placed the item on the main strip, on the overflow menu or nowhere.
      get { return this.Placement ; }
    }

      // IToolStripItem
    object IToolStripItem.Tag {
      get { return this.Tag ; }
      set { this.Tag = value ; }
    }

      // IToolStripItem
    ContentAlignment IToolStripItem.TextAlign {
      get { return this.TextAlign ; }
      set { this.TextAlign = value ; }
    }

      // IToolStripItem
    TextImageRelation IToolStripItem.TextImageRelation {
      get { return this.TextImageRelation ; }
      set { this.TextImageRelation = value ; }
    }

      // IToolStripItem
    string IToolStripItem.ToolTipText {
      get { return this.ToolTipText ; }
      set { this.ToolTipText = value ; }
    }

      // IToolStripItem
    bool IToolStripItem.Visible {
      get { return this.Visible ; }
      set { this.Visible = value ; }
    }

      // IToolStripItem
    int IToolStripItem.Width {
      get { return this.Width ; }
      set { this.Width = value ; }
    }

      // IToolStripItem
    event EventHandler IToolStripItem.AvailableChanged {
      // Event add and remove go to the base events, so handlers attached through the interface and
      // directly share one list and must be removed with the same delegate.
      add    { this.AvailableChanged += value ; }
      remove { this.AvailableChanged -= value ; }
    }

      // IToolStripItem
    event EventHandler IToolStripItem.BackColorChanged {
      add    { this.BackColorChanged += value ; }
      remove { this.BackColorChanged -= value ; }
    }

      // IToolStripItem
    event EventHandler IToolStripItem.Click {
      add    { this.Click += value ; }
      remove { this.Click -= value ; }
    }

      // IToolStripItem
    event EventHandler IToolStripItem.DisplayStyleChanged {
      add    { this.DisplayStyleChanged += value ; }
      remove { this.DisplayStyleChanged -= value ; }
    }

      // IToolStripItem
    event EventHandler IToolStripItem.DoubleClick {
      add    { this.DoubleClick += value ; }
      remove { this.DoubleClick -= value ; }
    }

      // IToolStripItem
    event DragEventHandler IToolStripItem.DragDrop {
      add    { this.DragDrop += value ; }
      remove { this.DragDrop -= value ; }
    }

      // IToolStripItem
    event DragEventHandler IToolStripItem.DragEnter {
      add    { this.DragEnter += value ; }
      remove { this.DragEnter -= value ; }
    }

      // IToolStripItem
    event EventHandler IToolStripItem.DragLeave {
      add    { this.DragLeave += value ; }
      remove { this.DragLeave -= value ; }
    }

      // IToolStripItem
    event DragEventHandler IToolStripItem.DragOver {
      add    { this.DragOver += value ; }
      remove { this.DragOver -= value ; }
    }

      // IToolStripItem
    event EventHandler IToolStripItem.EnabledChanged {
      add    { this.EnabledChanged += value ; }
      remove { this.EnabledChanged -= value ; }
    }

      // IToolStripItem
    event EventHandler IToolStripItem.ForeColorChanged {
      add    { this.ForeColorChanged += value ; }
      remove { this.ForeColorChanged -= value ; }
    }

      // IToolStripItem
    event MouseEventHandler IToolStripItem.MouseDown {
      add    { this.MouseDown += value ; }
      remove { this.MouseDown -= value ; }
    }

      // IToolStripItem
    event EventHandler IToolStripItem.MouseEnter {
      add    { this.MouseEnter += value ; }
      remove { this.MouseEnter -= value ; }
    }

      // IToolStripItem
    event EventHandler IToolStripItem.MouseHover {
      add    { this.MouseHover += value ; }
      remove { this.MouseHover -= value ; }
    }

      // IToolStripItem
    event EventHandler IToolStripItem.MouseLeave {
      add    { this.MouseLeave += value ; }
      remove { this.MouseLeave -= value ; }
    }

      // IToolStripItem
    event MouseEventHandler IToolStripItem.MouseMove {
      add    { this.MouseMove += value ; }
      remove { this.MouseMove -= value ; }
    }

      // IToolStripItem
    event MouseEventHandler IToolStripItem.MouseUp {
      add    { this.MouseUp += value ; }
      remove { this.MouseUp -= value ; }
    }

      // IToolStripItem
    event EventHandler IToolStripItem.TextChanged {
      add    { this.TextChanged += value ; }
      remove { this.TextChanged -= value ; }
    }

      // IToolStripItem
    event EventHandler IToolStripItem.VisibleChanged {
      // No event is raised by this class itself.
      add    { this.VisibleChanged += value ; }
      remove { this.VisibleChanged -= value ; }
    }
    #endregion
  }
}
