/*
 * Routes four favorites commands from the main window controller to dialogs. Initialize stores the
 * dependencies and registers this object as the UI handler for the four command IDs; the
 * controller then calls Excute with matching commands. Each command creates a new
 * FavoriteImpExpCtrlr or FavoriteCommonCtrlr for that one dialog. Any exception in Initialize is
 * logged, not rethrown, so a failed registration leaves this handler silently inactive.
 */
using VelleRa;
using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;
using System;

namespace SyneVex
{
    public class FavoriteUICtrlr : ICommandHandler
    {
        #region Public Methods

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
                _clientConfigrationMgr = cfgMgr;

                RegisterCmd();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        #endregion Public Methods

        #region Private Members

        private ClientConfigrationMgr _clientConfigrationMgr;
        private IUIFactory _iUiFactory;
        private IPrimaryController _clientController;
        private PrimaryController _mainWindowCtrlr;

        #endregion Private Members

        #region RegisterCmd

        private void RegisterCmd()
        {
            // Registers the same handler for all four IDs, so Excute must switch on the command
            // ID; ClientStaticDefine.UiControl is passed through as given.
            _mainWindowCtrlr.RegisterCmdUIHandler(new uint[]
            {
                MainWindowCommands.FavShowEditDlg,
                MainWindowCommands.FavShowImportDlg,
                MainWindowCommands.FavShowExportDlg,
                MainWindowCommands.FavShowPropertyDlg
            },this, ClientStaticDefine.UiControl);
        }

        #endregion RegisterCmd

        #region ICommandHandler Members

        /// <summary>
        /// IDs other than the four registered ones match no case and are ignored.
        /// </summary>
        public void Excute(AppCommand appCmd)
        {
            switch (appCmd.CommandID)
            {
                case MainWindowCommands.FavShowEditDlg:
                    {
                        // The edit command doubles as add: a "key" argument selects editing that
                        // item, while its absence opens an empty add dialog.
                        if (appCmd.TestArgumentsData("key"))
                        {
                            ShowEditFavDlg(appCmd);
                        }
                        else
                        {
                            ShowAddFavDlg(appCmd);
                        }
                    }
                    break;

                case MainWindowCommands.FavShowImportDlg:
                    {                     
                        FavoriteImpExpCtrlr  _favoriteImpExpCtrlr = new FavoriteImpExpCtrlr(_clientController, 
                                                                                            _mainWindowCtrlr, 
                                                                                            _iUiFactory);
                        _favoriteImpExpCtrlr.ShowImportFavDlg();
                    }
                    break;

                case MainWindowCommands.FavShowExportDlg:
                    {            
                        FavoriteImpExpCtrlr  _favoriteImpExpCtrlr = new FavoriteImpExpCtrlr(_clientController, 
                                                                                            _mainWindowCtrlr, 
                                                                                            _iUiFactory);
                        _favoriteImpExpCtrlr.ShowExportFavDlg();
                    }
                    break;

                case MainWindowCommands.FavShowPropertyDlg:
                    {
                        FavoriteCommonCtrlr ctrlr = new FavoriteCommonCtrlr(_clientController, 
                                                                            _mainWindowCtrlr, 
                                                                            _iUiFactory);
                        // The property dialog is keyed only by the "key" argument, cast to string.
                        ctrlr.Key = (string)appCmd.Arguments.GetData("key");
                        ctrlr.ShowPropertyDlg();
                    }
                    break;
            }
        }

        #endregion ICommandHandler Members

        #region Add And Edit

        /// <summary>
        /// ShowAddFavDlg
        /// </summary>
        /// <param name="appCmd"></param>
        private void ShowAddFavDlg(AppCommand appCmd)
        {
            FavoriteCommonCtrlr _favCommmonCtrlr = new FavoriteCommonCtrlr(_clientController, 
                                                                           _mainWindowCtrlr, 
                                                                           _iUiFactory);

            // The add path reads "name", "url" and "selKey"; "selKey" becomes the controller Key,
            // and true passed to ShowAddEditFavDlg marks add mode.
            string title = (string)appCmd.Arguments.GetData("name");
            string url = (string)appCmd.Arguments.GetData("url");
            string key = (string)appCmd.Arguments.GetData("selKey");
            _favCommmonCtrlr.Key = key;
            _favCommmonCtrlr.ShowAddEditFavDlg(title, url, true);
        }

        /// <summary>
        /// ShowEditFavDlg
        /// </summary>
        /// <param name="appCmd"></param>
        private void ShowEditFavDlg(AppCommand appCmd)
        {
            FavoriteCommonCtrlr _favCommmonCtrlr = new FavoriteCommonCtrlr(_clientController, 
                                                                           _mainWindowCtrlr, 
                                                                           _iUiFactory);

            string key = (string)appCmd.Arguments.GetData("key");

            // Builds a kFavGetData command carrying the same key to fetch the stored item.
            AppCommandArgs _getArg = new AppCommandArgs();
            _getArg.AddData("key", key);
            AppCommand _getCmd = new AppCommand(this, AppCommandID.kFavGetData, _getArg);

            _clientController.Send(_getCmd);
            // The item is read from the "res" data of the same command object once Send returns.
            FavItem _favItem = (FavItem)_getCmd.GetData("res");

            _favCommmonCtrlr.Key = key;
            // False marks edit mode; the dialog opens with the fetched item's name and URL.
            _favCommmonCtrlr.ShowAddEditFavDlg(_favItem.Name, _favItem.Url, false);
        }

        #endregion Add And Edit
    }
}
