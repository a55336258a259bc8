using System.Windows.Forms;

namespace SolsaVio
{
    public interface IToolStripStatusLabel : IToolStripLabel
    {
        ToolStripStatusLabelBorderSides BorderSides { get; set; }
        Border3DStyle BorderStyle { get; set; }
        bool Spring { get; set; }
    }
}
