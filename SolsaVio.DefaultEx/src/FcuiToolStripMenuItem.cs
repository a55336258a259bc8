/*
 * Wraps a WinForms menu item so it can be driven through the IToolStripMenuItem interface. It
 * carries the same extra per-item state as the drop-down button: an image tag, a business state
 * that repaints the item when set, a table keyed by business state names, and a theme flag.
 * Check-state and shortcut members, drop-down members and general item members are explicit
 * implementations that forward to the inherited ToolStripMenuItem. The interface and the base
 * class therefore share one set of values and events. The constructor's id becomes the item's
 * Name.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    public class FcuiToolStripMenuItem : ToolStripMenuItem, IToolStripMenuItem
    {
        /// <summary>
        /// Opaque value returned through ImgTag; nothing in this class reads or changes it beyond
        /// storing it.
        /// </summary>
        private object _imgTag;
        /// <summary>
        /// Empty rather than null until first set, so BusinessState never starts out null.
        /// </summary>
        private string _businessState = string.Empty;
        /// <summary>
        /// Initial capacity 5 is only a hint and the table grows as needed. Being readonly keeps
        /// one table per item, while callers can still change its entries through BusinessImgTag.
        /// </summary>
        private readonly Hashtable _businessImgTag = new Hashtable(5);
        /// <summary>
        /// True by default; this class keeps the flag without acting on it.
        /// </summary>
        private bool _isNeedByTheme = true;

        /// <summary>
        /// The id is stored as Name, which IToolStripItem.Name later reads and can overwrite.
        /// </summary>
        public FcuiToolStripMenuItem(string id)
        {
            Name = id;
        }

        #region IToolStripCtrl 成员

        /// <summary>
        /// Gives interface callers the item itself as a ToolStripItem, for base members the
        /// interface lacks.
        /// </summary>
        ToolStripItem IToolStripItem.Item
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Interface-typed view of the base Owner. For an entry on a submenu the base owner is the
        /// enclosing drop-down, so the getter returns null unless that drop-down implements
        /// IToolStrip. Assigning something that is not a ToolStrip hands null to the base.
        /// </summary>
        public new IToolStrip Owner
        {
            get { return base.Owner as IToolStrip; }
            set { base.Owner = value as ToolStrip; }
        }
        /// <summary>
        /// For a submenu entry this is the parent menu item, reported only when that item
        /// implements IToolStripItem; otherwise null.
        /// </summary>
        public new IToolStripItem OwnerItem
        {
            get { return base.OwnerItem as IToolStripItem; }
        }

        /// <summary>
        /// Assignment stores the value and calls Invalidate unconditionally, so the item repaints
        /// and any painting that reads the state sees the change.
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
        /// The live table, not a copy; entries added here and by InitBusinessState land in the same
        /// Hashtable.
        /// </summary>
        public Hashtable BusinessImgTag
        {
            get { return _businessImgTag; }
        }

        public object ImgTag
        {
            get
            {
                return _imgTag;
            }
            set { _imgTag = value; }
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
        /// Pass-through re-declaration; reading or assigning behaves exactly as on the base
        /// ToolStripMenuItem.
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
        /// Adds one key per name with a null value. Hashtable.Add throws ArgumentException for a
        /// name already in the table, including one added by a previous call, and
        /// ArgumentNullException for a null name. Names processed before the failure remain. A null
        /// array throws at once; an empty one changes nothing. Example: calling with {"Edit"} twice
        /// leaves one Edit key and throws on the second call.
        /// </summary>
        public void InitBusinessState(string[] businessStates)
        {
            for (int i = 0; i < businessStates.Length; i++)
            {
                _businessImgTag.Add(businessStates[i], null);
            }
        }

        #region IToolStripMenuItem 成员
        /// <summary>
        /// Checked and CheckState forward to the base pair, which WinForms keeps linked. Setting
        /// Checked to true sets CheckState to Checked, and Checked reads true for both the Checked
        /// and Indeterminate states.
        /// </summary>
        bool IToolStripMenuItem.Checked
        {
            get
            {
                return Checked;
            }
            set
            {
                Checked = value;
            }
        }

        /// <summary>
        /// When true, the base class toggles Checked on each click, which in turn updates
        /// CheckState.
        /// </summary>
        bool IToolStripMenuItem.CheckOnClick
        {
            get
            {
                return CheckOnClick;
            }
            set
            {
                CheckOnClick = value;
            }
        }

        /// <summary>
        /// Setting Indeterminate here makes the Checked property above read true.
        /// </summary>
        CheckState IToolStripMenuItem.CheckState
        {
            get
            {
                return CheckState;
            }
            set
            {
                CheckState = value;
            }
        }

        /// <summary>
        /// When set to a non-null string, the base class shows this text instead of the text it
        /// would build from ShortcutKeys.
        /// </summary>
        string IToolStripMenuItem.ShortcutKeyDisplayString
        {
            get
            {
                return ShortcutKeyDisplayString;
            }
            set
            {
                ShortcutKeyDisplayString = value;
            }
        }

        /// <summary>
        /// The key combination assigned here is what activates the item from the keyboard;
        /// ShowShortcutKeys only decides whether it is displayed.
        /// </summary>
        Keys IToolStripMenuItem.ShortcutKeys
        {
            get
            {
                return ShortcutKeys;
            }
            set
            {
                ShortcutKeys = value;
            }
        }

        bool IToolStripMenuItem.ShowShortcutKeys
        {
            get
            {
                return ShowShortcutKeys;
            }
            set
            {
                ShowShortcutKeys = value;
            }
        }

        #endregion

        #region IToolStripDropDownItem 成员

        /// <summary>
        /// Opens the submenu the same way the base ShowDropDown does.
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
        /// Returns the base collection itself, so items added through the interface become entries
        /// of this item's submenu.
        /// </summary>
        ToolStripItemCollection IToolStripDropDownItem.DropDownItems
        {
            get { return base.DropDownItems; }
        }

        /// <summary>
        /// Each accessor below attaches or detaches the handler on the matching base event, so the
        /// base class raises it and either path removes it given the same delegate.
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
        /// Starts a drag from this item via the base method and returns the effect the drop target
        /// applied.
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
        /// IsDisposed, IsOnDropDown, IsOnOverflow and Placement expose only getters, matching base
        /// properties that WinForms computes from the item's state and position.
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
        /// Same Name the constructor set from its id.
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
        /// Events from here to the end forward one for one to the base item events, unchanged.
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
