using System.Windows.Forms;

namespace SolsaVio
{
    public interface IToolStripMenuItem : IToolStripDropDownItem
    {
        bool Checked { get; set; }
        bool CheckOnClick { get; set; }
        CheckState CheckState { get; set; }
        string ShortcutKeyDisplayString { get; set; }
        Keys ShortcutKeys { get; set; }
        bool ShowShortcutKeys { get; set; }
    }
}
