using System;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IToolStripButton : IToolStripItem
    {
        event EventHandler CheckedChanged;
        event EventHandler CheckStateChanged;
        bool Checked { get; set; }
        bool CheckOnClick { get; set; }
        CheckState CheckState { get; set; }
        /// <summary>
        /// Drawn as the active (highlighted) button by the status strip renderer.
        /// </summary>
        bool Active { get; set; }
    }
}
