/*
 * Dispatches commands arriving from the primary controller to SyneVexCtrlr and the UI factory.
 * Each known CommandID reads its arguments from the command and calls the controller. For the
 * synchronous exit and logout prompts, the result is written back into the command as "succeed" or
 * "result". Those two calls are marshalled to the UI thread through InvokeOnUi, and window
 * creation in CreateMainWindowBefore is marshalled the same way. IDs without a case are ignored.
 */
using System;
using VelleRa.Common;
using SolsaVio;

namespace SyneVex
{
    public class ClientCommand : ICommandHandler
    {
        SyneVexCtrlr _ctrlr = null;

        IUIFactory _iUiFactory = null;

        public ClientCommand(SyneVexCtrlr ctrlr, IUIFactory iUiFactory)
        {
            _ctrlr = ctrlr;
            _iUiFactory = iUiFactory;
        }

        public void Excute(AppCommand appCmd)
        {
            switch (appCmd.CommandID)
            {                
                case CommandIds.ExitExplorerCommand:
                    {
                        // The cast throws if "value" is missing or is not a bool. The flag is
                        // passed to ExitExplorer as isPrompt, and its boxed answer becomes
                        // "succeed".
                        bool value = (bool)appCmd.Arguments.GetData("value");
                        appCmd.AddData("succeed", InvokeOnUi(delegate() { return _ctrlr.ExitExplorer(value); }));
                        break;
                    }
                case CommandIds.CreateMainWindow:
                    {
                        CreateMainWindowBefore(appCmd);
                        break;
                    }
                case CommandIds.OpenMainWindow:
                // BLOGGERACCESSED shares this path: the url is opened with the default
                // NewTabAndNavigateBrowser command.
                case CommandIDS.BLOGGERACCESSED:
                    {
                        string url = (string)appCmd.Arguments.GetData("url");
                        _ctrlr.OpenMainWindow(url);
                        break;
                    }  
                case CommandIDS.BLOGGERACCESSED_KEEP_INDEX:
                    {
                        // Same as above, but the window receives ClientCommandIDs.CmdOpenFile
                        // instead of the default command.
                        _ctrlr.OpenMainWindow((string)appCmd.Arguments.GetData("url"), ClientCommandIDs.CmdOpenFile);
                        break;
                    }
                case CommandIds.MaxMainWindow:
                    {
                        _ctrlr.MaxMainWindow();
                        break;
                    }
                case CommandIds.OpenHelpFile:
                    {
                        _ctrlr.OpenHelpFile();
                        break;
                    }
                case CommandIds.ChangeTheme:
                    {
                        ChangeTheme(appCmd);
                        break;
                    }
                case CommandIds.ShowLogoutPrompt:
                    {
                        // The client reads the answer in its completion handler.
                        appCmd.AddData("result", InvokeOnUi(delegate() { return _ctrlr.ShowLogoutPrompt(); }));
                        appCmd.Complete();
                        break;
                    }
            }
        }

        /// <summary>
        /// The client's synchronous commands arrive on a remoting thread; their dialogs and windows
        /// belong to the UI thread, and the client waits for the answer.
        /// </summary>
        private object InvokeOnUi(Func<object> call)
        {
            // Invoke blocks until the UI thread has run call and hands back its return value, here
            // a boxed bool or DialogResult.
            if (ClientStaticDefine.UiControl.InvokeRequired)
            {
                return ClientStaticDefine.UiControl.Invoke(call);
            }
            return call();
        }

        private void ChangeTheme(AppCommand appCmd)
        {
            string themeID = (string)appCmd.Arguments.GetData("themeid");
            string schemaID = (string)appCmd.Arguments.GetData("schemaid");
            _iUiFactory.ChangeTheme(themeID, schemaID);
        }


        /// <summary>
        /// 创建主窗口先
        /// </summary>
        private void CreateMainWindowBefore(AppCommand appCmd)
        {
            string url = String.Empty;
            // Without a "url" argument the window is created with an empty url, which skips
            // navigation.
            if (appCmd.TestArgumentsData("url"))
            {
                url = (string)appCmd.Arguments.GetData("url");
            }

            if (ClientStaticDefine.UiControl.InvokeRequired)
            {
                // The delegate binds the string overload of CreateMainWindow, and Invoke waits
                // until the window exists.
                ClientStaticDefine.UiControl.Invoke(new DoCommandDelegate(_ctrlr.CreateMainWindow), new object[] { url });
            }
            else
            {
                _ctrlr.CreateMainWindow(url);
            }
        }
    }
}
