using System;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface ITrackBar : IControl
    {
        event EventHandler ValueChanged;
        int LargeChange { get; set; }
        int Maximum { get; set; }
        int Minimum { get; set; }
        Orientation Orientation { get; set; }
        int SmallChange { get; set; }
        int TickFrequency { get; set; }
        TickStyle TickStyle { get; set; }
        int Value { get; set; }
    }
}
