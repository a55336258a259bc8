/*
 * Declares the main window's tab host. Pages implementing IMainTabPage are added, shown, removed
 * or detached by index or by reference, and the host raises events as pages are added, closed,
 * moved, double-clicked or brought to the front. TabBody exposes the control the page content sits
 * in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace SolsaVio
{
    public interface IMainTabControl:IControl 
    {
        int PageCount
        { get; }
        IControl TabBody
        { get; }
        event EventHandler NewPage;
        event EventHandler<TabPageEventArgs> PageClosed;
        event EventHandler<TabPageEventArgs> PageActived;
        event EventHandler<TabPageEventArgs> PageMoved;
        event EventHandler<TabPageEventArgs> FrontPageChanged;
        event EventHandler<TabPageEventArgs> PageDoubleClicked;
        event EventHandler<MainTabPageContextMenuEventArgs> PopupContextMenu;
        event EventHandler PageApart;
        event EventHandler PageFull;
        event EventHandler PageList;
        event EventHandler PageListMouseEnter;
        event EventHandler PageListMouseLeave;
        void AddPage(int index, IMainTabPage page,bool show);
        void AddPage(IMainTabPage page);
        IMainTabPage GetFrontPage();
        int GetFrontPageIndex();
        IMainTabPage GetPage(int index);
        List<IMainTabPage> GetPages();
        /// <summary>
        /// Only the index overloads of RemovePage and DetachPage take a showNext flag. Only calls
        /// by index therefore let the caller choose whether another page is shown afterwards.
        /// </summary>
        void RemovePage(int index, bool showNext);
        void DetachPage(int index, bool showNext);
        void RemovePage(IMainTabPage page);
        void DetachPage(IMainTabPage page);
        void ShowPage(int index);
        void PageDeactive();
        void PageActive();
        void SetFullState();
        void SetApartState();
        void ShowMicroImage(bool show);
    }
}
