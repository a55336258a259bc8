using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IToolStripLabel : IToolStripItem
    {
        Color ActiveLinkColor { get; set; }
        bool IsLink { get; set; }
        LinkBehavior LinkBehavior { get; set; }
        Color LinkColor { get; set; }
        bool LinkVisited { get; set; }
    }
}
