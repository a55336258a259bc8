/*
 * Status bar contract that is also an IWin32Window, so it can be passed as the owner of a window.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IStatusStrip : IToolStrip, IControl, IWin32Window
    {
        Image GetAppImage(string name, Image img);
        bool ShowItemToolTips { get; set; }

    }
}
