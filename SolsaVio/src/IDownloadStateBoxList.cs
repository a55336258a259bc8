/*
 * Describes a list control of DownloadItem entries on top of IControl, read by index or through
 * SelectedItem and changed through Add, RemoveAt, RemoveByTaskGuid and Clear.
 */
using System;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IDownloadStateBoxList: IControl
    {
        /// <summary>
        /// SelectedItemChanged and ItemMouseDoubleClicked share SelectedItemChangeEventArgs, while
        /// single clicks use ItemClickedEventArgs.
        /// </summary>
        event EventHandler<SelectedItemChangeEventArgs> SelectedItemChanged;
        event EventHandler<ItemClickedEventArgs> ItemMouseClick;
        event EventHandler<SelectedItemChangeEventArgs> ItemMouseDoubleClicked;

        int ItemCount{get;}

        ObjectCollection Items{get;}

        DownloadItem SelectedItem { get;}

        int SelectedIndex { get; set; }

        void Add(DownloadItem item);

        DownloadItem GetItemAt(int index);

        void RemoveByTaskGuid(string guid);

        void RemoveAt(int index);

        void Clear();
    }
}
