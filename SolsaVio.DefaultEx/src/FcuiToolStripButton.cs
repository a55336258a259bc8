/*
 * Wraps a WinForms ToolStripButton so callers can work with it through IToolStripButton and
 * IToolStripItem. It also adds stored values: an image tag, a table of per-state image tags, a
 * current business state, an active flag and a theming opt-out. This class only holds these
 * values; the one side effect is that assigning BusinessState invalidates the button so it
 * repaints. The constructor only names the button, and BusinessImgTag stays empty until
 * InitBusinessState adds its keys. All interface members forward to the inherited ToolStripItem or
 * ToolStripButton members, and interface events attach to the base events.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Public 'new' members hide the base ones only when reached through an FcuiToolStripButton
    /// reference. A ToolStripItem reference still sees the base Owner and OwnerItem.
    /// </summary>
    public class FcuiToolStripButton : ToolStripButton, IToolStripButton, IToolStripItem
    {
        /// <summary>
        /// Opaque value kept for callers; nothing in this class reads it.
        /// </summary>
        private object _imgTag = null;
        /// <summary>
        /// Defaults to true. It is separate from ToolStripItem.Enabled, so changing it does not
        /// grey out or block clicks on the button.
        /// </summary>
        private bool _active = true;
        /// <summary>
        /// Starts as an empty string rather than null, so it can be compared without a null check
        /// until someone assigns null.
        /// </summary>
        private string _businessState = string.Empty;
        /// <summary>
        /// Keys are business-state names. InitBusinessState adds each one with a null value for
        /// callers to fill later. The capacity of 5 is only an initial size; the table grows as
        /// needed.
        /// </summary>
        private Hashtable _businessImgTag = new Hashtable(5);
        /// <summary>
        /// Defaults to true, so a button takes part in theming unless switched off. This class
        /// stores the flag but does not act on it.
        /// </summary>
        private bool _isNeedByTheme = true;
        /// <summary>
        /// The id becomes the item's Name, which ToolStripItemCollection also uses as its string
        /// lookup key.
        /// </summary>
        public FcuiToolStripButton(string id)
        {
            this.Name = id;
        }
        /// <summary>
        /// 是否需要主题处理，有的部件，用来表现系统状态的信息如工具箱中跟踪时间的那个控件，如果使用主题图片会让人感觉没有刷新
        /// </summary>
        [Browsable(true)]
        [Category("CustomPropertys")]
        [Description("是否需要主题处理，有的部件，用来表现系统状态的信息如工具箱中跟踪时间的那个控件，如果使用主题图片会让人感觉没有刷新")]
        public bool IsNeedByTheme
        {
            get { return _isNeedByTheme; }
            set { _isNeedByTheme = value; }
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
            get { return _businessState; }
            // Invalidate asks the owning strip to repaint this item's area, so the next paint sees
            // the new state. It runs even when the assigned value is unchanged.
            set { _businessState = value; this.Invalidate(); }
        }

        public Hashtable BusinessImgTag
        {
            // Returns a reference to the live table, not a copy. Callers can change its entries in
            // place but cannot replace the table.
            get { return _businessImgTag; }
        }

        [Browsable(true)]
        [Category("CustomPropertys")]
        [Description("控件是否可用")]
        public bool Active
        {
            get
            {
                return _active;
            }
            // Only stores the flag; no repaint or enable change follows.
            set
            {
                _active = value;
            }
        }

        /// <summary>
        /// Setting an IToolStrip that is not a ToolStrip passes null, which detaches the button
        /// from its current owner. The getter returns null when the owning strip does not implement
        /// IToolStrip.
        /// </summary>
        public new IToolStrip Owner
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
        /// Null when the button is not on a drop-down, and also when the owning item does not
        /// implement IToolStripItem.
        /// </summary>
        public new IToolStripItem OwnerItem
        {
            get
            {
                return base.OwnerItem as IToolStripItem;
            }
        }

        /// <summary>
        /// Uses Hashtable.Add, which throws ArgumentException on a key that is already present. So
        /// a duplicate in the array, or a second call with the same states, fails; entries added
        /// before the failing one stay in the table. A null array throws before any add, and a null
        /// element throws ArgumentNullException. For example, {"A","B"} on an empty table yields
        /// two keys, each mapped to null.
        /// </summary>
        public void InitBusinessState(string[] businessStates)
        {
            for (int itor = 0; itor < businessStates.Length; itor ++)
            {
                _businessImgTag.Add(businessStates[itor], null);
            }
        }



        /// <summary>
        /// Returns the button itself, letting interface-only callers reach the framework
        /// ToolStripItem, for instance to add it to a strip's Items.
        /// </summary>
        ToolStripItem IToolStripItem.Item
        {
            get
            {
                return this;
            }
        }



        #region IToolStripButton 成员
        /// <summary>
        /// Checked and CheckState are two views of one base value: Checked is true whenever
        /// CheckState is Checked or Indeterminate. For example, setting CheckState to Indeterminate
        /// makes Checked read true.
        /// </summary>
        bool IToolStripButton.Checked
        {
            get
            {
                return base.Checked;
            }
            set
            {
                base.Checked = value;
            }
        }

        /// <summary>
        /// When true, each click toggles Checked, which raises CheckedChanged through the events
        /// below.
        /// </summary>
        bool IToolStripButton.CheckOnClick
        {
            get
            {
                return base.CheckOnClick;
            }
            set
            {
                base.CheckOnClick = value;
            }
        }

        CheckState IToolStripButton.CheckState
        {
            get
            {
                return base.CheckState;
            }
            set
            {
                base.CheckState = value;
            }
        }

        /// <summary>
        /// Attaches to the base event, so handlers added through the interface fire on every check
        /// change, whether it came from a click, code or CheckState.
        /// </summary>
        event EventHandler IToolStripButton.CheckedChanged
        {
            add
            {
                base.CheckedChanged += value;
            }
            remove
            {
                base.CheckedChanged -= value;
            }
        }

        event EventHandler IToolStripButton.CheckStateChanged
        {
            add
            {
                base.CheckStateChanged += value;
            }
            remove
            {
                base.CheckStateChanged -= value;
            }
        }

        #endregion IToolStripButton 成员

        #region IToolStripItem 成员

        /// <summary>
        /// Like the other forwarding members, 'this.DoDragDrop' binds to the public ToolStripItem
        /// method rather than back to this explicit one, so there is no recursion.
        /// </summary>
        DragDropEffects IToolStripItem.DoDragDrop(object arg1, DragDropEffects arg2)
        {
            return this.DoDragDrop(arg1, arg2);
        }

        /// <summary>
        /// Repaints only this item's area on the owning strip, not the whole strip.
        /// </summary>
        void IToolStripItem.Invalidate()
        {
            this.Invalidate();
        }

        void IToolStripItem.Invalidate(Rectangle arg1)
        {
            this.Invalidate(arg1);
        }

        void IToolStripItem.Select()
        {
            this.Select();
        }

        #endregion IToolStripItem 成员

        #region IToolStripItem 成员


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

        /// <summary>
        /// When true and ToolTipText has not been set, ToolStripItem falls back to the item's Text
        /// for its tooltip.
        /// </summary>
        bool IToolStripItem.AutoToolTip
        {
            get
            {
                return base.AutoToolTip;
            }
            set
            {
                base.AutoToolTip = value;
            }
        }

        /// <summary>
        /// Available is the item's own visibility flag. Visible, further down, also reads false
        /// while the owning strip is hidden.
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
        /// ImageIndex and ImageKey both select from the owner's ImageList, and setting one resets
        /// the other, as ToolStripItem does.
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

        bool IToolStripItem.IsDisposed
        {
            get { return this.IsDisposed; }
        }

        bool IToolStripItem.IsOnDropDown
        {
            get { return this.IsOnDropDown; }
        }

        bool IToolStripItem.IsOnOverflow
        {
            get { return this.IsOnOverflow; }
        }

        /// <summary>
        /// Only used when ToolStripManager merges strips, which also requires AllowMerge on the
        /// target strip.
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
                this.MergeIndex = value ;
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
        /// Read-only. It reports Main, Overflow or None, depending on where the last layout placed
        /// the item.
        /// </summary>
        ToolStripItemPlacement IToolStripItem.Placement
        {
            get { return this.Placement; }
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

        /// <summary>
        /// Reads and writes the base property, so the AutoToolTip fallback to Text applies here as
        /// well.
        /// </summary>
        string IToolStripItem.ToolTipText
        {
            get
            {
                return base.ToolTipText;
            }
            set
            {
                base.ToolTipText = value;
            }
        }

        /// <summary>
        /// Reading reflects the owner: it returns false while the owning strip is hidden, even if
        /// the button itself is set visible.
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
                return this.Width;
            }
            set
            {
                this.Width = value;
            }
        }
        #endregion

        #region IToolStripItem 事件

        /// <summary>
        /// Like every event in this region, add and remove go straight to the base ToolStripItem
        /// event, so a handler can be removed through either the interface or the class.
        /// </summary>
        event EventHandler IToolStripItem.AvailableChanged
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

        event EventHandler IToolStripItem.BackColorChanged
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

        /// <summary>
        /// Raised for each click. When CheckOnClick is on, the check state also toggles.
        /// </summary>
        event EventHandler IToolStripItem.Click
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

        event EventHandler IToolStripItem.DisplayStyleChanged
        {
            add
            {
                this.DisplayStyleChanged += value;
            }
            remove
            {
                this.DisplayStyleChanged -= value;
            }
        }

        event EventHandler IToolStripItem.DoubleClick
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

        event DragEventHandler IToolStripItem.DragDrop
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

        event DragEventHandler IToolStripItem.DragEnter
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

        event EventHandler IToolStripItem.DragLeave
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

        event DragEventHandler IToolStripItem.DragOver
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

        event EventHandler IToolStripItem.EnabledChanged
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

        event EventHandler IToolStripItem.ForeColorChanged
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

        event MouseEventHandler IToolStripItem.MouseDown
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

        event EventHandler IToolStripItem.MouseEnter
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

        event EventHandler IToolStripItem.MouseHover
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

        event EventHandler IToolStripItem.MouseLeave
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

        event MouseEventHandler IToolStripItem.MouseMove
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

        event MouseEventHandler IToolStripItem.MouseUp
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

        event EventHandler IToolStripItem.TextChanged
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
        /// Raised when the item's own visibility changes through Visible, Available or the owner
        /// being shown or hidden.
        /// </summary>
        event EventHandler IToolStripItem.VisibleChanged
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

        #endregion IToolStripItem 事件
    }
}
