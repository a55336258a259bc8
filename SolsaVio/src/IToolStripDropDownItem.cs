using System;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IToolStripDropDownItem : IToolStripItem
    {
        event EventHandler DropDownClosed;
        event ToolStripItemClickedEventHandler DropDownItemClicked;
        event EventHandler DropDownOpened;
        event EventHandler DropDownOpening;

        ToolStripDropDown DropDown { get; set; }
        ToolStripDropDownDirection DropDownDirection { get; set; }
        ToolStripItemCollection DropDownItems { get; }

        void ShowDropDown();
    }
}
