/*
 * Routes four explorer commands to the payment dialogs. Initialize stores the controllers and
 * factory and registers this object with the primary controller as the async handler for those
 * command IDs, so it must run before any such command arrives. Excute reads the "url" argument,
 * plus a "type" flag for the pay-type command, and calls the matching Open method. Each Open
 * method keeps at most one live instance per dialog kind. A Closed handler nulls the field, so the
 * next command builds a fresh dialog, while a repeat command only re-activates the open one.
 */
using System;
using System.Windows.Forms;

using VelleRa.Common;
using SolsaVio;
using Brinovik.Platform.Share.GaldeVel;
using VelleRa.Base;

namespace SyneVex
{
    public class PayProcessMgr : ICommandHandler
    {
        #region 变量成员

        /// <summary>
        /// Passed unchanged to every dialog, which use it for their server requests.
        /// </summary>
        private IPrimaryController _clientController;
        /// <summary>
        /// Receives the command registration and is also passed to every dialog, which use it to
        /// open returned URLs.
        /// </summary>
        private PrimaryController _primaryController;

        private IUIFactory _uiFactory;
        private Control _uiControl;


        /// <summary>
        /// Null when no dialog of that kind is open; each field is set by its Open method and reset
        /// by the dialog's Closed event.
        /// </summary>
        private PayTypeDlg _payTypeDlg;
        private IvrPayDlg _ivrPayDlg;
        private IvrCardPayDlg _ivrCardPayDlg;
        private SubscribeDlg _subScribeDlg;

        #endregion //变量成员

        #region 属性

        internal PrimaryController PrimaryController
        {
            get
            {
                return _primaryController;
            }
        }

        internal IPrimaryController ClientController
        {
            get
            {
                return _clientController;
            }
        }

        internal IUIFactory UIFactory
        {
            get
            {
                return _uiFactory;
            }
        }

        #endregion //属性

        /// <summary>
        /// Must be called once before use; calling it again would repeat the command registration.
        /// </summary>
        public void Initialize(
            IPrimaryController clientController,
            PrimaryController primaryController,
            IUIFactory uiFactory)
        {
            _clientController = clientController;
            _primaryController = primaryController;

            _uiFactory = uiFactory;
            _uiControl = ClientStaticDefine.UiControl;

            this.RegisterCmd();
        }

        // 注册命令处理方法
        private void RegisterCmd()
        {
            // These four IDs are the only commands Excute acts on; any other ID falls to the
            // default case and is ignored.
            _primaryController.RegisterCmdAsyncHandler(
                new uint[] {
                    UourExplorer.OpenPaytypeUrl, UourExplorer.OpenIvrpayUrl, 
                    UourExplorer.OpenIvrcardpayUrl, UourExplorer.OpenSubscribeUrl
                },
                this);
        }

        private void OpenPayTypeDlg(string url, PaySubscribe paySubscribe)
        {
            // The Closed handler is attached before the dialog is shown, so even a dialog that
            // closes itself during display clears this field.
            if (null == _payTypeDlg)
            {
                _payTypeDlg = new PayTypeDlg(
                    _clientController, _primaryController, _uiFactory, url, paySubscribe);
                _payTypeDlg.Closed += delegate(object sender, EventArgs e)
                {
                    _payTypeDlg = null;
                };
                _payTypeDlg.ShowPayTypeDialog();
            }
            else
            {
                // A second open request while the dialog exists only re-activates it, and the new
                // url and paySubscribe values are discarded.
                _payTypeDlg.ActiveDlg();
            }
        }

        private void OpenSubscribeDlg(string url)
        {
            // Follows the same single-instance pattern: a new dialog only when none is open,
            // otherwise the existing one is activated and the new URL ignored.
            if (null == _subScribeDlg)
            {
                _subScribeDlg = new SubscribeDlg(
                    _clientController, _primaryController, _uiFactory, url);
                _subScribeDlg.Closed += delegate(object sender, EventArgs e)
                {
                    _subScribeDlg = null;
                };
                _subScribeDlg.ShowSubscribeDialog();
            }
            else
            {
                _subScribeDlg.ActiveDlg();
            }
        }

        private void OpenIvrPayDlg(string url)
        {
            // Same single-instance rule for the prepaid dialog; the URL of a repeat request is not
            // used.
            if (null == _ivrPayDlg)
            {
                _ivrPayDlg = new IvrPayDlg(_clientController, _primaryController, _uiFactory, url);
                _ivrPayDlg.Closed += delegate(object sender, EventArgs e)
                {
                    _ivrPayDlg = null;
                };
                _ivrPayDlg.ShowIvrPayDialog();
            }
            else
            {
                _ivrPayDlg.ActiveDlg();
            }
        }

        private void OpenIvrCardPayDlg(string url)
        {
            // Same single-instance rule for the card dialog.
            if (null == _ivrCardPayDlg)
            {
                _ivrCardPayDlg = new IvrCardPayDlg(_clientController, _primaryController, _uiFactory, url);
                _ivrCardPayDlg.Closed += delegate(object sender, EventArgs e)
                {
                    _ivrCardPayDlg = null;
                };
                _ivrCardPayDlg.ShowIvrCardPayDialog();
            }
            else
            {
                _ivrCardPayDlg.ActiveDlg();
            }
        }

        #region ICommandHandler 成员

        // 处理命令
        public void Excute(AppCommand appCmd)
        {
            // Every handled command carries its target address in the "url" argument.
            string url = string.Empty;
            switch (appCmd.CommandID)
            {
                case UourExplorer.OpenPaytypeUrl:
                    url = (string)appCmd.Arguments.GetData("url");
                    string paySubsType = (string)appCmd.Arguments.GetData("type");
                    PaySubscribe paySubs = PaySubscribe.Pay;
                    // Only the exact string "1" selects subscribe mode; a missing or other value
                    // leaves Pay. SubscribeDlg sends "1" when it opens this dialog.
                    if ("1" == paySubsType)
                    {
                        paySubs = PaySubscribe.Subscribe;
                    }
                    OpenPayTypeDlg(url, paySubs);
                    break;
                case UourExplorer.OpenIvrpayUrl:
                    url = (string)appCmd.Arguments.GetData("url");
                    OpenIvrPayDlg(url);
                    break;
                case UourExplorer.OpenSubscribeUrl:
                    url = (string)appCmd.Arguments.GetData("url");
                    OpenSubscribeDlg(url);
                    break;
                case UourExplorer.OpenIvrcardpayUrl:
                    url = (string)appCmd.Arguments.GetData("url");
                    OpenIvrCardPayDlg(url);
                    break;
                default:
                    break;
            }
        }

        #endregion
    }
}
