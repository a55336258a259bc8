using System.Windows.Forms;

namespace SolsaVio
{
    public interface IProgressBar : IControl
    {
        int Maximum { get; set; }
        int Minimum { get; set; }
        int Step { get; set; }
        ProgressBarStyle Style { get; set; }
        int Value { get; set; }
        void Increment(int value);
    }
}
