/*
 * A message box exposed as a control. Show takes caption, text, buttons and icon and returns a
 * DialogResult.
 */
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IMessageBox : IControl 
    {
        DialogResult Show(string caption, string text, MessageBoxButtons buttons, MessageBoxIcon icon);
        bool EnableResize
        {
            get;
            set;
        }
        string Name
        {
            get;
            set;
        }

    }
}
