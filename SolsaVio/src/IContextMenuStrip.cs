/*
 * Strip-style context menu whose Show takes a raw WinForms Control and integer coordinates, unlike
 * IContextMenu.Show, which takes an IControl and a Point.
 */
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IContextMenuStrip : IToolStripDropDownMenu
    {
        Control SourceControl { get; }

        void RefreshItemsTheme();

        void Show(Control control, int x, int y, int dummy);
    }
}
