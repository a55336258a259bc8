using System;
using System.ComponentModel;
using System.Drawing;

namespace SolsaVio
{
    /// <summary>
    /// A tool-strip item hosting a control.
    /// </summary>
    public interface IToolStripControlHost : IToolStripItem
    {
        event EventHandler Validated;
        event CancelEventHandler Validating;
        IControl Control { get; }
        ContentAlignment ControlAlign { get; set; }
        void Focus();
    }
}
