/*
 * Menu bar contract: a tool strip that is also a control, with CanOverflow added.
 */
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IMenuStrip : IToolStrip,IControl 
    {
        bool CanOverflow
        { get; set; }

    }
}
