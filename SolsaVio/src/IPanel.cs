/*
 * Panel contract: a scrollable container that takes child IControls and sets its fore and back
 * colors from a string appID. Reset methods return both colors to their defaults.
 */
using System.Drawing;
using System.Windows.Forms ;
namespace SolsaVio
{
    public interface IPanel:IControl 
    {
        bool AutoScroll
        { get; set; }
        HScrollProperties HorizontalScroll
        { get; }
        VScrollProperties VerticalScroll
        { get; }
        Color BackColor
        { get; set; }
        void SetForeColor(string appID);
        void SetBackColor(string appID);
        void ResetDefaultForeColor();
        void ResetDefaultBackColor();
        void AddChild(IControl control);
        void ClearChild();
        event ScrollEventHandler Scroll;

    }
}
