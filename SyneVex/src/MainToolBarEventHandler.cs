/*
 * Receives application events for the main toolbar and passes the ones it knows to
 * MainToolBarCtrlr.
 */
using VelleRa;
using VelleRa.Common;
using VelleRa.Base;

namespace SyneVex
{
    /// <summary>
    /// 处理工具栏各种消息
    /// </summary>
    public class MainToolBarEventHandler : IEventHandler
    {
        private MainToolBarCtrlr _ctrlr;
        public MainToolBarEventHandler(MainToolBarCtrlr ctrlr)
        {
            this._ctrlr = ctrlr;
        }

        #region IEventHandler 成员

        public void Handle(AppEvent appEvent)
        {
            uint id = appEvent.EventID;

            switch (id)
            {
                // ChannelListChanged calls OnUserStatusChanged on the controller; any other event
                // id is ignored.
                case KnownAppEvent.ChannelListChanged://频道发生变化
                    _ctrlr.OnUserStatusChanged();
                    break;
            }
        }

        #endregion
    }
}
