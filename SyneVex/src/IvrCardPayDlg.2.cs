/*
 * Runs a recharge-card payment dialog. The constructor parses the payment URL with UrlResolver and
 * builds the window's controls through the UI factory. The Pay button checks that both text boxes
 * are non-empty, then sends a GetIvrCardPayUrl command through the client controller. That command
 * carries the card number, the password and several query-string values from the URL. When the
 * reply holds a "url" entry, the completion handler asks the primary controller to open it and
 * then closes the window. Closing the window in any way raises Closed, so the owner can drop its
 * reference.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using VelleRa.Common;
using SolsaVio;
using Kumaraji.Xml.Stxd;

namespace SyneVex
{
    public class IvrCardPayDlg
    {
        private delegate void TimerInvoke();

        /// <summary>
        /// The client controller carries the URL request, and the primary controller later opens
        /// the returned URL.
        /// </summary>
        private IPrimaryController _clientController;
        private PrimaryController _primaryController;
        private IUIFactory _uiFactory;
        private ICompactWindow _payCardDlg;

        private string _payUrl;
        private UrlResolver _resolver;

        private ILabel _lblTitle;
        private ILabel _lblUserNameTitle;
        private TextBox _txtUserName;
        private ILabel _lblPwdTitle;
        private TextBox _txtPwd;
        private IButton _btnPay;
        private IButton _btnCancel;

        /// <summary>
        /// Backing delegate for Closed, raised from the window's own Closed handler in
        /// InitializeComponent.
        /// </summary>
        private EventHandler _closed;

        public event EventHandler Closed
        {
            add
            {
                _closed += value;
            }
            remove
            {
                _closed -= value;
            }
        }

        public IvrCardPayDlg(
            IPrimaryController clientController,
            PrimaryController primaryController,
            IUIFactory uiFactory,
            string url)
        {
            _clientController = clientController;
            _primaryController = primaryController;
            _uiFactory = uiFactory;

            _payUrl = url;
            // Query values are read from this resolver only when Pay is clicked, so its parse
            // result must stay valid for the dialog's lifetime.
            _resolver = new UrlResolver(_payUrl);

            InitializeComponent();
        }

        public void ActiveDlg()
        {
            // Used to re-show an already-open instance: Show makes it visible again and Activate
            // brings it to the front.
            _payCardDlg.Show();
            _payCardDlg.Activate();
        }

        public void ShowIvrCardPayDialog()
        {
            _payCardDlg.ShowDialog();
        }

        private void GetIvrCardPayUrl()
        {
            AppCommandArgs args = new AppCommandArgs();
            args.AddData("userName", _txtUserName.Text);
            args.AddData("passWord", _txtPwd.Text);
            // Each query-string key is copied under a different argument name, for example _seqno
            // becomes seqNo and _payamount becomes amount.
            args.AddData("seqNo", _resolver.QueryString["_seqno"]);
            args.AddData("amount", _resolver.QueryString["_payamount"]);
            args.AddData("excessDisburse", _resolver.QueryString["_ed"]);
            args.AddData("cpru", _resolver.QueryString["_cpru"]);
            args.AddData("userType", _resolver.QueryString["_ut"]);
            args.AddData("airtimeType", _resolver.QueryString["_at"]);
            args.AddData("validate", _resolver.QueryString["_v"]);

            AppCommand cmd = new AppCommand(
                this, ClientCommandID.GetIvrCardPayUrl, args);
            // The reply comes back in GetIvrCardPayUrlComplete; nothing else here reacts to the
            // result.
            cmd.SetCompleteSyncHandler(new AppCommandCompleteDelegate(GetIvrCardPayUrlComplete));
            _clientController.Send(cmd);
        }

        private void InitializeComponent()
        {
            _lblTitle = _uiFactory.CreateLabel("label1");
            _lblTitle.Text = "请填写充值卡充值号码和充值密码";

            _lblUserNameTitle = _uiFactory.CreateLabel("label2");
            _lblUserNameTitle.Text = "充值号码";

            _txtUserName = _uiFactory.CreateTextBox("textbox1");

            _lblPwdTitle = _uiFactory.CreateLabel("label3");
            _lblPwdTitle.Text = "充值密码";

            _txtPwd = _uiFactory.CreateTextBox("textbox2");

            _btnPay = _uiFactory.CreateButton("button1");
            _btnPay.Text = "充值";
            _btnPay.Click += delegate(object sender, EventArgs e)
            {
                if (0 == _txtUserName.Text.Length)
                {
                    IMessageBox mb0 = _uiFactory.CreateMessageBox("messagebox0");
                    mb0.Show("缺少充值卡号码!", "充值卡号码不能为空", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _txtUserName.Focus();
                    return;
                }
                else if (0 == _txtPwd.Text.Length)
                {
                    IMessageBox mb1 = _uiFactory.CreateMessageBox("messagebox1");
                    mb1.Show("缺少充值卡密码!", "充值卡密码不能为空", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _txtPwd.Focus();
                    return;
                }

                GetIvrCardPayUrl();
            };

            _btnCancel = _uiFactory.CreateButton("button2");
            _btnCancel.Text = "取消";
            _btnCancel.Click += delegate(object sender, EventArgs e)
            {
                _payCardDlg.Close();
            };

            _payCardDlg = _uiFactory.CreateCompactWindow("compact-win-ivrpay");
            _payCardDlg.Text = "充值卡充值";

            _payCardDlg.Closed += delegate(object sender, EventArgs e)
            {
                if(null != _closed)
                {
                    _closed(this, EventArgs.Empty);
                }
            };

            _payCardDlg.StartPosition = FormStartPosition.CenterScreen;
            _payCardDlg.AddChild(_lblTitle);
            _payCardDlg.AddChild(_lblUserNameTitle);
            _payCardDlg.AddChild(_txtUserName);
            _payCardDlg.AddChild(_lblPwdTitle);
            _payCardDlg.AddChild(_txtPwd);
            _payCardDlg.AddChild(_btnPay);
            _payCardDlg.AddChild(_btnCancel);
        }

        /// <summary>
        /// A null result or a missing "url" entry returns without any message, so the dialog stays
        /// open and the user can click Pay again.
        /// </summary>
        private void GetIvrCardPayUrlComplete(Hashtable htRes)
        {
            if (null == htRes)
            {
                return;
            }

            String payUrl = null == htRes["url"] ? null : htRes["url"].ToString();
            if (null == payUrl)
            {
                return;
            }

            AppCommand cmd = new AppCommand(
                this,
                UourExplorer.OpenUIControlUrl,
                new AppCommandArgs().ThisAddPair("url", payUrl));
            this._primaryController.Send(cmd);

            TimerInvoke invoker = delegate
            {
                _payCardDlg.Close();
            };
            // The close is queued onto the window's message thread with BeginInvoke rather than
            // done inline in the completion handler.
            _payCardDlg.BeginInvoke(invoker);
        }
    }
}
