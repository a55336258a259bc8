/*
 * Splitter control that exposes only its moved and moving events.
 */
using System.Windows.Forms;
namespace SolsaVio
{
    public interface ISplitter : IControl 
    {
        event SplitterEventHandler SplitterMoved;
        event SplitterEventHandler SplitterMoving;
    }
}
