/*
 * Describes a combo box that picks from a WinForms tree: nodes are reached through Nodes,
 * SelectedNode can only be set, and the choice is read back as the SelectedValue string.
 */
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IComboBoxTree : IControl
    {
        TreeNodeCollection Nodes { get;}
        TreeNode SelectedNode { set;}
        ImageList Imagelist { get;set;}
        string BranchSeparator { get;set;}
        bool AbsoluteChildrenSelectableOnly { get; set; }
        string SelectedValue { get;}

        bool ValidateText();
        void ExpandAll();

    }
}
