/*
 * Translates application events into notifications on the browser toolbar controller. Each
 * recognized event code maps to one controller callback, and some events carry a payload that is
 * read from the event's argument data by key and cast before being passed on. Unrecognized codes
 * are ignored.
 */
using System;
using VelleRa.Common;

namespace SyneVex
{
    public class BrowserToolBarEvent : IEventHandler
    {
        private BrowserToolBarCtrlr _ctrl;
        public BrowserToolBarEvent(BrowserToolBarCtrlr ctrl)
        {
            _ctrl = ctrl;
        }

        public void Handle(AppEvent appEvent)
        {
            switch ((EventCode)appEvent.EventID)
            { 
                case EventCode.SEARCH_ENGINE_CHANGED:
                    _ctrl.OnSearchEngineChanged();
                    break;
                case EventCode.LOGIN_STATUS_CHANGED:
                    _ctrl.OnUserStatusChanged();
                    break;
                case EventCode.CLEAR_SEARCH_HISTORY:
                    _ctrl.OnSearchHistoryChanged();
                    break;
                case EventCode.UNDO_BUTTON_STATUS_CHANGED:
                    // The unboxing cast throws if the "haveundoitem" entry is null or not a bool.
                    bool haveUndoItem = (bool)appEvent.EventArgs.GetData("haveundoitem");
                    _ctrl.OnUndoButtonStatusChanged(haveUndoItem);
                    break;
                case EventCode.CAN_GO_BACK_CHANGE:
                    // Back and forward events both use the key "status"; the event code, not the
                    // key, tells them apart.
                    bool canGoBack = (bool)appEvent.EventArgs.GetData("status");
                    _ctrl.OnCanGoBackStatusChanged(canGoBack);
                    break;
                 case EventCode.CAN_GO_FORWARD_CHANGE:
                    bool canGoForward = (bool)appEvent.EventArgs.GetData("status");
                    _ctrl.OnCanGoForwardStatusChanged(canGoForward);
                    break;
                 case EventCode.URL_CHANGED:
                    string url = (string)appEvent.EventArgs.GetData("url");
                    _ctrl.OnUrlChanged(url);
                    break;
                case EventCode.PAGELOAD_COMPLETE:
                    _ctrl.OnPageloadComplete();
                    break;
                default:
                    break;
            }
        }
    }
}
