/*
 * Adapts a WinForms ToolStripComboBox to the program's IToolStripComboBox, IToolStripItem and
 * IToolStripControlHost contracts, so callers can work with it through interfaces instead of the
 * concrete class. Most interface members are implemented explicitly and only forward to the
 * inherited member of the same name, so their behaviour, events and exceptions are those of
 * ToolStripComboBox. The class also keeps a few values of its own: an image tag, a business-state
 * string whose change repaints the item, a table keyed by business state, and a theme flag. Owner
 * and OwnerItem hide the inherited properties to expose interface types.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

namespace SolsaVio.DefaultEx {
	/// <summary>
	/// Hidden members such as Owner are chosen by the static type of the reference: code holding
	/// this object as a ToolStripItem sees the inherited Owner, while code holding it as this class
	/// sees the interface-typed one.
	/// </summary>
	public class FcuiToolStripComboBox : ToolStripComboBox,IToolStripComboBox
	{
		/// <summary>
		/// Opaque object behind ImgTag; this class only stores and returns it.
		/// </summary>
		private object _imgTag = null;
		/// <summary>
		/// Starts empty rather than null, so readers of BusinessState get a string before any state
		/// is set.
		/// </summary>
		private string _businessState = String.Empty;
		/// <summary>
		/// Maps business-state keys to image tags; 5 is only the initial capacity, and the table
		/// grows as InitBusinessState adds keys.
		/// </summary>
		private System.Collections.Hashtable _businessImgTag = new Hashtable(5);
        /// <summary>
        /// Defaults to true; this class only stores it through IsNeedByTheme and does not act on
        /// it.
        /// </summary>
        private bool _isNeedByTheme = true;

        /// <summary>
        /// The id becomes the item's Name, which is also what IToolStripItem.Name returns; nothing
        /// else is set up beyond the base constructor.
        /// </summary>
        public FcuiToolStripComboBox(string id)
            : base()
        {
            this.Name = id;
        }

        #region IFcuiToolStripComboBox 成员

        /// <summary>
        /// Plain store and return with no repaint or event, unlike BusinessState.
        /// </summary>
        public object ImgTag
        {
            get
            {
                return _imgTag;
            }
            set
            {
                _imgTag = value;
            }
        }

        #endregion

        #region IToolStripItem 成员

        /// <summary>
        /// Returns the object itself, so callers holding only the interface can reach the full
        /// ToolStripItem API.
        /// </summary>
        ToolStripItem IToolStripItem.Item
        {
            get { return this; }
        }

        /// <summary>
        /// Both directions use 'as'. The getter yields null when the real owner is not an
        /// IToolStrip. The setter passes null to the base Owner when the given IToolStrip is not a
        /// ToolStrip.
        /// </summary>
        new public IToolStrip Owner
        {
            get
            {
                return base.Owner as IToolStrip;
            }
            set
            {
                base.Owner = value as ToolStrip;
            }
        }

        /// <summary>
        /// Read-only. Yields null both when there is no owner item and when the owner item does not
        /// implement IToolStripItem.
        /// </summary>
        new public IToolStripItem OwnerItem
        {
            get { return base.OwnerItem as IToolStripItem; }
        }

        #endregion

        #region IFcuiToolStripItem 成员

        /// <summary>
        /// The setter accepts any value, null included, with no check against the keys in
        /// BusinessImgTag.
        /// </summary>
        public string BusinessState
        {
            get
            {
                return _businessState;
            }
            set
            {
                _businessState = value;
                // Invalidate requests a repaint so the new state can be drawn; without it the old
                // look stays until something else redraws the item.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Returns the field itself, so changes that callers make to the table are seen by this
        /// item.
        /// </summary>
        public Hashtable BusinessImgTag
        {
            get { return _businessImgTag; }
        }

        #endregion

        /// <summary>
        /// Adds each state as a key mapped to null; for example ["A","B"] gives two entries, both
        /// null. Hashtable.Add throws ArgumentException for a key already present, so a second call
        /// that includes "B" fails at "B" after the keys before it were added. A null entry throws
        /// ArgumentNullException, and a null array throws NullReferenceException at Length.
        /// </summary>
        public void InitBusinessState(string[] businessStates)
        {
            for (int i = 0; i < businessStates.Length; i++)
            {
                _businessImgTag.Add(businessStates[i], null);
            }
        }

        #region IFcuiFlatComboBox 成员

        /// <summary>
        /// Explicit implementations cannot be reached through 'this.', so this.BeginUpdate()
        /// resolves to the inherited public method rather than recursing; the same holds for every
        /// forwarder below. Pair it with EndUpdate so the list redraws once after bulk changes.
        /// </summary>
        void IToolStripComboBox.BeginUpdate()
        {
            this.BeginUpdate();
        }

        void IToolStripComboBox.EndUpdate()
        {
            this.EndUpdate();
        }

        /// <summary>
        /// Returns the index of the first item whose text starts with s, or -1 when none matches,
        /// as the inherited method does.
        /// </summary>
        int IToolStripComboBox.FindString(string s)
        {
            return this.FindString(s);
        }

        /// <summary>
        /// startIndex is passed through unchanged, so its range rules are those of the inherited
        /// method.
        /// </summary>
        int IToolStripComboBox.FindString(string s, int startIndex)
        {
            return this.FindString(s, startIndex);
        }

        int IToolStripComboBox.FindStringExact(string s)
        {
            return this.FindStringExact(s);
        }

        int IToolStripComboBox.FindStringExact(string s, int startIndex)
        {
            return this.FindStringExact(s, startIndex);
        }

        int IToolStripComboBox.GetItemHeight(int index)
        {
            return this.GetItemHeight(index);
        }

        void IToolStripComboBox.SelectAll()
        {
            this.SelectAll();
        }

        /// <summary>
        /// Takes effect together with AutoCompleteSource; both are forwarded unchanged.
        /// </summary>
        AutoCompleteMode IToolStripComboBox.AutoCompleteMode
        {
            get
            {
                return this.AutoCompleteMode;
            }
            set
            {
                this.AutoCompleteMode = value;
            }
        }

        AutoCompleteSource IToolStripComboBox.AutoCompleteSource
        {
            get
            {
                return this.AutoCompleteSource;
            }
            set
            {
                this.AutoCompleteSource = value;
            }
        }

        int IToolStripComboBox.DropDownHeight
        {
            get
            {
                return this.DropDownHeight;
            }
            set
            {
                this.DropDownHeight = value;
            }
        }

        ComboBoxStyle IToolStripComboBox.DropDownStyle
        {
            get
            {
                return this.DropDownStyle;
            }
            set
            {
                this.DropDownStyle = value;
            }
        }

        int IToolStripComboBox.DropDownWidth
        {
            get
            {
                return this.DropDownWidth;
            }
            set
            {
                this.DropDownWidth = value;
            }
        }

        /// <summary>
        /// Setting true opens the drop-down list and setting false closes it.
        /// </summary>
        bool IToolStripComboBox.DroppedDown
        {
            get
            {
                return this.DroppedDown;
            }
            set
            {
                this.DroppedDown = value;
            }
        }

        FlatStyle IToolStripComboBox.FlatStyle
        {
            get
            {
                return this.FlatStyle;
            }
            set
            {
                this.FlatStyle = value;
            }
        }

        /// <summary>
        /// The live item collection; adding or removing through it changes the list shown.
        /// </summary>
        ComboBox.ObjectCollection IToolStripComboBox.Items
        {
            get { return this.Items; }
        }

        int IToolStripComboBox.MaxDropDownItems
        {
            get
            {
                return this.MaxDropDownItems;
            }
            set
            {
                this.MaxDropDownItems = value;
            }
        }

        int IToolStripComboBox.MaxLength
        {
            get
            {
                return this.MaxLength;
            }
            set
            {
                this.MaxLength = value;
            }
        }

        /// <summary>
        /// Setting -1 clears the selection; other out-of-range values are handled by the inherited
        /// setter.
        /// </summary>
        int IToolStripComboBox.SelectedIndex
        {
            get
            {
                return this.SelectedIndex;
            }
            set
            {
                this.SelectedIndex = value;
            }
        }

        object IToolStripComboBox.SelectedItem
        {
            get
            {
                return this.SelectedItem;
            }
            set
            {
                this.SelectedItem = value;
            }
        }

        string IToolStripComboBox.SelectedText
        {
            get
            {
                return this.SelectedText;
            }
            set
            {
                this.SelectedText = value;
            }
        }

        int IToolStripComboBox.SelectionLength
        {
            get
            {
                return this.SelectionLength;
            }
            set
            {
                this.SelectionLength = value;
            }
        }

        int IToolStripComboBox.SelectionStart
        {
            get
            {
                return this.SelectionStart;
            }
            set
            {
                this.SelectionStart = value;
            }
        }

        /// <summary>
        /// When true, the combo box keeps Items in alphabetical order.
        /// </summary>
        bool IToolStripComboBox.Sorted
        {
            get
            {
                return this.Sorted;
            }
            set
            {
                this.Sorted = value;
            }
        }

        /// <summary>
        /// Each event forwarder attaches the handler directly to the inherited event, so removing a
        /// handler needs the same delegate that was added.
        /// </summary>
        event EventHandler IToolStripComboBox.DropDown
        {
            add { this.DropDown += value; }
            remove { this.DropDown -= value; }
        }

        event EventHandler IToolStripComboBox.DropDownClosed
        {
            add { this.DropDownClosed += value; }
            remove { this.DropDownClosed -= value; }
        }

        event EventHandler IToolStripComboBox.DropDownStyleChanged
        {
            add { this.DropDownStyleChanged += value; }
            remove { this.DropDownStyleChanged -= value; }
        }

        event EventHandler IToolStripComboBox.SelectedIndexChanged
        {
            add { this.SelectedIndexChanged += value; }
            remove { this.SelectedIndexChanged -= value; }
        }

        event EventHandler IToolStripComboBox.TextUpdate
        {
            add { this.TextUpdate += value; }
            remove { this.TextUpdate -= value; }
        }

        #endregion

        /// <summary>
        /// Hard cast: throws InvalidCastException when the hosted control does not implement
        /// IControl, instead of returning null as the Owner properties do.
        /// </summary>
        IControl IToolStripControlHost.Control
        {
            get { return (IControl)this.Control; }
        }

        /// <summary>
        /// Same hard cast for the inner ComboBox; it throws unless that combo box implements
        /// IComboBox.
        /// </summary>
        IComboBox IToolStripComboBox.ComboBox
        {
            get { return (IComboBox)this.ComboBox; }
        }

        #region IToolStripControlHost 成员

        /// <summary>
        /// Forwards to the inherited Focus, which moves focus to the hosted control.
        /// </summary>
        void IToolStripControlHost.Focus()
        {
            this.Focus();
        }

        ContentAlignment IToolStripControlHost.ControlAlign
        {
            get
            {
                return this.ControlAlign;
            }
            set
            {
                this.ControlAlign=value;
            }
        }

        event EventHandler IToolStripControlHost.Validated
        {
            add { this.Validated += value; }
            remove { this.Validated -= value; }
        }

        /// <summary>
        /// Handlers can set Cancel to keep focus from leaving the control when validation fails.
        /// </summary>
        event CancelEventHandler IToolStripControlHost.Validating
        {
            add { this.Validating += value; }
            remove { this.Validating -= value; }
        }

        #endregion

        #region IToolStripItem 成员

        /// <summary>
        /// Starts a drag with the given data and returns the effect that was performed once the
        /// drag ends.
        /// </summary>
        DragDropEffects IToolStripItem.DoDragDrop(object data, DragDropEffects allowedEffects)
        {
            return this.DoDragDrop(data,allowedEffects) ;
        }

        void IToolStripItem.Invalidate()
        {
            this.Invalidate();
        }

        void IToolStripItem.Invalidate(Rectangle r)
        {
            this.Invalidate(r);
        }

        void IToolStripItem.Select()
        {
            base.Select();
        }

        ToolStripItemAlignment IToolStripItem.Alignment
        {
            get
            {
                return this.Alignment;
            }
            set
            {
                this.Alignment = value;
            }
        }

        AnchorStyles IToolStripItem.Anchor
        {
            get
            {
                return this.Anchor;
            }
            set
            {
                this.Anchor = value;
            }
        }

        bool IToolStripItem.AutoToolTip
        {
            get
            {
                return this.AutoToolTip;
            }
            set
            {
                this.AutoToolTip = value;
            }
        }

        /// <summary>
        /// Available controls whether the item is placed on its strip, while Visible below reports
        /// whether it is actually displayed.
        /// </summary>
        bool IToolStripItem.Available
        {
            get
            {
                return this.Available;
            }
            set
            {
                this.Available = value;
            }
        }

        bool IToolStripItem.DoubleClickEnabled
        {
            get
            {
                return this.DoubleClickEnabled;
            }
            set
            {
                this.DoubleClickEnabled = value;
            }
        }

        ToolStripItemDisplayStyle IToolStripItem.DisplayStyle
        {
            get
            {
                return this.DisplayStyle;
            }
            set
            {
                this.DisplayStyle = value;
            }
        }

        int IToolStripItem.Height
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

        ContentAlignment IToolStripItem.ImageAlign
        {
            get
            {
                return this.ImageAlign;
            }
            set
            {
                this.ImageAlign = value;
            }
        }

        int IToolStripItem.ImageIndex
        {
            get
            {
                return this.ImageIndex;
            }
            set
            {
                this.ImageIndex = value;
            }
        }

        string IToolStripItem.ImageKey
        {
            get
            {
                return this.ImageKey;
            }
            set
            {
                this.ImageKey = value;
            }
        }

        ToolStripItemImageScaling IToolStripItem.ImageScaling
        {
            get
            {
                return this.ImageScaling;
            }
            set
            {
                this.ImageScaling = value;
            }
        }

        Color IToolStripItem.ImageTransparentColor
        {
            get
            {
                return this.ImageTransparentColor;
            }
            set
            {
                this.ImageTransparentColor = value;
            }
        }

        /// <summary>
        /// This and the next two members are read-only, so there is no setter to forward.
        /// </summary>
        bool IToolStripItem.IsDisposed
        {
            get
            {
                return this.IsDisposed;
            }
        }

        bool IToolStripItem.IsOnDropDown
        {
            get
            {
                return this.IsOnDropDown;
            }
        }

        bool IToolStripItem.IsOnOverflow
        {
            get
            {
                return this.IsOnOverflow;
            }
        }

        MergeAction IToolStripItem.MergeAction
        {
            get
            {
                return this.MergeAction;
            }
            set
            {
                this.MergeAction = value;
            }
        }

        int IToolStripItem.MergeIndex
        {
            get
            {
                return this.MergeIndex;
            }
            set
            {
                this.MergeIndex = value;
            }
        }

        /// <summary>
        /// Returns the same value the constructor set from id unless it has been changed since.
        /// </summary>
        string IToolStripItem.Name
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

        ToolStripItemOverflow IToolStripItem.Overflow
        {
            get
            {
                return this.Overflow;
            }
            set
            {
                this.Overflow = value;
            }
        }

        ToolStripItemPlacement IToolStripItem.Placement
        {
            get { return this.Placement; }
        }

        /// <summary>
        /// The inherited general-purpose Tag, separate from ImgTag and BusinessImgTag.
        /// </summary>
        object IToolStripItem.Tag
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

        ContentAlignment IToolStripItem.TextAlign
        {
            get
            {
                return this.TextAlign;
            }
            set
            {
                this.TextAlign = value;
            }
        }

        TextImageRelation IToolStripItem.TextImageRelation
        {
            get
            {
                return this.TextImageRelation;
            }
            set
            {
                this.TextImageRelation = value;
            }
        }

        string IToolStripItem.ToolTipText
        {
            get
            {
                return this.ToolTipText;
            }
            set
            {
                this.ToolTipText = value;
            }
        }

        bool IToolStripItem.Visible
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

        int IToolStripItem.Width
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

        event EventHandler IToolStripItem.AvailableChanged
        {
            add { this.AvailableChanged += value; }
            remove { this.AvailableChanged -= value; }
        }

        event EventHandler IToolStripItem.BackColorChanged
        {
            add { this.BackColorChanged += value; }
            remove { this.BackColorChanged -= value; }
        }

        event EventHandler IToolStripItem.Click
        {
            add { this.Click += value; }
            remove { this.Click -= value; }
        }

        event EventHandler IToolStripItem.DisplayStyleChanged
        {
            add { this.DisplayStyleChanged += value; }
            remove { this.DisplayStyleChanged -= value; }
        }

        /// <summary>
        /// Unlike the other forwarders this one omits 'this.', but it still binds to the inherited
        /// event, because the explicit member cannot be named unqualified. DoubleClick is raised
        /// only while DoubleClickEnabled is true.
        /// </summary>
        event EventHandler IToolStripItem.DoubleClick
        {
            add { DoubleClick += value; }
            remove { DoubleClick -= value; }
        }

        event DragEventHandler IToolStripItem.DragDrop
        {
            add { this.DragDrop += value; }
            remove { this.DragDrop -= value; }
        }

        event DragEventHandler IToolStripItem.DragEnter
        {
            add { this.DragEnter += value; }
            remove { this.DragEnter -= value; }
        }

        event EventHandler IToolStripItem.DragLeave
        {
            add { this.DragLeave += value; }
            remove { this.DragLeave -= value; }
        }

        event DragEventHandler IToolStripItem.DragOver
        {
            add { this.DragOver += value; }
            remove { this.DragOver -= value; }
        }

        event EventHandler IToolStripItem.EnabledChanged
        {
            add { this.EnabledChanged += value; }
            remove { this.EnabledChanged -= value; }
        }

        event EventHandler IToolStripItem.ForeColorChanged
        {
            add { this.ForeColorChanged += value; }
            remove { this.ForeColorChanged -= value; }
        }

        event MouseEventHandler IToolStripItem.MouseDown
        {
            add { this.MouseDown += value; }
            remove { this.MouseDown -= value; }
        }

        event EventHandler IToolStripItem.MouseEnter
        {
            add { this.MouseEnter += value; }
            remove { this.MouseEnter -= value; }
        }

        event EventHandler IToolStripItem.MouseHover
        {
            add { this.MouseHover += value; }
            remove { this.MouseHover -= value; }
        }

        event EventHandler IToolStripItem.MouseLeave
        {
            add { this.MouseLeave += value; }
            remove { this.MouseLeave -= value; }
        }

        event MouseEventHandler IToolStripItem.MouseMove
        {
            add { this.MouseMove += value; }
            remove { this.MouseMove -= value; }
        }

        event MouseEventHandler IToolStripItem.MouseUp
        {
            add { this.MouseUp += value; }
            remove { this.MouseUp -= value; }
        }

        event EventHandler IToolStripItem.TextChanged
        {
            add { this.TextChanged += value; }
            remove { this.TextChanged -= value; }
        }

        event EventHandler IToolStripItem.VisibleChanged
        {
            add { this.VisibleChanged += value; }
            remove { this.VisibleChanged -= value; }
        }

        #endregion

        /// <summary>
        /// Public read-write flag; this class only stores it.
        /// </summary>
        public bool IsNeedByTheme
        {
            get
            {
                return _isNeedByTheme;
            }
            set
            {
                _isNeedByTheme = value;
            }
        }
    }
}
