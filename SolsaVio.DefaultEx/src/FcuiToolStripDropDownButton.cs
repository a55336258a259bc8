/*
 * Wraps a WinForms drop-down toolbar button so it can be driven through the
 * IToolStripDropDownButton interface. It adds a little per-item state: an image tag object, a
 * business state string that repaints the button when set, a table keyed by business state names,
 * and a theme flag. Nearly every interface member is an explicit implementation that forwards to
 * the inherited ToolStripDropDownButton member. Calling through the interface or through the base
 * class therefore reaches the same property, method or event. The constructor's id becomes the
 * item's Name.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    public class FcuiToolStripDropDownButton : ToolStripDropDownButton, IToolStripDropDownButton
    {
        /// <summary>
        /// Opaque value handed back through ImgTag; this class only stores and returns it and never
        /// inspects it.
        /// </summary>
        private object _imgTag;
        /// <summary>
        /// Starts as an empty string rather than null, so reading BusinessState before anything
        /// sets it yields empty text.
        /// </summary>
        private string _businessState = string.Empty;
        /// <summary>
        /// The capacity of 5 is only a sizing hint; the table grows as InitBusinessState or outside
        /// callers add keys. The field is readonly, so one table instance lives as long as the
        /// item, but its contents stay open to change through BusinessImgTag.
        /// </summary>
        private readonly Hashtable _businessImgTag = new Hashtable(5);
        /// <summary>
        /// Defaults to true; this class only stores the flag and leaves any theme decision to
        /// whatever reads IsNeedByTheme.
        /// </summary>
        private bool _isNeedByTheme = true;

        /// <summary>
        /// The id becomes the WinForms Name, which the explicit IToolStripItem.Name below reads and
        /// writes, so a later name change through the interface replaces this value.
        /// </summary>
        public FcuiToolStripDropDownButton(string id)
        {
            Name = id;
        }

        #region IToolStripCtrl 成员

        /// <summary>
        /// Returns the item itself as its concrete ToolStripItem, so code holding only the
        /// interface can reach base-class members the interface does not expose.
        /// </summary>
        ToolStripItem IToolStripItem.Item
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Hides the inherited Owner behind an interface-typed view. The getter uses as, so it
        /// returns null both when there is no owner and when the owning strip does not implement
        /// IToolStrip. The setter also uses as, so a value that is not a ToolStrip reaches the base
        /// as null, the same as assigning null.
        /// </summary>
        public new IToolStrip Owner
        {
            get { return base.Owner as IToolStrip; }
            set { base.Owner = value as ToolStrip; }
        }
        /// <summary>
        /// Read-only; as with Owner, a parent item that does not implement IToolStripItem is
        /// reported as null.
        /// </summary>
        public new IToolStripItem OwnerItem
        {
            get { return base.OwnerItem as IToolStripItem; }
        }

        public object ImgTag
        {
            get
            {
                return _imgTag;
            }
            set { _imgTag = value; }
        }

        /// <summary>
        /// Every assignment calls Invalidate, even when the new state equals the old one, so the
        /// item is redrawn and any painting that looks at BusinessState sees the new value.
        /// </summary>
        public string BusinessState
        {
            get { return _businessState; }
            set
            {
                _businessState = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Exposes the live table, not a copy, so keys and values callers add are shared with
        /// InitBusinessState.
        /// </summary>
        public Hashtable BusinessImgTag
        {
            get { return _businessImgTag; }
        }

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
        /// <summary>
        /// Re-declares DropDown as a plain pass-through, so reading or assigning here behaves
        /// exactly as on the base ToolStripDropDownButton.
        /// </summary>
        public new ToolStripDropDown DropDown
        {
            get
            {
                return base.DropDown;
            }
            set
            {
                base.DropDown = value;
            }
        }

        #endregion


        /// <summary>
        /// Registers each name as a key with a null value, for callers to fill in later through
        /// BusinessImgTag. Hashtable.Add throws ArgumentException on a name already present,
        /// whether repeated in the array or added by an earlier call. It throws
        /// ArgumentNullException on a null name, and keys added before the failing one stay. A null
        /// array throws before anything is added; an empty array adds nothing. Example:
        /// {"A","B","A"} adds A and B, then throws on the second A.
        /// </summary>
        public void InitBusinessState(string[] businessStates)
        {
            for (int i = 0; i < businessStates.Length; i++)
            {
                _businessImgTag.Add(businessStates[i], null);
            }
        }

        /// <summary>
        /// Forwards to the base property that decides whether the arrow glyph is drawn beside the
        /// button.
        /// </summary>
        bool IToolStripDropDownButton.ShowDropDownArrow
        {
            get { return ShowDropDownArrow; }
            set { ShowDropDownArrow = value; }
        }

        #region IToolStripDropDownItem 成员

        /// <summary>
        /// Opens the drop-down exactly as calling the base ShowDropDown would.
        /// </summary>
        void IToolStripDropDownItem.ShowDropDown()
        {
            ShowDropDown();
        }

        ToolStripDropDownDirection IToolStripDropDownItem.DropDownDirection
        {
            get
            {
                return DropDownDirection;
            }
            set { DropDownDirection = value; }
        }

        /// <summary>
        /// Returns the base item collection itself, so items added through the interface show up in
        /// this button's drop-down.
        /// </summary>
        ToolStripItemCollection IToolStripDropDownItem.DropDownItems
        {
            get { return base.DropDownItems; }
        }

        /// <summary>
        /// Each event accessor adds or removes the handler on the matching base event. A handler
        /// attached through the interface is therefore raised by the base class and can be removed
        /// with the same delegate through either the interface or the base event.
        /// </summary>
        event EventHandler IToolStripDropDownItem.DropDownClosed
        {
            add { DropDownClosed += value; }
            remove { DropDownClosed -= value; }
        }

        event ToolStripItemClickedEventHandler IToolStripDropDownItem.DropDownItemClicked
        {
            add { DropDownItemClicked += value; }
            remove { DropDownItemClicked -= value; }
        }

        event EventHandler IToolStripDropDownItem.DropDownOpened
        {
            add { DropDownOpened += value; }
            remove { DropDownOpened -= value; }
        }

        event EventHandler IToolStripDropDownItem.DropDownOpening
        {
            add { DropDownOpening += value; }
            remove { DropDownOpening -= value; }
        }

        #endregion

        #region IToolStripItem 成员

        /// <summary>
        /// Starts a drag from this item through the base method and returns the effect the drop
        /// target finally applied.
        /// </summary>
        DragDropEffects IToolStripItem.DoDragDrop(object data, DragDropEffects allowedEffects)
        {
            return DoDragDrop(data, allowedEffects);
        }

        void IToolStripItem.Invalidate()
        {
            Invalidate();
        }

        void IToolStripItem.Invalidate(Rectangle r)
        {
            Invalidate(r);
        }

        void IToolStripItem.Select()
        {
            Select();
        }

        ToolStripItemAlignment IToolStripItem.Alignment
        {
            get { return Alignment; }
            set { Alignment = value; }
        }

        AnchorStyles IToolStripItem.Anchor
        {
            get { return Anchor; }
            set { Anchor = value; }
        }

        bool IToolStripItem.AutoToolTip
        {
            get { return AutoToolTip; }
            set { AutoToolTip = value; }
        }

        bool IToolStripItem.Available
        {
            get { return Available; }
            set { Available = value; }
        }

        bool IToolStripItem.DoubleClickEnabled
        {
            get { return DoubleClickEnabled; }
            set { DoubleClickEnabled = value; }
        }

        int IToolStripItem.Height
        {
            get { return Height; }
            set { Height = value; }
        }

        ContentAlignment IToolStripItem.ImageAlign
        {
            get { return ImageAlign; }
            set { ImageAlign = value; }
        }

        int IToolStripItem.ImageIndex
        {
            get { return ImageIndex; }
            set { ImageIndex = value; }
        }

        string IToolStripItem.ImageKey
        {
            get { return ImageKey; }
            set { ImageKey = value; }
        }

        ToolStripItemImageScaling IToolStripItem.ImageScaling
        {
            get { return ImageScaling; }
            set { ImageScaling = value; }
        }

        Color IToolStripItem.ImageTransparentColor
        {
            get { return ImageTransparentColor; }
            set { ImageTransparentColor = value; }
        }

        /// <summary>
        /// IsDisposed, IsOnDropDown, IsOnOverflow and Placement have only getters because their
        /// base counterparts are computed by WinForms from the item's state and layout.
        /// </summary>
        bool IToolStripItem.IsDisposed
        {
            get { return IsDisposed; }
        }

        bool IToolStripItem.IsOnDropDown
        {
            get { return IsOnDropDown; }
        }

        bool IToolStripItem.IsOnOverflow
        {
            get { return IsOnOverflow; }
        }

        MergeAction IToolStripItem.MergeAction
        {
            get { return MergeAction; }
            set { MergeAction = value; }
        }

        int IToolStripItem.MergeIndex
        {
            get { return MergeIndex; }
            set { MergeIndex = value; }
        }

        /// <summary>
        /// Same Name the constructor assigns from its id argument.
        /// </summary>
        string IToolStripItem.Name
        {
            get { return Name; }
            set { Name = value; }
        }

        ToolStripItemOverflow IToolStripItem.Overflow
        {
            get { return Overflow; }
            set { Overflow = value; }
        }

        ToolStripItemPlacement IToolStripItem.Placement
        {
            get { return Placement; }
        }

        object IToolStripItem.Tag
        {
            get { return Tag; }
            set { Tag = value; }
        }

        TextImageRelation IToolStripItem.TextImageRelation
        {
            get { return TextImageRelation; }
            set { TextImageRelation = value; }
        }

        string IToolStripItem.ToolTipText
        {
            get { return ToolTipText; }
            set { ToolTipText = value; }
        }

        bool IToolStripItem.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        int IToolStripItem.Width
        {
            get { return Width; }
            set { Width = value; }
        }

        /// <summary>
        /// The events from here to the end mirror the base item events one for one, with no
        /// filtering or translation between the base event and the interface handler.
        /// </summary>
        event EventHandler IToolStripItem.AvailableChanged
        {
            add { AvailableChanged += value; }
            remove { AvailableChanged -= value; }
        }

        event EventHandler IToolStripItem.BackColorChanged
        {
            add { BackColorChanged += value; }
            remove { BackColorChanged -= value; }
        }

        event EventHandler IToolStripItem.Click
        {
            add { Click += value; }
            remove { Click -= value; }
        }

        event EventHandler IToolStripItem.DisplayStyleChanged
        {
            add { DisplayStyleChanged += value; }
            remove { DisplayStyleChanged -= value; }
        }

        event EventHandler IToolStripItem.DoubleClick
        {
            add { DoubleClick += value; }
            remove { DoubleClick -= value; }
        }

        event DragEventHandler IToolStripItem.DragDrop
        {
            add { DragDrop += value; }
            remove { DragDrop -= value; }
        }

        event DragEventHandler IToolStripItem.DragEnter
        {
            add { DragEnter += value; }
            remove { DragEnter -= value; }
        }

        event EventHandler IToolStripItem.DragLeave
        {
            add { DragLeave += value; }
            remove { DragLeave -= value; }
        }

        event DragEventHandler IToolStripItem.DragOver
        {
            add { DragOver += value; }
            remove { DragOver -= value; }
        }

        event EventHandler IToolStripItem.EnabledChanged
        {
            add { EnabledChanged += value; }
            remove { EnabledChanged -= value; }
        }

        event EventHandler IToolStripItem.ForeColorChanged
        {
            add { ForeColorChanged += value; }
            remove { ForeColorChanged -= value; }
        }

        event MouseEventHandler IToolStripItem.MouseDown
        {
            add { MouseDown += value; }
            remove { MouseDown -= value; }
        }

        event EventHandler IToolStripItem.MouseEnter
        {
            add { MouseEnter += value; }
            remove { MouseEnter -= value; }
        }

        event EventHandler IToolStripItem.MouseHover
        {
            add { MouseHover += value; }
            remove { MouseHover -= value; }
        }

        event EventHandler IToolStripItem.MouseLeave
        {
            add { MouseLeave += value; }
            remove { MouseLeave -= value; }
        }

        event MouseEventHandler IToolStripItem.MouseMove
        {
            add { MouseMove += value; }
            remove { MouseMove -= value; }
        }

        event MouseEventHandler IToolStripItem.MouseUp
        {
            add { MouseUp += value; }
            remove { MouseUp -= value; }
        }

        event EventHandler IToolStripItem.TextChanged
        {
            add { TextChanged += value; }
            remove { TextChanged -= value; }
        }

        event EventHandler IToolStripItem.VisibleChanged
        {
            add { VisibleChanged += value; }
            remove { VisibleChanged -= value; }
        }

        #endregion
    }
}
