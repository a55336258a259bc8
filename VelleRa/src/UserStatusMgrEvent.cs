/*
 * Handles TopBar.VariableChanged by asking the controller for the current ADSL username and
 * storing it as UserStatusMgr's cached AdslAccount, which later logon requests send.
 */
using System;
using System.Windows.Forms;

using VelleRa.Base;
using VelleRa.Common;

namespace VelleRa
{
    public class UserStatusMgrEvent : MarshalByRefObject, IEventHandler
    {
        #region 变量及定义

        private PrimaryController _ctrl;

        #endregion

        public UserStatusMgrEvent(PrimaryController clientController)
        {
            _ctrl = clientController;
        }

        #region IEventHandler 成员

        public void Handle(AppEvent appEvent)
        {
            uint eventId = appEvent.EventID;
            switch (eventId)
            {
                case TopBar.VariableChanged:
                    AppCommand appCommand = new AppCommand(
                        this,
                        Management.BanbanMgt,
                        AppCommandArgs.Empty);
                    _ctrl.Send(appCommand);

                    // The reply goes through the setter, so the cache is updated without a second
                    // BanbanMgt query.
                    UserStatusMgr.Instance.AdslAccount =
                        (string)appCommand.GetData("username");
                    break;
            }
        }

        #endregion
    }
}
