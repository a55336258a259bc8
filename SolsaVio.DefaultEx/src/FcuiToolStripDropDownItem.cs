/*
 * Makes a WinForms ToolStripDropDownItem usable through the program's IToolStripDropDownItem and
 * IToolStripItem interfaces, and adds a business state string plus a table of per-state image
 * tags. The interface members forward to the inherited item, so interface callers and direct
 * callers share one set of values and handler lists. The wrapping properties cast between
 * interface and WinForms types, and any object that fails the cast becomes null. InitBusinessState
 * fills the table with keys whose values start null, callers fill in values through
 * BusinessImgTag, and setting BusinessState triggers a repaint. ImgTag and IsNeedByTheme are only
 * stored here.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// 工具栏菜单项。
    /// </summary>
    public class FcuiToolStripDropDownItem : ToolStripDropDownItem, IToolStripDropDownItem, IToolStripItem
    {
        /// <summary>
        /// 菜单标记。
        /// </summary>
        private object _imgTag;

        /// <summary>
        /// 业务状态标识。
        /// </summary>
        private string _businessState = string.Empty;

        /// <summary>
        /// 业务状态标记。
        /// </summary>
        private Hashtable _businessImgTag = new Hashtable(5);

        /// <summary>
        /// 是否Theme控制。
        /// </summary>
        private bool _isNeedByTheme = true;

        /// <summary>
        /// The id becomes the item's Name, which IToolStripItem.Name below reads and writes.
        /// </summary>
        public FcuiToolStripDropDownItem(string id)
        {
            Name = id;
        }

        /// <summary>
        /// Returns this item itself, so interface callers can reach the full WinForms
        /// ToolStripItem.
        /// </summary>
        ToolStripItem IToolStripItem.Item
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// 此工具栏菜单项所属工具栏。
        /// </summary>
        public new IToolStrip Owner
        {
            // Null when the owning strip does not implement IToolStrip, even though the item has
            // an owner.
            get
            {
                return base.Owner as IToolStrip;
            }
            // A value that is not a WinForms ToolStrip is stored as null.
            set
            {
                base.Owner = value as ToolStrip;
            }
        }

        /// <summary>
        /// 此工具栏菜单项所属父菜单项。
        /// </summary>
        public new IToolStripItem OwnerItem
        {
            // Null both for an item with no parent item and when the parent item does not
            // implement IToolStripItem.
            get
            {
                return base.OwnerItem as IToolStripItem;
            }
        }

        /// <summary>
        /// 获取或设置业务状态。
        /// </summary>
        public string BusinessState
        {
            get
            {
                return _businessState;
            }
            // The value is neither checked against the keys in BusinessImgTag nor compared with
            // the old value, so each assignment invalidates the item and makes it repaint, even
            // when nothing changed.
            set
            {
                _businessState = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 获取业务状态标记。
        /// </summary>
        public Hashtable BusinessImgTag
        {
            // Returns the live table, not a copy, so a caller's writes go straight into the item's
            // state. The table starts with capacity 5 but grows as keys are added.
            get
            {
                return _businessImgTag;
            }
        }

        /// <summary>
        /// 获取或设置菜单项标记。
        /// </summary>
        public object ImgTag
        {
            get
            {
                return _imgTag;
            }
            set
            {
                // Unlike BusinessState, storing a new tag does not repaint the item.
                _imgTag = value;
            }
        }

        /// <summary>
        /// 是否Theme控制。
        /// </summary>
        public bool IsNeedByTheme
        {
            get
            {
                return _isNeedByTheme;
            }
            // Defaults to true; this class only stores it.
            set
            {
                _isNeedByTheme = value;
            }
        }

        #region IToolStripDropDown 成员

        public new IToolStripDropDown DropDown
        {
            // Same drop-down as the explicit IToolStripDropDownItem.DropDown below. Reading gives
            // null unless it implements IToolStripDropDown, and writing a value that is not a
            // ToolStripDropDown stores null.
            get
            {
                return base.DropDown as IToolStripDropDown;
            }
            set
            {
                base.DropDown = value as ToolStripDropDown;
            }
        }

        /// <summary>
        /// 初始化业务状态。
        /// </summary>
        /// <param name="businessStates"></param>
        public void InitBusinessState(string[] businessStates)
        {
            // Adds one key per name, each with a null value. For the names a, b, a, the keys a and
            // b go in and the second a throws. A null array throws when its Length is read.
            for (int i = 0; i < businessStates.Length; i++)
            {
                // Hashtable.Add throws ArgumentException on a key already present, including keys
                // from an earlier call, and ArgumentNullException on a null name. Keys added
                // before the failure stay in the table.
                _businessImgTag.Add(businessStates[i], null);
            }
        }

        #endregion IToolStripDropDown 成员

        #region IToolStripDropDownItem 成员

        /// <summary>
        /// Opens the drop-down as if the user had activated the item.
        /// </summary>
        void IToolStripDropDownItem.ShowDropDown()
        {
            ShowDropDown();
        }

        /// <summary>
        /// The same underlying drop-down as the public DropDown, but typed as the WinForms class,
        /// so no interface cast can turn it into null.
        /// </summary>
        ToolStripDropDown IToolStripDropDownItem.DropDown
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

        ToolStripDropDownDirection IToolStripDropDownItem.DropDownDirection
        {
            get
            {
                return DropDownDirection;
            }
            set
            {
                DropDownDirection = value;
            }
        }

        /// <summary>
        /// The items hosted in this item's drop-down. The collection itself cannot be replaced, but
        /// its contents can be changed.
        /// </summary>
        ToolStripItemCollection IToolStripDropDownItem.DropDownItems
        {
            get
            {
                return base.DropDownItems;
            }
        }

        /// <summary>
        /// The four drop-down events forward add and remove to the inherited events, so handlers
        /// attached either way share one list.
        /// </summary>
        event EventHandler IToolStripDropDownItem.DropDownClosed
        {
            add
            {
                DropDownClosed += value;
            }
            remove
            {
                DropDownClosed -= value;
            }

        }

        /// <summary>
        /// Raised for a click on an item inside the drop-down, not for a click on this item itself.
        /// </summary>
        event ToolStripItemClickedEventHandler IToolStripDropDownItem.DropDownItemClicked
        {
            add
            {
                DropDownItemClicked += value;
            }
            remove
            {
                DropDownItemClicked -= value;
            }
        }

        event EventHandler IToolStripDropDownItem.DropDownOpened
        {
            add
            {
                DropDownOpened += value;
            }
            remove
            {
                DropDownOpened -= value;
            }
        }

        /// <summary>
        /// Raised before DropDownOpened, so handlers can still fill DropDownItems before the
        /// drop-down appears.
        /// </summary>
        event EventHandler IToolStripDropDownItem.DropDownOpening
        {
            add
            {
                DropDownOpening += value;
            }
            remove
            {
                DropDownOpening -= value;
            }
        }

        #endregion

        #region IToolStripItem 成员

        /// <summary>
        /// Like every explicit member in this region, this one can be called only through an
        /// IToolStripItem reference and forwards to the inherited ToolStripItem member. It blocks
        /// until the drag ends and returns the effect applied.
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

        /// <summary>
        /// Takes effect only when the item sits directly on a ToolStrip, not when it is inside a
        /// drop-down.
        /// </summary>
        ToolStripItemAlignment IToolStripItem.Alignment
        {
            get
            {
                return Alignment;
            }
            set
            {
                Alignment = value;
            }
        }

        AnchorStyles IToolStripItem.Anchor
        {
            get
            {
                return Anchor;
            }
            set
            {
                Anchor = value;
            }
        }

        /// <summary>
        /// When true and ToolTipText is empty, the item's Text is shown as its tooltip.
        /// </summary>
        bool IToolStripItem.AutoToolTip
        {
            get
            {
                return AutoToolTip;
            }
            set
            {
                AutoToolTip = value;
            }
        }

        /// <summary>
        /// Available is the item's own setting, while Visible also reads false whenever the owner
        /// is hidden.
        /// </summary>
        bool IToolStripItem.Available
        {
            get
            {
                return Available;
            }
            set
            {
                Available = value;
            }
        }

        bool IToolStripItem.DoubleClickEnabled
        {
            get
            {
                return DoubleClickEnabled;
            }
            set
            {
                DoubleClickEnabled = value;
            }
        }

        int IToolStripItem.Height
        {
            get
            {
                return Height;
            }
            set
            {
                Height = value;
            }
        }

        ContentAlignment IToolStripItem.ImageAlign
        {
            get
            {
                return ImageAlign;
            }
            set
            {
                ImageAlign = value;
            }
        }

        /// <summary>
        /// ImageIndex and ImageKey are mutually exclusive on a ToolStripItem, so setting one clears
        /// the other.
        /// </summary>
        int IToolStripItem.ImageIndex
        {
            get
            {
                return ImageIndex;
            }
            set
            {
                ImageIndex = value;
            }
        }

        string IToolStripItem.ImageKey
        {
            get
            {
                return ImageKey;
            }
            set
            {
                ImageKey = value;
            }
        }

        ToolStripItemImageScaling IToolStripItem.ImageScaling
        {
            get
            {
                return ImageScaling;
            }
            set
            {
                ImageScaling = value;
            }
        }

        Color IToolStripItem.ImageTransparentColor
        {
            get
            {
                return ImageTransparentColor;
            }
            set
            {
                ImageTransparentColor = value;
            }
        }

        bool IToolStripItem.IsDisposed
        {
            get
            {
                return base.IsDisposed;
            }
        }

        /// <summary>
        /// True when the item is hosted in a drop-down rather than on a main strip.
        /// </summary>
        bool IToolStripItem.IsOnDropDown
        {
            get
            {
                return IsOnDropDown;
            }
        }

        bool IToolStripItem.IsOnOverflow
        {
            get
            {
                return IsOnOverflow;
            }
        }

        /// <summary>
        /// Used together with MergeIndex when ToolStripManager merges this item's strip into
        /// another.
        /// </summary>
        MergeAction IToolStripItem.MergeAction
        {
            get
            {
                return base.MergeAction;
            }
            set
            {
                base.MergeAction = value;
            }
        }

        int IToolStripItem.MergeIndex
        {
            get
            {
                return MergeIndex;
            }
            set
            {
                MergeIndex = value;
            }
        }

        string IToolStripItem.Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        ToolStripItemOverflow IToolStripItem.Overflow
        {
            get
            {
                return Overflow;
            }
            set
            {
                Overflow = value;
            }
        }

        /// <summary>
        /// Reports where layout placed the item (main strip, overflow or none), so it cannot be
        /// set.
        /// </summary>
        ToolStripItemPlacement IToolStripItem.Placement
        {
            get
            {
                return Placement;
            }
        }

        object IToolStripItem.Tag
        {
            get
            {
                return base.Tag;
            }
            set
            {
                base.Tag = value;
            }
        }

        TextImageRelation IToolStripItem.TextImageRelation
        {
            get
            {
                return TextImageRelation;
            }
            set
            {
                TextImageRelation = value;
            }
        }

        string IToolStripItem.ToolTipText
        {
            get
            {
                return ToolTipText;
            }
            set
            {
                ToolTipText = value;
            }
        }

        /// <summary>
        /// Reading can return false after setting true, because a ToolStripItem also reports hidden
        /// while its owner is hidden.
        /// </summary>
        bool IToolStripItem.Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        int IToolStripItem.Width
        {
            get
            {
                return Width;
            }
            set
            {
                Width = value;
            }
        }

        /// <summary>
        /// Each event below forwards add and remove to the inherited event, so a handler attached
        /// through IToolStripItem runs in one list with handlers attached directly.
        /// </summary>
        event EventHandler IToolStripItem.AvailableChanged
        {
            add
            {
                AvailableChanged += value;
            }
            remove
            {
                AvailableChanged -= value;
            }
        }

        event EventHandler IToolStripItem.BackColorChanged
        {
            add
            {
                BackColorChanged += value;
            }

            remove
            {
                BackColorChanged -= value;
            }
        }

        /// <summary>
        /// Raised when the item itself is clicked, separately from DropDownItemClicked above.
        /// </summary>
        event EventHandler IToolStripItem.Click
        {
            add
            {
                Click += value;
            }
            remove
            {
                Click -= value;
            }
        }

        event EventHandler IToolStripItem.DisplayStyleChanged
        {
            add
            {
                DisplayStyleChanged += value;
            }
            remove
            {
                DisplayStyleChanged -= value;
            }
        }

        event EventHandler IToolStripItem.DoubleClick
        {
            add
            {
                DoubleClick += value;
            }
            remove
            {
                DoubleClick -= value;
            }
        }

        /// <summary>
        /// The drag events are raised only when AllowDrop is true on the item.
        /// </summary>
        event DragEventHandler IToolStripItem.DragDrop
        {
            add
            {
                DragDrop += value;
            }
            remove
            {
                DragDrop -= value;
            }
        }

        event DragEventHandler IToolStripItem.DragEnter
        {
            add
            {
                DragEnter += value;
            }
            remove
            {
                DragEnter -= value;
            }
        }

        event EventHandler IToolStripItem.DragLeave
        {
            add
            {
                DragLeave += value;
            }
            remove
            {
                DragLeave -= value;
            }
        }

        event DragEventHandler IToolStripItem.DragOver
        {
            add
            {
                DragOver += value;
            }
            remove
            {
                DragOver -= value;
            }
        }

        event EventHandler IToolStripItem.EnabledChanged
        {
            add
            {
                EnabledChanged += value;
            }
            remove
            {
                EnabledChanged -= value;
            }
        }

        event EventHandler IToolStripItem.ForeColorChanged
        {
            add
            {
                ForeColorChanged += value;
            }
            remove
            {
                ForeColorChanged -= value;
            }
        }

        event MouseEventHandler IToolStripItem.MouseDown
        {
            add
            {
                MouseDown += value;
            }
            remove
            {
                MouseDown -= value;
            }
        }

        event EventHandler IToolStripItem.MouseEnter
        {
            add
            {
                MouseEnter += value;
            }
            remove
            {
                MouseEnter -= value;
            }
        }

        event EventHandler IToolStripItem.MouseHover
        {
            add
            {
                MouseHover += value;
            }
            remove
            {
                MouseHover -= value;
            }
        }

        event EventHandler IToolStripItem.MouseLeave
        {
            add
            {
                MouseLeave += value;
            }
            remove
            {
                MouseLeave -= value;
            }
        }

        event MouseEventHandler IToolStripItem.MouseMove
        {
            add
            {
                MouseMove += value;
            }
            remove
            {
                MouseMove -= value;
            }
        }

        event MouseEventHandler IToolStripItem.MouseUp
        {
            add
            {
                MouseUp += value;
            }
            remove
            {
                MouseUp -= value;
            }
        }

        /// <summary>
        /// Raised when Text changes, which with AutoToolTip on also changes the tooltip shown.
        /// </summary>
        event EventHandler IToolStripItem.TextChanged
        {
            add
            {
                TextChanged += value;
            }
            remove
            {
                TextChanged -= value;
            }
        }

        /// <summary>
        /// Raised when the item's own visibility changes, such as through the Visible or Available
        /// setters above.
        /// </summary>
        event EventHandler IToolStripItem.VisibleChanged
        {
            add
            {
                VisibleChanged += value;
            }
            remove
            {
                VisibleChanged -= value;
            }
        }

        #endregion
    }
}
