/*
 * Runs a modal payment dialog in which the user enters a platform code and a verification image
 * code, then submits both with src IVR. Construction builds the controls, looks up the IVR
 * pay-type description, and requests the first image; Pay becomes usable only after that image is
 * shown. Submitting resolves the stored pay URL into query values and sends them through
 * _clientController. The reply either leads to OpenUrl on _primaryController and closing the
 * dialog, or to a message box and a fresh image.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;
using Brinovik.Platform.Share.GaldeVel.IvrPay.Response;

namespace SyneVex
{
    public class IvrPayDlg
    {
        /// <summary>
        /// Payment, pay-type and image commands go to _clientController, and only the post-success
        /// OpenUrl goes to _primaryController.
        /// </summary>
        private IPrimaryController _clientController;
        private PrimaryController _primaryController;
        private IUIFactory _uiFactory;
        private ICompactWindow _ivrPayDlg;
        private ILabel _picIvrPay;
        private IGroupBox _gboxIvr;
        private ILabel _lblIvrCode;
        private ITextBox _txtIvrCode;
        private ILabel _picIcon;
        private ILabel _lblIvrDesc;
        private ILabel _lblVCode;
        private ITextBox _txtVCode;
        private IPictureBox _picVCode;
        private ILinkLabel _linklblChangeVCode;
        private IButton _btnPay;
        private IButton _btnCancel;

        /// <summary>
        /// Invoked from the window's Closed handler with this object as sender, so subscribers see
        /// IvrPayDlg rather than the window.
        /// </summary>
        private EventHandler _closed;
        public event EventHandler Closed
        {
            add { _closed += value; }
            remove { _closed -= value; }
        }

        /// <summary>
        /// Query values _seqNo, _amount, _excessDisburse and _reurl are all taken from this URL.
        /// </summary>
        private String _ivrPayUrl;
        public String IvrPayUrl { get { return _ivrPayUrl; } }
        /// <summary>
        /// Replaced on every payment attempt; the success handler reads _reurl from whichever parse
        /// was made last.
        /// </summary>
        private UrlResolver _resolver;

        public IvrPayDlg(IPrimaryController clientController, PrimaryController primaryController, IUIFactory uiFactory, String payUrl)
        {
            // InitializeComponent failures are caught and logged here, so the caller still gets an
            // instance.
            try
            {
                _clientController = clientController;
                _primaryController = primaryController;
                _uiFactory = uiFactory;
                _ivrPayUrl = payUrl;
                InitializeComponent();
            }
            catch (System.Exception err)
            {
                BrinovikTrace.Error(err.ToString());
            }
        }

        /// <summary>
        /// Unlike ShowIvrPayDialog, this skips SetTheme; Activate runs after the modal call
        /// returns.
        /// </summary>
        public void ActiveDlg()
        {
            try
            {
                _ivrPayDlg.ShowDialog();
                _ivrPayDlg.Activate();
            }
            catch (System.Exception err)
            {
                BrinovikTrace.Error(err.ToString());
            }
        }
        /// <summary>
        /// Themes the window, then blocks in ShowDialog until it closes.
        /// </summary>
        public void ShowIvrPayDialog()
        {
            try
            {
                _ivrPayDlg.SetTheme();
                _ivrPayDlg.ShowDialog();
            }
            catch (System.Exception err)
            {
                BrinovikTrace.Error(err.ToString());
            }
        }

        /// <summary>
        /// The PayTypes reply is read synchronously after Send, and the first entry named IVR
        /// supplies the description label. The window is created before CreateVCode so the image
        /// reply has a window on which to call BeginInvoke.
        /// </summary>
        private void InitializeComponent()
        {
            AppCommand cmd = new AppCommand(this, AppCommandId.PayTypes, AppCommandArgs.Empty);
            _clientController.Send(cmd);
            List<PayType> payTypes = cmd.GetData("payTypes") as List<PayType>;

            _picIvrPay = _uiFactory.CreateLabel("picture-ivrPay");
            _picIvrPay.AutoSize = false;

            _lblIvrCode = _uiFactory.CreateLabel("label-ivrCode");
            _lblIvrCode.Text = "验 证 码";
            _txtIvrCode = _uiFactory.CreateTextBox("textBox-ivrCode");
            _picIcon = _uiFactory.CreateLabel("picture-icon");
            _picIcon.AutoSize = false;

            _lblIvrDesc = _uiFactory.CreateLabel("label-ivrDesc");
            foreach (PayType item in payTypes)
            {
                if (item.Name == "IVR")
                {
                    _lblIvrDesc.Text = item.Description;
                    break;
                }
            }

            _lblVCode = _uiFactory.CreateLabel("label-vcode");
            _lblVCode.Text = "校验代码";
            _txtVCode = _uiFactory.CreateTextBox("textBox-vcode");
            _picVCode = _uiFactory.CreatePictureBox("picture-vcode");
            _linklblChangeVCode = _uiFactory.CreateLinkLabel("linkLabel-vcode");
            _linklblChangeVCode.Text = "换一张";
            _linklblChangeVCode.Click += delegate(object argc, EventArgs argv)
            {
                CreateVCode();
            };

            _gboxIvr = _uiFactory.CreateGroupBox("groupBox-ivr");
            _gboxIvr.Text = "平台验证码";
            _gboxIvr.AddChild(_lblIvrCode);
            _gboxIvr.AddChild(_txtIvrCode);
            _gboxIvr.AddChild(_picIcon);
            _gboxIvr.AddChild(_lblIvrDesc);
            _gboxIvr.AddChild(_lblVCode);
            _gboxIvr.AddChild(_txtVCode);
            _gboxIvr.AddChild(_picVCode);
            _gboxIvr.AddChild(_linklblChangeVCode);

            _btnPay = _uiFactory.CreateButton("button-pay");
            _btnPay.Text = "支付";
            _btnPay.Enabled = false;
            _btnPay.Click += new EventHandler(OnBtnPayClick);

            _btnCancel = _uiFactory.CreateButton("button-cancel");
            _btnCancel.Text = "取消";
            _btnCancel.Click += delegate(object argc, EventArgs argv)
            {
                _ivrPayDlg.Close();
            };

            _ivrPayDlg = _uiFactory.CreateCompactWindow("compact-win-ivrPay");
            _ivrPayDlg.Text = "IVR 业务支付";
            _ivrPayDlg.StartPosition = FormStartPosition.CenterParent;
            _ivrPayDlg.Closed += delegate(object argc, EventArgs argv)
            {
                if (_closed != null) _closed(this, EventArgs.Empty);
            };
            _ivrPayDlg.AddChild(_picIvrPay);
            _ivrPayDlg.AddChild(_gboxIvr);
            _ivrPayDlg.AddChild(_btnPay);
            _ivrPayDlg.AddChild(_btnCancel);

            CreateVCode();
        }

        /// <summary>
        /// The reply goes to GetVCodeComplete, which holds the Pay button disabled until an image
        /// exists.
        /// </summary>
        private void CreateVCode()
        {
            AppCommand cmd = new AppCommand(this, AppCommandId.CreateVCode, AppCommandArgs.Empty);
            cmd.SetCompleteSyncHandler(new AppCommandCompleteDelegate(GetVCodeComplete));
            _clientController.Send(cmd);
        }

        /// <summary>
        /// Returns without change when the reply or its RoamImage entry is missing. The control
        /// updates are passed to the window's BeginInvoke.
        /// </summary>
        private void GetVCodeComplete(Hashtable htRes)
        {
            if (htRes == null) return;
            RoamImage roamImage = htRes["RoamImage"] as RoamImage;
            if (roamImage == null) return;

            _ivrPayDlg.BeginInvoke(new MethodInvoker(delegate()
            {
                _picVCode.Image = roamImage.GetImage();
                _btnPay.Enabled = true;
            }));
        }

        private void OnBtnPayClick(object sender, EventArgs e)
        {
            IvrPay(false);
        }
        /// <summary>
        /// With rePay false the URL's _excessDisburse passes through unchanged, and with rePay true
        /// "1" is sent instead. Text box contents go out as typed, and an invalid URL means no
        /// command is sent.
        /// </summary>
        private void IvrPay(bool rePay)
        {
            _resolver = new UrlResolver(_ivrPayUrl);

            if (!_resolver.IsValid) return;

            AppCommandArgs cmdArgs = new AppCommandArgs();
            cmdArgs.AddData("seqNo", _resolver.QueryString["_seqNo"]);
            cmdArgs.AddData("amount", _resolver.QueryString["_amount"]);
            cmdArgs.AddData("excessDisburse", rePay ? "1" : _resolver.QueryString["_excessDisburse"]);
            cmdArgs.AddData("code", _txtIvrCode.Text);
            cmdArgs.AddData("vCode", _txtVCode.Text);
            cmdArgs.AddData("src", "IVR");

            AppCommand cmd = new AppCommand(this, AppCommandId.IvrPay, cmdArgs);
            cmd.SetCompleteSyncHandler(new AppCommandCompleteDelegate(GetIvrPayResult));
            _clientController.Send(cmd);
            
        }

        /// <summary>
        /// The "200" branch closes the dialog after its message box, sending OpenUrl for _reurl
        /// only on OK. All other branches stay open and finish by requesting a new image.
        /// </summary>
        private void GetIvrPayResult(Hashtable htRes)
        {
            if (htRes == null) return;
            Result result = htRes["res"] as Result;
            String code = result.Code.ToString();

            String msg = "恭喜您，您的支付交易已成功！";
            IMessageBox msgBox = null;
            if ("200" == result.Code)
            {
                msg = "恭喜您，您的支付交易已成功！";
                msgBox = _uiFactory.CreateMessageBox("msgbox1");
                _ivrPayDlg.BeginInvoke(new MethodInvoker(delegate()
                {
                    if (DialogResult.OK == msgBox.Show("IVR 业务支付结果", msg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk))
                    {
                        AppCommandArgs args = new AppCommandArgs();
                        args.AddData("savetitle", true);
                        args.AddData("redirect", true);
                        args.AddData("url", _resolver.QueryString["_reurl"]);
                        AppCommand openCmd = new AppCommand(this, AppCommandId.OpenUrl, args);
                        _primaryController.Send(openCmd);
                    }
                    _ivrPayDlg.Close();
                }));
                return;
            }
            _ivrPayDlg.BeginInvoke(new MethodInvoker(delegate()
            {
                if(code == "426")
                {
                    msg = "您您输入的验证码不正确！";
                    msgBox = _uiFactory.CreateMessageBox("msgbox1");
                    msgBox.Show("提示", msg, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else if (code == "481")
                {
                    // Confirming with Yes calls IvrPay(true), which sends the same fields with
                    // excessDisburse forced to "1".
                    msg = "您支付的金额超过了所需的支付金额，是否继续支付？";
                    msgBox = _uiFactory.CreateMessageBox("msgbox1");
                    if(DialogResult.Yes == msgBox.Show("超额支付确认", msg, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                    {
                        IvrPay(true);
                    }

                }
                else if(code == "403")
                {
                    msg = "此功能暂时锁定，请稍后再进行输入。";
                    msgBox = _uiFactory.CreateMessageBox("msgbox1");
                    msgBox.Show("提示", msg, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    // Fallback message for any code other than the ones checked above.
                    msg = ResUtil.GetErrorMessage(result.Code);
                    msgBox = _uiFactory.CreateMessageBox("msgbox1");
                    msgBox.Show("出错了", msg, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                CreateVCode();
            }));
        }
    }
}
