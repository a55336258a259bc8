/*
 * Forwards two kinds of application events to a popup ad controller. A side window information
 * change replaces the controller's side ad list from the event data and then refreshes the side
 * tab ads. A network state change triggers ad navigation only when "isconnected" converts to true.
 * Any exception is logged as an error rather than propagated.
 */
using System;

namespace SyneVex
{
    [Serializable]
    public class PopupAdHandler : VelleRa.Common.IEventHandler
    {
        private PopupAdCtrlr _manager;

        public PopupAdHandler(PopupAdCtrlr manager)
        {
            _manager = manager;
        }

        public void Handle(VelleRa.Common.AppEvent appEvent)
        {
            try
            {
                switch (appEvent.EventID)
                {
                    case VelleRa.Common.EventID.SideWindowInformationChange:
                        {
                            // The list is assigned before SideTabAdUpdate runs, so the update sees
                            // the new list; data of another type throws here and reaches the catch
                            // below.
                            _manager.SideADList = (System.Collections.Generic.List<VelleRa.Common.SideWindowADInfo>)appEvent.EventArgs.GetData("sidetabadlist");
                            _manager.SideTabAdUpdate();
                            break;
                        }
                    case VelleRa.Common.BWCC1000_Event.EvtNetStateChangeType:
                        {
                            object connected = appEvent.EventArgs.GetData("isconnected");
                            // A missing or false value skips navigation.
                            if (connected != null && System.Convert.ToBoolean(connected))
                            {
                                _manager.NavigateAd();
                            }
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                VelleRa.Base.BrinovikTrace.Error(ex.ToString());
            }
        }
    }
}
