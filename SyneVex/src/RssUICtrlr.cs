using VelleRa;
using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;
using System;

namespace SyneVex
{
    /// <summary>
    /// Handles the RSS dialog commands of one main window: add/edit a subscription (9020), export
    /// (9021), import (9023) and an item's properties (9022).
    /// </summary>
    public class RssUICtrlr : ICommandHandler
    {
        private IPrimaryController _clientController;
        private PrimaryController _mainWindowCtrlr;
        private IUIFactory _iUiFactory;

        public void Initialize(IPrimaryController clientController,
                                    PrimaryController mainWindowController,
                                    IUIFactory iUiFactory,
                                    ClientConfigrationMgr cfgMgr)
        {
            try
            {
                _clientController = clientController;
                _mainWindowCtrlr = mainWindowController;
                _iUiFactory = iUiFactory;

                _mainWindowCtrlr.RegisterCmdUIHandler(new uint[]
                {
                    ClientAppCommandDef.EditRssItem,
                    ClientAppCommandDef.ExportRss,
                    ClientAppCommandDef.ImportRss,
                    ClientAppCommandDef.FavoriteProperty
                }, this, ClientStaticDefine.UiControl);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        public void Excute(AppCommand appCmd)
        {
            switch (appCmd.CommandID)
            {
                case ClientAppCommandDef.EditRssItem:
                    {
                        // "flag" true adds a subscription (into folder "key"), false edits item "key".
                        RssCommonCtrlr ctrlr = new RssCommonCtrlr(_clientController, _mainWindowCtrlr, _iUiFactory);
                        ctrlr.RssTitle = (string)appCmd.Arguments.GetData("title");
                        ctrlr.RssUrl = (string)appCmd.Arguments.GetData("url");
                        ctrlr.RssKey = (string)appCmd.Arguments.GetData("key");
                        ctrlr.IsAdd = (bool)appCmd.Arguments.GetData("flag");
                        ctrlr.Discover = appCmd.TestArgumentsData("discover");
                        ctrlr.ShowAddEditRssDlg();
                    }
                    break;

                case ClientAppCommandDef.ExportRss:
                    new RssImpExpCtrlr(_clientController, _mainWindowCtrlr, _iUiFactory).ShowExportRssDlg();
                    break;

                case ClientAppCommandDef.ImportRss:
                    new RssImpExpCtrlr(_clientController, _mainWindowCtrlr, _iUiFactory).ShowImportRssDlg();
                    break;

                case ClientAppCommandDef.FavoriteProperty:
                    new FavoriteCommonCtrlr(_clientController, _mainWindowCtrlr, _iUiFactory).ShowPropertyDlg(appCmd.Arguments);
                    break;
            }
        }
    }
}
