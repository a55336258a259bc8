/*
 * Describes one page of the main tab host: an image, a title and a float progress, each with a
 * change event, plus the hosted IExtWebBrowser, a second control in BlockControl and an IsLocked
 * flag with its LockChanged event.
 */
using System;
using System.Drawing ;
namespace SolsaVio
{
    public interface IMainTabPage
    {
        Image Image
        { get; }
        string Title
        { get; }
        float Progress
        { get; }
        IExtWebBrowser BodyControl
        {
            get; set;
        }
        IControl BlockControl
        {
            get; set;
        }
        bool IsLocked
        {
            get; set; 
        }
        event EventHandler ImageChanged;
        event EventHandler<AxWebBrowserStringValueChangedEventArgs> TitleChanged;
        event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        event EventHandler<System.Windows.Forms.PreviewKeyDownEventArgs> CurrentPageKeyDown;
        event EventHandler PageRefreashed;
        event EventHandler Actived;
        event EventHandler LockChanged;
    }
}
