/*
 * Holds the controller, UI factory and configuration manager passed at construction and uses them
 * to create a new dialog object for each request, showing it at once; no dialog is kept between
 * calls. The exit and close-all-tabs prompts use the same ExitPromptDlg class, differing only in
 * the DoProtPromptType value passed as an int, and return the dialog result to the caller.
 */
using VelleRa;
using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;

namespace SyneVex
{
    internal class CompactDlgCtrlr
    {
        #region Private Fields

        private IPrimaryController _clientController;
        private IUIFactory _iUIFactory;
        private ClientConfigrationMgr _configMgr;

        #endregion Private Fields

        #region Public Constructors

        public CompactDlgCtrlr(IPrimaryController clientController,
                                IUIFactory iUIFactory,
                                ClientConfigrationMgr ccm)
        {
            _clientController = clientController;
            _iUIFactory = iUIFactory;
            _configMgr = ccm;

        }

        #endregion Public Constructors

        #region public Methods

        /// <summary>
        /// ShowSetAboutDlg
        /// </summary>
        public void ShowAboutDlg()
        {
            // A fresh About dialog is built on every call and shown without an owner window.
            AboutDlg aboutDlg = new AboutDlg(_clientController, _iUIFactory, _configMgr);
            aboutDlg.ShowDlg();
        }

        /// <summary>
        /// ShowSetDefaultExplorerDlg
        /// </summary>
        /// <param name="window"></param>
        public void ShowDefaultExplorerDlg(IMainWindow window)
        {
            DefaultExplorerDlg defaultExplorerDlg = new DefaultExplorerDlg(_clientController, _iUIFactory, _configMgr);
            defaultExplorerDlg.ShowDlg(window);
        }

        /// <summary>
        /// ShowSetRemindDlg
        /// </summary>
        /// <param name="mainWindow"></param>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult ShowExitPromptDlg(IMainWindow mainWindow)
        {
            // DoProtPromptType.ExitPrompt selects the exit variant of the shared prompt dialog;
            // the caller decides what to do with the returned result.
            ExitPromptDlg doProtDlg = new ExitPromptDlg(_clientController,
                                                        _iUIFactory, 
                                                        _configMgr, 
                                                        (int)DoProtPromptType.ExitPrompt);

            return doProtDlg.ShowDlg(mainWindow);
        }

        /// <summary>
        /// ShowCloseAllTabsPromptDlg
        /// </summary>
        /// <param name="mainWindow"></param>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult ShowCloseAllTabsPromptDlg(IMainWindow mainWindow)
        {
            // Same dialog as ShowExitPromptDlg, switched to the close-all-tabs wording by the
            // prompt type value.
            ExitPromptDlg doProtDlg = new ExitPromptDlg(_clientController,
                                                        _iUIFactory, 
                                                        _configMgr, 
                                                        (int)DoProtPromptType.CloseAllTabsPrompt);

            return doProtDlg.ShowDlg(mainWindow);
        }
        
        /// <summary>
        /// ShowSetOpenDlg
        /// </summary>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult ShowOpenDlg()
        {
            OpenDlg openDlg = new OpenDlg(_clientController, _iUIFactory, _configMgr);
            return openDlg.ShowDlg();
        }

         /// <summary>
        /// ShowSetPopupSettingDlg
        /// </summary>
        public void ShowPopupSettingDlg()
        {
            // BlockSettingDlg's constructor does nothing, so Initialize must run before
            // ShowSettingDlg, which uses the window Initialize creates.
            BlockSettingDlg blockSettingDlg = new BlockSettingDlg();

            blockSettingDlg.Initialize(_clientController, _iUIFactory,  _configMgr);
            blockSettingDlg.ShowSettingDlg();
        }

        #endregion public Methods
    }
}
