using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IToolStripDropDown : IToolStrip
    {
        event ToolStripDropDownClosedEventHandler Closed;
        event ToolStripDropDownClosingEventHandler Closing;
        event EventHandler Opened;
        event CancelEventHandler Opening;

        double Opacity { get; set; }

        void Close();
        void Close(ToolStripDropDownCloseReason reason);
        void Show(IControl control, int x, int y);
        void Show(IControl control, Point position);
        void Show(IControl control, Point position, ToolStripDropDownDirection direction);
        void Show(int x, int y);
        void Show(Point screenLocation);
        void Show(Point position, ToolStripDropDownDirection direction);
    }
}
