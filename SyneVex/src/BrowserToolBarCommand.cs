/*
 * Routes application commands to a browser toolbar controller: each recognized command code
 * triggers one controller call, and one query writes its answer back into the command object
 * instead of returning it.
 */
using VelleRa.Common;

namespace SyneVex
{
    public class BrowserToolBarCommand : ICommandHandler
    {
        private BrowserToolBarCtrlr _ctrl;
        public BrowserToolBarCommand(BrowserToolBarCtrlr ctrl)
        {
            this._ctrl = ctrl;
        }

        public void Excute(AppCommand appCmd)
        {
            // Codes not listed reach the default branch and are silently ignored.
            switch ((ClientCommandCode)appCmd.CommandID)
            { 
                case ClientCommandCode.GET_ADDRESS_BOX_FOCUS:
                    _ctrl.SetAddressBoxFoucus();
                    break;
                case ClientCommandCode.GET_SEARCH_BOX_FOCUS:
                    _ctrl.SetSearchBoxFoucus();
                    break;
                case ClientCommandCode.GET_ADDRESS_BOX_DROPDOWN_ITEMS:
                    _ctrl.ShowDropDownItems();
                    break;
                case ClientCommandCode.SEARCH:
                    _ctrl.Search();
                    break;
                case ClientCommandCode.GET_ALLOW_GET_FOCUS:
                    // The caller reads the result from the command's data under key "value" after
                    // Excute returns.
                    appCmd.AddData("value",_ctrl.AllowGetFocus);
                    break;
                case ClientCommandCode.SET_BROWSERTOOLBAR_STATUS:
                    _ctrl.SetBrowserToolBarStatus(appCmd.Arguments);
                    break;
                default:
                    break;
            }
        }
    }
}
