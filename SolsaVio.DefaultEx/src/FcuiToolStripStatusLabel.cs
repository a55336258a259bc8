/*
 * Provides a status-strip label that carries extra state for callers: a business-state string that
 * repaints the label when set, a table keyed by declared state names, an opaque image tag and a
 * theme flag. InitBusinessState seeds the table with a null value for each name; callers fill and
 * read the values through BusinessImgTag. The IToolStripStatusLabel, IToolStripLabel and
 * IToolStripItem members forward to the inherited ToolStripStatusLabel members. Owner and
 * OwnerItem are exposed through the interface types.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// 状态栏文本Lable
    /// </summary>
    public class FcuiToolStripStatusLabel : ToolStripStatusLabel, IToolStripStatusLabel, IToolStripLabel, IToolStripItem
    {
        /// <summary>
        /// Opaque object stored for callers; nothing in this class reads it.
        /// </summary>
        private object _imgTag;
        private string _businessState = String.Empty;
        /// <summary>
        /// Maps state names to values. The initial capacity of 5 is only a starting size, and the
        /// table grows as needed. Values stay null until a caller sets them.
        /// </summary>
        private Hashtable _businessImgTag = new Hashtable(5);
        /// <summary>
        /// Defaults to true; the class only stores the flag and never reads it itself.
        /// </summary>
        private bool _isNeedByTheme = true;

        /// <summary>
        /// The id becomes Name, which is also what IToolStripItem.Name returns.
        /// </summary>
        public FcuiToolStripStatusLabel(string id)
        {
            this.Name = id;
        }

        #region IToolStripItem

        /// <summary>
        /// Lets a caller holding only the interface reach the concrete ToolStripItem, which is this
        /// instance.
        /// </summary>
        ToolStripItem IToolStripItem.Item
        {
            get { return this; }
        }

        public object ImgTag
        {
            get { return _imgTag; }
            set { _imgTag = value; }
        }

        public string BusinessState
        {
            get { return _businessState; }
            set
            {
                // Every assignment repaints the item, even when the value is unchanged.
                _businessState = value;
                Invalidate();
            }
        }

        public Hashtable BusinessImgTag
        {
            // Exposes the live table, so callers change it in place; there is no setter to replace
            // it.
            get { return _businessImgTag; }
        }

        public new IToolStrip Owner
        {
            // Hides the base Owner. The getter returns null when the owning strip does not
            // implement IToolStrip, and setting a value that is not a ToolStrip clears the owner.
            get { return base.Owner as IToolStrip; }
            set { base.Owner = value as ToolStrip; }
        }

        public new IToolStripItem OwnerItem
        {
            // Read-only; returns null when there is no owner item or it does not implement
            // IToolStripItem.
            get { return base.OwnerItem as IToolStripItem; }
        }

        public bool IsNeedByTheme
        {
            get { return _isNeedByTheme; }
            set { _isNeedByTheme = value; }
        }

        /// <summary>
        /// Adds a null-valued entry for each name. Hashtable.Add throws on a null name or on a name
        /// already present, including one added by an earlier call. Entries added before the throw
        /// remain. For example, {"a","b","a"} adds "a" and "b" and then throws on the second "a".
        /// </summary>
        public void InitBusinessState(string[] businessStates)
        {
            for (int i = 0; i < businessStates.Length; ++i)
            {
                _businessImgTag.Add(businessStates[i], null);
            }
        }

        #endregion

        #region IToolStripStatusLabel

        /// <summary>
        /// Each IToolStripStatusLabel member reads or writes the inherited property of the same
        /// name.
        /// </summary>
        ToolStripStatusLabelBorderSides IToolStripStatusLabel.BorderSides
        {
            get { return BorderSides; }
            set { BorderSides = value; }
        }

        Border3DStyle IToolStripStatusLabel.BorderStyle
        {
            get { return BorderStyle; }
            set { BorderStyle = value; }
        }

        bool IToolStripStatusLabel.Spring
        {
            get { return Spring; }
            set { Spring = value; }
        }

        #endregion

        #region IToolStripLabel

        /// <summary>
        /// The link members forward to the link properties that ToolStripStatusLabel inherits from
        /// ToolStripLabel.
        /// </summary>
        Color IToolStripLabel.ActiveLinkColor
        {
            get { return ActiveLinkColor; }
            set { ActiveLinkColor = value; }
        }

        bool IToolStripLabel.IsLink
        {
            get { return IsLink; }
            set { IsLink = value; }
        }

        LinkBehavior IToolStripLabel.LinkBehavior
        {
            get { return LinkBehavior; }
            set { LinkBehavior = value; }
        }

        Color IToolStripLabel.LinkColor
        {
            get { return LinkColor; }
            set { LinkColor = value; }
        }

        bool IToolStripLabel.LinkVisited
        {
            get { return LinkVisited; }
            set { LinkVisited = value; }
        }

        #endregion

        #region IToolStripItem

        /// <summary>
        /// The interface methods call the inherited ToolStripItem methods with the same arguments.
        /// </summary>
        DragDropEffects IToolStripItem.DoDragDrop(object data, DragDropEffects allowedEffects)
        {
            return DoDragDrop(data, allowedEffects);
        }

        void IToolStripItem.Invalidate()
        {
            Invalidate();
        }

        void IToolStripItem.Invalidate(Rectangle rc)
        {
            Invalidate(rc);
        }

        void IToolStripItem.Select()
        {
            Select();
        }

        /// <summary>
        /// Every interface property below reads or writes the inherited ToolStripItem property of
        /// the same name.
        /// </summary>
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
        /// Each interface event subscribes the handler directly to the inherited event of the same
        /// name, so handlers receive this label as sender.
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
