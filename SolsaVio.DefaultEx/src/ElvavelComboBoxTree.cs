using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// A combo box whose drop-down is a tree (a folder picker): the box shows the selected node's
    /// path joined with BranchSeparator, SelectedValue is the node's Name (its key). Themed as a
    /// "combo-box".
    /// </summary>
    public class ElvavelComboBoxTree : UserControl, IComboBoxTree, IControl, IThemedControl
    {
        private ThemeAdapter<ThemeElement> _theme;
        private TextBox _text;
        private Button _button;
        private TreeView _tree;
        private ToolStripDropDown _dropDown;
        private TreeNode _selected;
        private bool _absoluteChildrenSelectableOnly;

        public ElvavelComboBoxTree(string name)
        {
            _theme = new ThemeAdapter<ThemeElement>("combo-box");

            _tree = new TreeView();
            _tree.BorderStyle = BorderStyle.None;
            _tree.HideSelection = false;
            _tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(OnTreeNodeMouseClick);
            _tree.KeyDown += new KeyEventHandler(OnTreeKeyDown);

            ToolStripControlHost host = new ToolStripControlHost(_tree);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.AutoSize = false;
            _dropDown = new ToolStripDropDown();
            _dropDown.Padding = Padding.Empty;
            _dropDown.Items.Add(host);

            _text = new TextBox();
            _text.ReadOnly = true;
            _text.Dock = DockStyle.Fill;
            _text.Click += new EventHandler(OnDropDownClick);

            _button = new Button();
            _button.Text = "\u25BC";
            _button.FlatStyle = FlatStyle.Flat;
            _button.Dock = DockStyle.Right;
            _button.Width = 20;
            _button.TabStop = false;
            _button.Click += new EventHandler(OnDropDownClick);

            Controls.Add(_text);
            Controls.Add(_button);
            Name = name;
            Size = new Size(200, 21);
        }

        #region IComboBoxTree

        public TreeNodeCollection Nodes
        {
            get { return _tree.Nodes; }
        }

        public TreeNode SelectedNode
        {
            set
            {
                _selected = value;
                _tree.SelectedNode = value;
                _text.Text = value == null ? string.Empty : value.FullPath;
            }
        }

        public ImageList Imagelist
        {
            get { return _tree.ImageList; }
            set { _tree.ImageList = value; }
        }

        public string BranchSeparator
        {
            get { return _tree.PathSeparator; }
            set { _tree.PathSeparator = value; }
        }

        /// <summary>
        /// When true only nodes without children can be picked.
        /// </summary>
        public bool AbsoluteChildrenSelectableOnly
        {
            get { return _absoluteChildrenSelectableOnly; }
            set { _absoluteChildrenSelectableOnly = value; }
        }

        /// <summary>
        /// The key (Name) of the picked node, empty when none is picked.
        /// </summary>
        public string SelectedValue
        {
            get { return _selected == null ? string.Empty : _selected.Name; }
        }

        /// <summary>
        /// True when the box shows a node that is still in the tree.
        /// </summary>
        public bool ValidateText()
        {
            return _selected != null && _selected.TreeView == _tree && _text.Text == _selected.FullPath;
        }

        public void ExpandAll()
        {
            _tree.ExpandAll();
        }

        public override string Text
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        #endregion

        private void OnDropDownClick(object sender, EventArgs e)
        {
            _tree.Size = new Size(Width, Math.Max(120, _tree.ItemHeight * 10));
            _dropDown.Items[0].Size = _tree.Size;
            _dropDown.Show(this, new Point(0, Height));
            _tree.Focus();
        }

        private void OnTreeNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A click on the expand glyph only opens or closes the branch.
            if (e.Button != MouseButtons.Left || e.X < e.Node.Bounds.Left)
                return;
            Pick(e.Node);
        }

        private void OnTreeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && _tree.SelectedNode != null)
                Pick(_tree.SelectedNode);
            else if (e.KeyCode == Keys.Escape)
                _dropDown.Close();
        }

        private void Pick(TreeNode node)
        {
            if (_absoluteChildrenSelectableOnly && node.Nodes.Count > 0)
                return;
            SelectedNode = node;
            _dropDown.Close();
        }

        #region IThemedControl

        public string LayoutPath
        {
            get { return _theme.LayoutPath; }
        }

        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            _theme.SetTheme(theme, parent, this);
            UpdateSchema();
        }

        public void UpdateSchema()
        {
            _theme.UpdateSchema(this);
            _tree.Font = Font;
        }

        #endregion

        #region IControl

        IContextMenu IControl.ContextMenu
        {
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as ContextMenu; }
        }

        IContextMenuStrip IControl.ContextMenuStrip
        {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as ContextMenuStrip; }
        }

        IControl IControl.Parent
        {
            get { return base.Parent as IControl; }
            set { base.Parent = value as Control; }
        }

        IControl IControl.TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }

        IList IControl.Controls
        {
            get { return base.Controls; }
        }

        public object GetControlObj()
        {
            return this;
        }

        #endregion
    }
}
