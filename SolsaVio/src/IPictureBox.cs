/*
 * Picture box contract that matches the WinForms PictureBox. Load reads from ImageLocation or from
 * a given url. LoadAsync reports through LoadProgressChanged and LoadCompleted instead of
 * blocking.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SolsaVio
{
    public interface IPictureBox : IControl
    {
        BorderStyle BorderStyle { get; set; }
        Image ErrorImage { get; set; }
        Image Image { get; set; }
        string ImageLocation { get; set; }
        Image InitialImage { get; set; }
        PictureBoxSizeMode SizeMode { get; set; }
        bool WaitOnLoad { get; set; }
        event AsyncCompletedEventHandler LoadCompleted;
        event ProgressChangedEventHandler LoadProgressChanged;
        event PaintEventHandler Paint;
        void Load();
        void Load(string url);
        void LoadAsync();
        void LoadAsync(string url);
    }
}
