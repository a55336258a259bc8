/*
 * Radio button contract that copies the WinForms RadioButton members. With AutoCheck on, a click
 * checks the button and clears its siblings. CheckedChanged reports each change to Checked.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SolsaVio
{
    public interface IRadioButton : IControl 
    {
        Appearance Appearance { get; set; }
        bool AutoCheck { get; set; }
        bool AutoEllipsis { get; set; }
        Point AutoScrollOffset { get; set; }
        bool AutoSize { get; set; }
        ContentAlignment CheckAlign { get; set; }
        bool Checked { get; set; }
        ContentAlignment TextAlign { get; set; }
        TextImageRelation TextImageRelation { get; set; }
        event EventHandler CheckedChanged;
    }
}
