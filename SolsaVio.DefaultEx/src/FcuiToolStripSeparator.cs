/*
 * Wraps the standard WinForms toolbar separator and a plain toolbar item so the rest of the
 * framework can reach them through the IToolStripSeparator and IToolStripItem interfaces instead
 * of the concrete WinForms types. Each class adds the same small block of state: an image tag, a
 * business state string, a table keyed by business state names, and a theme flag. Apart from that
 * state, each class forwards every interface method, event and property to the member it inherits.
 * Code that holds only the interface can get back to the real ToolStripItem through Item.
 * Ownership is translated between interface and WinForms types with as-casts, so a type mismatch
 * yields null instead of an exception.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// 默认UI框架中的toolstripseparator扩展,使FcuiToolStripSeparator拥有IToolStripItem的方法
    /// </summary>
    public class FcuiToolStripSeparator : ToolStripSeparator,IToolStripSeparator
    {
        //相关资源
        private object _imgTag = null;
        /// <summary>
        /// Starts as an empty string rather than null, so readers of BusinessState can compare it
        /// without a null check unless null is later assigned through the setter.
        /// </summary>
        private string _businessState = string.Empty;
        /// <summary>
        /// Keys are business state names added by InitBusinessState, each mapped to null until a
        /// caller stores a value through the BusinessImgTag getter; 5 is only the starting
        /// capacity, and the table grows past it.
        /// </summary>
        private Hashtable _businessImgTag = new Hashtable(5);
        //是否由风格管理器管理
        private bool _isNeedByTheme = true;

        /// <summary>
        /// 标准构造函数        
        /// </summary>
        /// <param name="id">参数名称</param>
        public FcuiToolStripSeparator(string id)
        {
            //初始化内部值
            this.Name = id;
        }

        #region IToolStripSeparator 成员

        /// <summary>
        /// Returns the concrete WinForms object, so code holding only an IToolStripItem can still
        /// put the separator into a ToolStrip's Items collection or pass it wherever a
        /// ToolStripItem is required.
        /// </summary>
        ToolStripItem IToolStripItem.Item
        {
            get { return this; }
        }
        /// <summary>
        /// Stores any object without checks, including null; nothing in this class reads it back,
        /// so its meaning is up to the callers that set it.
        /// </summary>
        public object ImgTag
        {
            get { return _imgTag; }
            set { _imgTag = value; }
        }
        /// <summary>
        /// Unlike FcuiToolStripItem.BusinessState, assigning here only stores the value and does
        /// not invalidate, so the separator is not repainted because of a state change.
        /// </summary>
        public string BusinessState
        {
            get { return _businessState; }
            set { _businessState = value; }
        }
        /// <summary>
        /// Getter only: the table object itself cannot be replaced, but callers receive the live
        /// instance and can add, remove or overwrite entries in it directly.
        /// </summary>
        public Hashtable BusinessImgTag
        {
            get{return _businessImgTag;}
        }
        /// <summary>
        /// Both directions use as-casts: reading yields null when the owning ToolStrip does not
        /// implement IToolStrip, and writing an IToolStrip that is not a ToolStrip assigns null to
        /// the inherited Owner.
        /// </summary>
        public IToolStrip Owner
        {
            get { return base.Owner as IToolStrip; }
            set { base.Owner = value as ToolStrip; }
        }
        /// <summary>
        /// Read-only; null both when the separator has no parent item and when the parent is a
        /// plain ToolStripItem that does not implement IToolStripItem.
        /// </summary>
        public IToolStripItem OwnerItem
        {
            get { return base.OwnerItem as IToolStripItem; }
        }
        /// <summary>
        /// Defaults to true, so a new separator is included in theme handling until a caller clears
        /// the flag.
        /// </summary>
        public bool IsNeedByTheme
        {
            get { return _isNeedByTheme; }
            set { _isNeedByTheme = value; }
        }
        /// <summary>
        /// Adds each name as a key with a null value, in array order. An empty array adds nothing
        /// and a null array throws at Length. A null entry, a name repeated in the array, or a name
        /// left by an earlier call makes Hashtable.Add throw, and keys added before that point
        /// stay. For example, passing A, B, A keeps A and B, then throws on the second A.
        /// </summary>
        public void InitBusinessState(string[] businessStates)
        {
            for (int i = 0;i < businessStates.Length;i++)
            {
                _businessImgTag.Add(businessStates[i],null);
            }
        }

        #endregion

        /// <summary>
        /// These explicit members call the base implementations by name, so calls made through the
        /// interface get exactly the WinForms behaviour of calling the separator directly.
        /// </summary>
        DragDropEffects IToolStripItem.DoDragDrop(object data, DragDropEffects allowedEffects)
        {
            return base.DoDragDrop(data, allowedEffects);
        }
        void IToolStripItem.Invalidate()
        {
            base.Invalidate();
        }
        void IToolStripItem.Invalidate(Rectangle r)
        {
            base.Invalidate(r);
        }
        void IToolStripItem.Select()
        {
            base.Select();
        }
        /// <summary>
        /// Each interface event hands the subscriber straight to the inherited WinForms event of
        /// the same name, so a handler added through the interface fires whenever that event is
        /// raised, and removing it needs the same delegate instance.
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
        /// <summary>
        /// The explicit properties below read and write the inherited ToolStripSeparator properties
        /// with no extra logic, so any validation or side effect comes from WinForms itself.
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
        ToolStripItemDisplayStyle IToolStripItem.DisplayStyle
        {
            get { return DisplayStyle; }
            set { DisplayStyle = value; }
        }
        /// <summary>
        /// Height and Width pass straight to the inherited setters; no range or sign check is made
        /// here.
        /// </summary>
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
        /// IsDisposed, IsOnDropDown, IsOnOverflow and Placement are exposed read-only, matching the
        /// inherited properties, which have no public setter.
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
        /// The same property the constructor fills from id, so renaming through the interface
        /// replaces that identifier.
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
        ContentAlignment IToolStripItem.TextAlign
        {
            get { return TextAlign; }
            set { TextAlign = value; }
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
    }

    /// <summary>
    /// Concrete ToolStripItem that carries the same extra state and forwarding as
    /// FcuiToolStripSeparator. It declares no constructor, so it is built with the parameterless
    /// one, and this class never sets Name. It differs from the separator in that setting
    /// BusinessState triggers a repaint.
    /// </summary>
    public class FcuiToolStripItem : ToolStripItem, IToolStripItem
    {
        #region IToolStripItem 成员

        /// <summary>
        /// Same defaults as the separator's fields: no image tag, an empty business state, an empty
        /// table with starting capacity 5, and theme handling on.
        /// </summary>
        private object _imgTag = null;
        //相关资源
        private string _businessState = string.Empty;
        private Hashtable _businessImgTag = new Hashtable(5);
        //是否由风格管理器管理
        private bool _isNeedByTheme = true;
        /// <summary>
        /// Returns this item itself for callers that need the WinForms type rather than the
        /// interface.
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
            set {
                _businessState = value;
                // Asks WinForms to repaint the item after each assignment, so drawing shows the
                // new state; it runs even when the new value equals the old one.
                this.Invalidate();
            }
        }
        /// <summary>
        /// Live table with the same rules as the separator's: entries can be edited in place, but
        /// the table object cannot be swapped.
        /// </summary>
        public Hashtable BusinessImgTag
        {
            get { return _businessImgTag; }
        }
        /// <summary>
        /// Same as-cast translation as the separator: an IToolStrip that is not a ToolStrip is
        /// stored as null, and an owner that is not an IToolStrip reads back as null.
        /// </summary>
        public IToolStrip Owner
        {
            get { return base.Owner as IToolStrip; }
            set { base.Owner = value as ToolStrip; }
        }
        public IToolStripItem OwnerItem
        {
            get { return base.OwnerItem as IToolStripItem; }
        }
        public bool IsNeedByTheme
        {
            get { return _isNeedByTheme; }
            set { _isNeedByTheme = value; }
        }
        /// <summary>
        /// Same behaviour as the separator version: keys go in array order with null values, and a
        /// null or repeated name throws partway through, leaving the keys already added.
        /// </summary>
        public void InitBusinessState(string[] businessStates)
        {
            for (int i = 0; i < businessStates.Length; i++)
            {
                _businessImgTag.Add(businessStates[i], null);
            }
        }

        /// <summary>
        /// The calls here are unqualified, but C# binds them to the public inherited ToolStripItem
        /// methods, because explicit interface members cannot be reached by simple name; they
        /// therefore do not recurse back into these wrappers.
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
        /// Handlers are forwarded to the inherited events exactly as in the separator, so add and
        /// remove must be given the same delegate instance.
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
        /// <summary>
        /// Properties forward to the inherited ToolStripItem ones; unlike the separator, this class
        /// does not map DisplayStyle or TextAlign explicitly.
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
        /// <summary>
        /// Read-only, like the inherited property it forwards to.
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
        /// Name is never set by this class, so it holds whatever ToolStripItem starts with until
        /// assigned here or directly.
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
        /// <summary>
        /// Maps to the inherited WinForms Tag, which is a separate slot from ImgTag, so the two can
        /// hold different objects.
        /// </summary>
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

        #endregion
    }
}
