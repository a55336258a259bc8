/*
 * Forwards events from the primary controller to SyneVexCtrlr. Only NetworkStatusChanged is acted
 * on, which rechecks the forced home pages; every other event ID is ignored.
 */
using VelleRa.Common;

namespace SyneVex
{
    public class ClientEvent : IEventHandler
    {
        private SyneVexCtrlr _ctrlr = null;

        public ClientEvent(SyneVexCtrlr ctrlr)
        {
            _ctrlr = ctrlr;
        }

        public void Handle(AppEvent appEvent)
        {
            uint eID = appEvent.EventID;

            switch (eID)
            {
                case EventIds.NetworkStatusChanged:
                    _ctrlr.OnNetworkStatusChanged();
                    break;
                default:
                    break;
            }
        }
    }
}
