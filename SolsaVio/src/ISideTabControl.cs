/*
 * Side tab strip contract. Pages are built from a control, a page ID, a tooltip and tab text,
 * optionally at an index, and are selected or removed by index or by reference. The current page
 * can be read by index, name or object. Closing passes CancelEventArgs, so a handler can stop the
 * close before Closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SolsaVio
{
    public interface ISideTabControl: IControl 
    {
        event EventHandler<CancelEventArgs> Closing;
        event EventHandler<EventArgs> Closed;
        event EventHandler<EventArgs> TabItemReselected;
        event EventHandler<ActiveToHideEventArgs> ActiveToHideChanged;
        List<ISideTabPage> Pages
        { get; }
        int CurrentIndex
        { get; set; }
        string CurrentName
        { get; set; }
        ISideTabPage CurrentTab
        { get; }
        bool ShowToolTips
        { get; set; }
        int TabCount
        { get; }
        /// <summary>
        /// Changing ActiveToHide goes with the ActiveToHideChanged event. Its two tooltip texts are
        /// set separately, through ActiveToHideToolTip and HideToActiveToolTip.
        /// </summary>
        bool ActiveToHide
        { get; set; }
        bool ShowAd
        { get; set; }
        IControl AdControl
        { get; set; }
        string CloseToolTip
        { get; set; }
        string ActiveToHideToolTip
        { get; set; }
        string HideToActiveToolTip
        {get;set;}
        /// <summary>
        /// CreateAndAddPage returns the page it built, so the caller can wire that page's events
        /// straight away.
        /// </summary>
        ISideTabPage CreateAndAddPage(IControl ctrl, string pageID, string toolTipText, string tabText);
        ISideTabPage CreateAndAddPage(IControl ctrl, string pageID, string toolTipText, string tabText, int index);
        void SelectTabPage(int index);
        void SelectTabPage(ISideTabPage page);
        void RemoveTabPage(int index);
        void RemoveTabPage(ISideTabPage page);
        void RemoveAllTabPage();
        void RefreshAllTabPage();


    }
}
