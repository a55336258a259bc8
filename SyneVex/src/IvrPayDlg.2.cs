/*
 * Runs the prepaid mobile recharge dialog. It collects a phone number and a password and sends
 * them, with URL query values and the controller's IMSI, as a GetIvrPayUrl request. The Pay click
 * copies the number into _ivrNum and validates both fields before sending. GetIvrPayURLComplete
 * sorts the reply by response code. Two account-state codes send the user back to the number box,
 * other failures show a mapped error text, and success opens the returned URL through the primary
 * controller and closes the window. Closing the window raises Closed for the owner.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using VelleRa.Common;
using SolsaVio;
using VelleRa.Base;

namespace SyneVex
{
    public class IvrPayDlg
    {
        private delegate void TimerInvoke();

        /// <summary>
        /// Set only inside the Pay click handler, just before GetIvrPayURL runs, so the request
        /// uses the number as it was at click time.
        /// </summary>
        private string _ivrNum;

        private string _payUrl;
        private UrlResolver _resolver;

        private IPrimaryController _clientController;
        private PrimaryController _primaryController;
        private IUIFactory _uiFactory;
        private ICompactWindow _ivrPayDlg;

        private ILabel _lblTitle;
        private ILabel _lblMobileTitle;
        private TextBox _txtMobile;
        private ILabel _lblPwdTitle;
        private TextBox _txtPwd;
        private ILabel _lblHint;
        private IButton _btnPay;
        private IButton _btnCancel;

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

        public IvrPayDlg(
            IPrimaryController clientController,
            PrimaryController primaryController,
            IUIFactory uifactory,
            string payUrl)
        {
            // Any exception during setup is logged through BrinovikTrace and not rethrown, so the
            // caller still receives an instance whose fields may be only partly set.
            try
            {
                _clientController = clientController;
                _primaryController = primaryController;
                _uiFactory = uifactory;

                _payUrl = payUrl;
                _resolver = new UrlResolver(_payUrl);

                InitializeComponent();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        public void ActiveDlg()
        {
            // Brings an existing instance back to the front instead of building a new one.
            _ivrPayDlg.Show();
            _ivrPayDlg.Activate();
        }

        public void ShowIvrPayDialog()
        {
            _ivrPayDlg.ShowDialog();
        }

        //点击"支付"时发出获取神州行支付URL命令
        private void GetIvrPayURL()
        {
            AppCommandArgs args = new AppCommandArgs();
            // Sends _ivrNum rather than reading the text box again, keeping the value that passed
            // the empty check.
            args.AddData("mobile", _ivrNum);
            args.AddData("passWord", _txtPwd.Text);
            args.AddData("seqNo", _resolver.QueryString["_seqno"]);
            args.AddData("amount", _resolver.QueryString["_payamount"]);
            args.AddData("excessDisburse", _resolver.QueryString["_ed"]);
            args.AddData("cpru", _resolver.QueryString["_cpru"]);
            // Unlike the card dialog, this request also carries the IMSI held by the primary
            // controller.
            args.AddData("IMSI", _primaryController.IMSI);

            AppCommand cmd = new AppCommand(
                this, ClientCommandID.GetIvrPayUrl, args);
            // The reply is handled by GetIvrPayURLComplete.
            cmd.SetCompleteSyncHandler(new AppCommandCompleteDelegate(GetIvrPayURLComplete));
            this._clientController.Send(cmd);
        }

        private void InitializeComponent()
        {
            // creat the label of title
            _lblTitle = _uiFactory.CreateLabel("label1");
            _lblTitle.Text = "请填写充值号码和充值密码!";

            // create the label of mobile
            _lblMobileTitle = _uiFactory.CreateLabel("label2");
            _lblMobileTitle.Text = "充值号码";

            // create the textbox of mobile
            _txtMobile = _uiFactory.CreateTextBox("textbox1");

            // create the label of password
            _lblPwdTitle = _uiFactory.CreateLabel("label3");
            _lblPwdTitle.Text = "充值密码";

            // create the textbox of password
            _txtPwd = _uiFactory.CreateTextBox("textbox2");

            // create the label of hint
            _lblHint = _uiFactory.CreateLabel("label4");
            _lblHint.Text = "完成充值 拔打10086187#9";

            // create the button of pay
            _btnPay = _uiFactory.CreateButton("button1");
            _btnPay.Text = "完成充值";
            _btnPay.Click += delegate(object sender, EventArgs e)
            {
                _ivrNum = _txtMobile.Text;
                if (0 == _ivrNum.Length)
                {
                    IMessageBox mb0 = _uiFactory.CreateMessageBox("messagebox0");
                    mb0.Show("缺少充值号码!", "充值号码不能为空", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _txtMobile.Focus();
                    return;
                }
                else if (0 == _txtPwd.Text.Length)
                {
                    IMessageBox mb1 = _uiFactory.CreateMessageBox("messagebox1");
                    mb1.Show("缺少充值密码!", "充值密码不能为空", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _txtPwd.Focus();
                    return;
                }
                else
                {
                    this.GetIvrPayURL();
                }
            };

            // create the button of cancel
            _btnCancel = _uiFactory.CreateButton("button2");
            _btnCancel.Text = "取消";
            _btnCancel.Click += delegate(object sender, EventArgs e)
            {
                _ivrPayDlg.Close();
            };

            _ivrPayDlg = _uiFactory.CreateCompactWindow("compact-win-ivrpay");
            _ivrPayDlg.Text = "神州行充值";

            _ivrPayDlg.Closed += delegate(object sender, EventArgs e)
            {
                if(null != _closed)
                {
                    _closed(this, EventArgs.Empty);
                }
            };

            _ivrPayDlg.StartPosition = FormStartPosition.CenterScreen;
            _ivrPayDlg.AddChild(_lblTitle);
            _ivrPayDlg.AddChild(_lblMobileTitle);
            _ivrPayDlg.AddChild(_txtMobile);
            _ivrPayDlg.AddChild(_lblPwdTitle);
            _ivrPayDlg.AddChild(_txtPwd);
            _ivrPayDlg.AddChild(_lblHint);
            _ivrPayDlg.AddChild(_btnPay);
            _ivrPayDlg.AddChild(_btnCancel);
        }

        private void GetIvrPayURLComplete(Hashtable htRes)
        {
            if (null == htRes)
            {
                return;
            }

            // The result must contain a "code" entry; a missing one would throw on ToString.
            string responseCode = htRes["code"].ToString();
            // An invalid-state or unknown number leaves the dialog open, refocuses the number box
            // and selects its text so the user can retype it.
            if (Response.Code.InvalidAirtimeState == responseCode)
            {
                IMessageBox mb0 = _uiFactory.CreateMessageBox("msgbox0");
                mb0.Show("错误提示", "该充值号码状态不正确,需为预存使用状态!",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _txtMobile.Focus();
                _txtMobile.SelectAll();
                return;
            }
            if (Response.Code.AirtimeNotExist == responseCode)
            {
                IMessageBox mb1 = _uiFactory.CreateMessageBox("msgbox1");
                mb1.Show("错误提示", "该神州行号码不存在!",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _txtMobile.Focus();
                _txtMobile.SelectAll();
                return;
            }
            else if (Response.Code.OK != responseCode)
            {
                string msg = ResUtil.GetErrorMessage(responseCode);
                IMessageBox mb0 = _uiFactory.CreateMessageBox("msgbox2");
                mb0.Show("出错了", msg, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // This local shadows the _payUrl field, so the field keeps the URL the dialog was
            // opened with.
            string _payUrl = htRes["url"].ToString();

            AppCommand cmd = new AppCommand(
                this,
                UourExplorer.OpenUIControlUrl,
                new AppCommandArgs().ThisAddPair("url", _payUrl));
            this._primaryController.Send(cmd);

            TimerInvoke invoker = delegate
            {
                _ivrPayDlg.Close();
            };
            // The window is closed on its own thread by BeginInvoke after the open-URL command has
            // been sent.
            _ivrPayDlg.BeginInvoke(invoker);
        }
    }
}
