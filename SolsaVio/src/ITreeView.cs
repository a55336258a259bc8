using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface ITreeView : IControl
    {
        event TreeViewEventHandler AfterCheck;
        event TreeViewEventHandler AfterCollapse;
        event TreeViewEventHandler AfterExpand;
        event NodeLabelEditEventHandler AfterLabelEdit;
        event TreeViewEventHandler AfterSelect;
        event TreeViewCancelEventHandler BeforeCheck;
        event TreeViewCancelEventHandler BeforeCollapse;
        event TreeViewCancelEventHandler BeforeExpand;
        event NodeLabelEditEventHandler BeforeLabelEdit;
        event TreeViewCancelEventHandler BeforeSelect;
        event DrawTreeNodeEventHandler DrawNode;
        event ItemDragEventHandler ItemDrag;
        event TreeNodeMouseClickEventHandler NodeMouseClick;
        event TreeNodeMouseClickEventHandler NodeMouseDoubleClick;
        event TreeNodeMouseHoverEventHandler NodeMouseHover;
        event EventHandler PaddingChanged;
        event PaintEventHandler Paint;
        event EventHandler RightToLeftLayoutChanged;

        bool CheckBoxes { get; set; }
        bool FullRowSelect { get; set; }
        IntPtr Handle { get; }
        bool HideSelection { get; set; }
        bool HotTracking { get; set; }
        int ImageIndex { get; set; }
        ImageList ImageList { get; set; }
        int Indent { get; set; }
        int ItemHeight { get; set; }
        bool LabelEdit { get; set; }
        TreeNodeCollection Nodes { get; }
        string PathSeparator { get; set; }
        bool Scrollable { get; set; }
        int SelectedImageIndex { get; set; }
        TreeNode SelectedNode { get; set; }
        bool ShowLines { get; set; }
        bool ShowNodeToolTips { get; set; }
        bool ShowPlusMinus { get; set; }
        bool ShowRootLines { get; set; }
        bool Sorted { get; set; }
        ImageList StateImageList { get; set; }
        TreeNode TopNode { get; set; }
        int VisibleCount { get; }

        void BeginUpdate();
        void CollapseAll();
        void EndUpdate();
        void ExpandAll();
        TreeNode GetNodeAt(Point pt);
        TreeNode GetNodeAt(int x, int y);
        int GetNodeCount(bool includeSubTrees);
        TreeViewHitTestInfo HitTest(Point pt);
        void Sort();
    }
}
