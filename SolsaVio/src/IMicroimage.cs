/*
 * Control that holds WebPageItem entries, filled by add and remove calls by index. It raises open,
 * close, context-menu and lost-focus events, mostly with WebPageMicroImageEventArgs.
 */
using System;

namespace SolsaVio
{
    public interface IMicroimage : IControl
    {
        event EventHandler<WebPageMicroImageEventArgs> CloseClicked;
        event EventHandler<WebPageMicroImageEventArgs> OpenClicked;
        event EventHandler<MainTabPageContextMenuEventArgs> PopupContextMenu;
        event EventHandler LostAllFocus;
        void AddWebPageItem(WebPageItem item);
        void RemoveWebPageItem(int index);
        void RemoveAllWebPageItem();
        void ResumeLayout();
    }
}
