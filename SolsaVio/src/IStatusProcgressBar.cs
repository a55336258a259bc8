/*
 * Progress bar item for the status strip. Increment adds its argument to Value and PerformStep
 * adds Step; for example, Value 40 with Step 10 becomes 50.
 */
using System.Windows.Forms;

namespace SolsaVio
{
   public interface IStatusProcgressBar : IToolStripItem 
    {

        int Maximum { get; set; }
        int Minimum { get; set; }
        int Step { get; set; }
        ProgressBarStyle Style { get; set; }
        int Value { get; set; }
        IProgressBar ProgressBar { get; }


        void Increment(int value);
        void PerformStep();


    }
}
