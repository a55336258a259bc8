using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio
{
    /// <summary>
    /// Contract of every themed tool-strip item, mirroring the WinForms ToolStripItem members.
    /// </summary>
    public interface IToolStripItem
    {
        event EventHandler AvailableChanged;
        event EventHandler BackColorChanged;
        event EventHandler Click;
        event EventHandler DisplayStyleChanged;
        event EventHandler DoubleClick;
        event DragEventHandler DragDrop;
        event DragEventHandler DragEnter;
        event EventHandler DragLeave;
        event DragEventHandler DragOver;
        event EventHandler EnabledChanged;
        event EventHandler ForeColorChanged;
        event MouseEventHandler MouseDown;
        event EventHandler MouseEnter;
        event EventHandler MouseHover;
        event EventHandler MouseLeave;
        event MouseEventHandler MouseMove;
        event MouseEventHandler MouseUp;
        event EventHandler TextChanged;
        event EventHandler VisibleChanged;

        ToolStripItemAlignment Alignment { get; set; }
        AnchorStyles Anchor { get; set; }
        bool AutoToolTip { get; set; }
        bool Available { get; set; }
        Rectangle Bounds { get; }
        ToolStripItemDisplayStyle DisplayStyle { get; set; }
        bool DoubleClickEnabled { get; set; }
        bool Enabled { get; set; }
        int Height { get; set; }
        Image Image { get; set; }
        ContentAlignment ImageAlign { get; set; }
        int ImageIndex { get; set; }
        string ImageKey { get; set; }
        ToolStripItemImageScaling ImageScaling { get; set; }
        Color ImageTransparentColor { get; set; }
        bool IsDisposed { get; }
        bool IsOnDropDown { get; }
        bool IsOnOverflow { get; }
        /// <summary>
        /// The WinForms item itself, for adding it to WinForms item collections.
        /// </summary>
        ToolStripItem Item { get; }
        MergeAction MergeAction { get; set; }
        int MergeIndex { get; set; }
        string Name { get; set; }
        ToolStripItemOverflow Overflow { get; set; }
        IToolStrip Owner { get; set; }
        IToolStripItem OwnerItem { get; }
        ToolStripItemPlacement Placement { get; }
        object Tag { get; set; }
        string Text { get; set; }
        ContentAlignment TextAlign { get; set; }
        TextImageRelation TextImageRelation { get; set; }
        string ToolTipText { get; set; }
        bool Visible { get; set; }
        int Width { get; set; }

        /// <summary>
        /// Images of the item's states (normal, hover, pressed) set by the theme.
        /// </summary>
        object ImgTag { get; set; }
        /// <summary>
        /// The business state currently shown; its images are BusinessImgTag[BusinessState].
        /// </summary>
        string BusinessState { get; set; }
        Hashtable BusinessImgTag { get; }
        bool IsNeedByTheme { get; set; }
        void InitBusinessState(params string[] businessStates);

        DragDropEffects DoDragDrop(object data, DragDropEffects allowedEffects);
        void Invalidate();
        void Invalidate(Rectangle rect);
        void Select();
    }
}
