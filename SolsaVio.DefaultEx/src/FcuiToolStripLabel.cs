/*
 * Wraps a WinForms ToolStripLabel so it can be handled through IToolStripLabel and IToolStripItem.
 * It adds state the base label does not hold: an image tag, a business state string, a table of
 * per-state image tags and a theme flag. Setting BusinessState is the only one of these that
 * triggers a repaint. InitBusinessState fills the table with one null-valued key per state, and
 * callers can then fill values through BusinessImgTag, which returns the table itself. Explicit
 * interface members forward to the inherited members and events, so both views share one set of
 * properties and handler lists.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// 标签
    /// </summary>
    public class FcuiToolStripLabel : ToolStripLabel, IToolStripLabel, IToolStripItem
    {
        /// <summary>
        /// An opaque value that ImgTag stores and returns unchanged; nothing else in this class
        /// reads it.
        /// </summary>
        private object _imgTag;
        /// <summary>
        /// Starts empty rather than null, so reading BusinessState before any assignment gives an
        /// empty string.
        /// </summary>
        private string _businessState = string.Empty;
        /// <summary>
        /// Keys are business state names and values are image tags. The 5 is only the initial
        /// capacity; the table grows as more keys are added.
        /// </summary>
        private Hashtable _businessImgTag = new Hashtable(5);
        /// <summary>
        /// Defaults to true. It is only stored and returned by IsNeedByTheme and has no effect
        /// inside this class.
        /// </summary>
        private bool _isNeedByTheme = true;        

        /// <param name="id">ID</param>
        public FcuiToolStripLabel(string id)
        {
            // The id becomes the item's Name, which is also what IToolStripItem.Name reads and
            // writes.
            this.Name = id;
        }

        /// <summary>
        /// 原生怪异的控件
        /// </summary>
        ToolStripItem IToolStripItem.Item
        {
            // Returns the label itself, so code holding only the interface can place it on a
            // framework ToolStrip.
            get
            {
                return this;
            }
        }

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

        public string BusinessState
        {
            get
            {
                return _businessState;
            }
            // The value is not checked against the keys of BusinessImgTag. Assigning the same
            // value again still invalidates.
            set
            {
                _businessState = value;
                // Invalidates after storing, so the repaint that follows sees the new state.
                Invalidate();
            }
        }

        /// <summary>
        /// Returns the live table, not a copy. Changes callers make to its keys or values are
        /// visible to InitBusinessState and to anyone else holding the table.
        /// </summary>
        public Hashtable BusinessImgTag
        {
            get
            {
                return _businessImgTag;
            }
        }

        /// <summary>
        /// 拥有者
        /// </summary>
        public IToolStrip Owner
        {
            get
            {
                // Null when the label has no owner or the owner does not implement IToolStrip.
                return base.Owner as IToolStrip;
            }
            set
            {
                // A value that is not a framework ToolStrip, including null, is assigned as null.
                base.Owner = value as ToolStrip;
            }
        }

        /// <summary>
        /// 拥有者子节点
        /// </summary>
        public IToolStripItem OwnerItem
        {
            get
            {
                // Read-only; null when the label has no owning item or that item does not
                // implement IToolStripItem.
                return base.OwnerItem as IToolStripItem;
            }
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
        /// For example, {"Idle", "Busy"} adds two keys, each mapping to null. A null array throws
        /// before anything is added.
        /// </summary>
        public void InitBusinessState(string[] businessStates)
        {
            for (int i = 0; i < businessStates.Length; i++)
            {
                // Hashtable.Add throws on a null element or on a key already present, including
                // one added by an earlier call. States added before the failing one remain in the
                // table.
                _businessImgTag.Add(businessStates[i], null);
            }
        }

        /// <summary>
        /// 活动连接的颜色
        /// </summary>
        Color IToolStripLabel.ActiveLinkColor
        {
            // This and the following link properties forward both ways to the inherited
            // ToolStripLabel; link colors and behavior matter only while IsLink is true.
            get
            {
                return base.ActiveLinkColor;
            }
            set
            {
                base.ActiveLinkColor = value;
            }
        }

        /// <summary>
        /// 是否是超链接
        /// </summary>
        bool IToolStripLabel.IsLink
        {
            get
            {
                return base.IsLink;
            }
            set
            {
                base.IsLink = value;
            }
        }

        /// <summary>
        /// 超链接行为
        /// </summary>
        LinkBehavior IToolStripLabel.LinkBehavior
        {
            get
            {
                return base.LinkBehavior;
            }
            set
            {
                base.LinkBehavior = value;
            }
        }

        /// <summary>
        /// 超链接颜色
        /// </summary>
        Color IToolStripLabel.LinkColor
        {
            get
            {
                return base.LinkColor;
            }
            set
            {
                base.LinkColor = value;
            }
        }

        /// <summary>
        /// 是否已经打开超链接
        /// </summary>
        bool IToolStripLabel.LinkVisited
        {
            get
            {
                return base.LinkVisited;
            }
            set
            {
                base.LinkVisited = value;
            }
        }


        /// <summary>
        /// cud is the set of allowed effects. The result is the effect the drop target performed.
        /// </summary>
        DragDropEffects IToolStripItem.DoDragDrop(object value, DragDropEffects cud)
        {
            return base.DoDragDrop(value, cud);
        }

        /// <summary>
        /// Explicit members are not reachable by simple name, so this.Invalidate() binds to the
        /// inherited public method and does not recurse.
        /// </summary>
        void IToolStripItem.Invalidate()
        {
            this.Invalidate();
        }

        void IToolStripItem.Invalidate(Rectangle r)
        {
            this.Invalidate(r);
        }

        /// <summary>
        /// Likewise binds to the inherited Select.
        /// </summary>
        void IToolStripItem.Select()
        {
            this.Select();
        }

        /// <summary>
        /// This and the following IToolStripItem properties forward reads, and writes where a
        /// setter exists, to the inherited members, so interface and class share one state.
        /// </summary>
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
        /// Available controls whether the item takes part in layout. Visible, by contrast, also
        /// reports false while the owning strip is hidden.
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

        /// <summary>
        /// ImageIndex and ImageKey are alternatives in the inherited item: setting one clears the
        /// other.
        /// </summary>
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
        /// Read-only; true once the inherited item has been disposed.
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

        /// <summary>
        /// Read-only; true while the item is shown in its owner's overflow area rather than on the
        /// strip.
        /// </summary>
        bool IToolStripItem.IsOnOverflow
        {
            get
            {
                return this.IsOnOverflow;
            }
        }

        /// <summary>
        /// Used together with MergeIndex when the owning strip merges with another strip.
        /// </summary>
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

        /// <summary>
        /// Read-only; reports where layout actually placed the item (main strip, overflow, or
        /// none).
        /// </summary>
        ToolStripItemPlacement IToolStripItem.Placement
        {
            get
            {
                return this.Placement;
            }
        }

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


        /// <summary>
        /// This and each following IToolStripItem event forward add and remove to the inherited
        /// event of the same name. Handlers attached through either view land in one list.
        /// </summary>
        event System.EventHandler IToolStripItem.AvailableChanged
        {
            add
            {
                this.AvailableChanged += value;
            }
            remove
            {
                this.AvailableChanged -= value;
            }
        }

        event System.EventHandler IToolStripItem.BackColorChanged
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

        event System.EventHandler IToolStripItem.Click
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

        event System.EventHandler IToolStripItem.DisplayStyleChanged
        {
            add
            {
                this.DisplayStyleChanged += value;
            }
            remove
            {
                // Unqualified here, but it names the same inherited event as the add accessor
                // above.
                DisplayStyleChanged -= value;
            }
        }

        event System.EventHandler IToolStripItem.DoubleClick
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

        event System.Windows.Forms.DragEventHandler IToolStripItem.DragDrop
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

        event System.Windows.Forms.DragEventHandler IToolStripItem.DragEnter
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

        event System.EventHandler IToolStripItem.DragLeave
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

        event System.Windows.Forms.DragEventHandler IToolStripItem.DragOver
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

        event System.EventHandler IToolStripItem.EnabledChanged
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

        event System.EventHandler IToolStripItem.ForeColorChanged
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

        event System.Windows.Forms.MouseEventHandler IToolStripItem.MouseDown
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

        event System.EventHandler IToolStripItem.MouseEnter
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

        event System.EventHandler IToolStripItem.MouseHover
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

        event System.EventHandler IToolStripItem.MouseLeave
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

        event System.Windows.Forms.MouseEventHandler IToolStripItem.MouseMove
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

        event System.Windows.Forms.MouseEventHandler IToolStripItem.MouseUp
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

        event System.EventHandler IToolStripItem.TextChanged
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

        /// <summary>
        /// The last forwarded event; it adds no logic beyond attaching and detaching handlers on
        /// the inherited event.
        /// </summary>
        event System.EventHandler IToolStripItem.VisibleChanged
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
    }
}
