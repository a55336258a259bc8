/*
 * Shows a dialog listing allowed payment methods and requests a payment or subscription URL for
 * the one the user clicks. The constructor parses the URL and builds the fixed controls.
 * BindPayType then fetches all pay types synchronously and adds one clickable row per type allowed
 * by the URL's _payType value. In Pay mode a click checks the amount against that type's maximum
 * and sends GetPaymentURL. In Subscribe mode it sends the subscription command instead. Both
 * replies go to GetPaymentURLComplete, which shows an error and keeps the dialog open, or opens
 * the returned URL and closes the window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using VelleRa.Common;
using SolsaVio;
using VelleRa.Base;

namespace SyneVex
{
    public class PayTypeDlg
    {
        /// <summary>
        /// Command ID sent in Subscribe mode in place of ClientCommandID.GetPaymentURL; both modes
        /// share the same completion handler.
        /// </summary>
        private const uint SubscriptionPayUrlCommandID = 12016;

        private delegate void TimerInvoke();

        private IPrimaryController _clientController;
        private PrimaryController _primaryController;

        private IUIFactory _uiFactory;
        private ICompactWindow _payTypeDlg;
        private ILabel _lblTitle;
        private IPanel _panContent;
        private ILabel _lblInfo;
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

        private string _payUrl;
        private UrlResolver _resolver;
        /// <summary>
        /// Fixed at construction and read by every row's click handler to choose which request to
        /// build.
        /// </summary>
        private PaySubscribe _paySubscribeType;

        public PayTypeDlg(IPrimaryController clientController,
            PrimaryController primaryController,
            IUIFactory uiFactory,
            string payUrl,
            PaySubscribe paySubscribeType)
        {
            // Setup failures, including those from BindPayType's server call, are logged and
            // swallowed, leaving a dialog with fewer or no rows.
            try
            {
                _clientController = clientController;
                _primaryController = primaryController;
                _uiFactory = uiFactory;
                _payUrl = payUrl;
                _resolver = new UrlResolver(_payUrl);
                _paySubscribeType = paySubscribeType;

                InitializeComponent();

                BindPayType();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        public void ActiveDlg()
        {
            try
            {
                // Unlike the other dialogs, this re-shows with ShowDialog; any exception is logged
                // rather than thrown.
                _payTypeDlg.ShowDialog();
                _payTypeDlg.Activate();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        public void ShowPayTypeDialog()
        {
            try
            {
                // An unparseable URL never shows the window; Close still raises Closed, so the
                // owner clears its reference.
                if (_resolver.IsValid)
                {
                    _payTypeDlg.SetTheme();

                    // Rows are stacked 106 pixels apart from a top of 16. For example, three rows
                    // get Top 16, 122 and 228 and each moves 5 pixels left. With two rows they get
                    // 16 and 122 and keep their Left.
                    bool needMove = _panContent.Controls.Count > 2;
                    for (int i = 0; i < _panContent.Controls.Count; ++i)
                    {
                        IPanel pan = (IPanel)_panContent.Controls[i];
                        pan.Top = 16 + 106 * i;
                        if (needMove)
                        {
                            pan.Left -= 5;
                        }
                    }

                    _payTypeDlg.ShowDialog();
                }
                else
                {
                    _payTypeDlg.Close();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void InitializeComponent()
        {
            _lblTitle = _uiFactory.CreateLabel("label-title");
            _lblTitle.Text = "请单击选择支付方式：";

            _panContent = _uiFactory.CreatePanel("panel-content");
            _panContent.BackColor = System.Drawing.SystemColors.ControlLight;
            _panContent.AutoScroll = true;

            _lblInfo = _uiFactory.CreateLabel("label-info");
            _lblInfo.Text = "提示:订购后,系统会自动提示订购结果!请注意查看!";

            _btnCancel = _uiFactory.CreateButton("button-cancel");
            _btnCancel.Text = "取消";
            _btnCancel.Click += delegate(object sender, EventArgs e)
            {
                _payTypeDlg.Close();
            };

            _payTypeDlg = _uiFactory.CreateCompactWindow("compact-win-payType");
            _payTypeDlg.Text = "选择支付类型";
            _payTypeDlg.StartPosition = FormStartPosition.CenterScreen;

            _payTypeDlg.Closed += delegate(object sender, EventArgs e) {
                if(null != _closed)
                {
                    _closed(this, EventArgs.Empty);
                }
            };

            _payTypeDlg.AddChild(_lblTitle);
            _payTypeDlg.AddChild(_panContent);
            _payTypeDlg.AddChild(_lblInfo);
            _payTypeDlg.AddChild(_btnCancel);
        }

        private void AddPayType(PayType payType)
        {
            // The suffix gives each row's controls distinct names per type, for example
            // "label-name-2" for ADSL. Any other type name leaves index empty and adds no row.
            string index = string.Empty;
            switch (payType.Name)
            {
                case "IVR":
                    index = "-1";
                    break;
                case "ADSL":
                    index = "-2";
                    break;
                case "PAYCARD":
                    index = "-3";
                    break;
                default:
                    break;
            }

            if (string.Empty == index)
            {
                return;
            }

            EventHandler click = delegate(object sender, EventArgs e)
            {
                try
                {
                    AppCommandArgs args = new AppCommandArgs();
                    AppCommand cmd = null;
                    // Pay mode validates the amount from the URL before building the request;
                    // Subscribe mode sends product code and count without an amount check.
                    if (PaySubscribe.Pay == _paySubscribeType)
                    {
                        string _payAmount = _resolver.QueryString["_payamount"];
                        float payAmount = 0;
                        // TryParse fails on a missing or non-numeric _payamount, and the request
                        // is cancelled with a message.
                        bool t = float.TryParse(_payAmount, out payAmount);
                        if (!t)
                        {
                            IMessageBox mb0 = _uiFactory.CreateMessageBox("msgbox1");
                            mb0.Show("取消支付", "支付金额不合法！支付请求被取消。",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        // The maximum is parsed strictly, so a non-numeric MaxAmount throws and is
                        // only logged by the catch below. The check uses a strict greater-than:
                        // with a maximum of "100", an amount of "100" passes and "150" is refused.
                        float maxAmount = float.Parse(payType.MaxAmount);
                        if (payAmount > maxAmount)
                        {
                            IMessageBox mb0 = _uiFactory.CreateMessageBox("msgbox1");
                            mb0.Show("取消支付", String.Format("支付金额大于{0}允许的最大金额！支付请求被取消。", payType.DisplayName),
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }

                        args.AddData("type", payType.Name);
                        args.AddData("seqNo", _resolver.QueryString["_seqno"]);
                        args.AddData("amount", _resolver.QueryString["_payamount"]);
                        args.AddData("excessDisburse", _resolver.QueryString["_ed"]);
                        args.AddData("cpru", _resolver.QueryString["_cpru"]);

                        cmd = new AppCommand(
                            this,
                            ClientCommandID.GetPaymentURL,
                            args);
                    }
                    else if (PaySubscribe.Subscribe == _paySubscribeType)
                    {
                        args.AddData("paymentType", payType.Name);
                        args.AddData("seqNo", _resolver.QueryString["_seqno"]);
                        args.AddData("prodCode", _resolver.QueryString["_prodcode"]);
                        args.AddData("prodCount", _resolver.QueryString["_prodcount"]);
                        args.AddData("cpru", _resolver.QueryString["_cpru"]);

                        cmd = new AppCommand(
                            this,
                            SubscriptionPayUrlCommandID,
                            args);
                    }

                    // Both modes report to GetPaymentURLComplete, and the request goes through the
                    // client controller.
                    cmd.SetCompleteSyncHandler(new AppCommandCompleteDelegate(GetPaymentURLComplete));
                    _clientController.Send(cmd);
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }
            };

            ILabel picLogo = _uiFactory.CreateLabel("picture-arrow" + index);
            picLogo.AutoSize = false;

            ILabel lblName = _uiFactory.CreateLabel("label-name" + index);
            lblName.Text = payType.DisplayName;

            ILabel picArrow = _uiFactory.CreateLabel("picture-logo" + index);
            picArrow.AutoSize = false;

            ILabel lblDesc = _uiFactory.CreateLabel("label-describe" + index);
            lblDesc.Text = payType.Description;

            // All four labels are placed in this panel, which becomes one row of _panContent.
            IPanel panPayType = _uiFactory.CreateSettingDlgPanel("panel-payType" + index);

            // Highlights the whole row while the pointer is over it, and Leave resets it to white.
            EventHandler enter = delegate(object sender, EventArgs e)
            {
                panPayType.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            };

            EventHandler leave = delegate(object sender, EventArgs e)
            {
                panPayType.BackColor = System.Drawing.Color.White;
            };

            // The same three handlers go on the panel and every child, so hovering or clicking
            // anywhere in the row behaves the same.
            picLogo.MouseHover += enter;
            picLogo.MouseLeave += leave;
            picLogo.Click += click;

            lblName.MouseHover += enter;
            lblName.MouseLeave += leave;
            lblName.Click += click;

            picArrow.MouseHover += enter;
            picArrow.MouseLeave += leave;
            picArrow.Click += click;

            lblDesc.MouseHover += enter;
            lblDesc.MouseLeave += leave;
            lblDesc.Click += click;

            panPayType.MouseHover += enter;
            panPayType.MouseLeave += leave;
            panPayType.Click += click;

            panPayType.AddChild(picLogo);
            panPayType.AddChild(lblName);
            panPayType.AddChild(picArrow);
            panPayType.AddChild(lblDesc);
            _panContent.AddChild(panPayType);
        }

        private void BindPayType()
        {
            // The type list is read from the command right after Send, so it must already be in
            // the command's data when Send returns; a null list would throw at payTypes.Count.
            AppCommand cmd = new AppCommand(this, ClientCommandID.GetAllPayType, AppCommandArgs.Empty);
            _clientController.Send(cmd);

            List<PayType> payTypes = (List<PayType>)cmd.GetData("payTypes");

            _panContent.Controls.Clear();

            // The filter is upper-cased before splitting, so "ivr_paycard" matches IVR and
            // PAYCARD.
            String[] actualPayTypes = _resolver.QueryString["_payType"].ToUpper().Split('_');
            if (0 == actualPayTypes.Length)
            {
                return;
            }

            // Rows follow the order of the server's list, not the URL's. The inner break adds each
            // type at most once, even when the filter is "ALL_IVR" or repeats a name.
            for (int j = 0; j < payTypes.Count; ++j)
            {
                PayType pt = payTypes[j];

                for (int i = 0; i < actualPayTypes.Length; ++i)
                {
                    if (actualPayTypes[i] == "ALL"
                        || actualPayTypes[i] == pt.Name)
                    {
                        AddPayType(pt);
                        break;
                    }
                }
            }
        }

        private void GetPaymentURLComplete(Hashtable htRes)
        {
            if (null == htRes)
            {
                return;
            }

            // A non-null result must carry "code"; an OK result must also carry "url".
            string responseCode = htRes["code"].ToString();
            if (Response.Code.OK != responseCode)
            {
                string msg = ResUtil.GetErrorMessage(responseCode);
                IMessageBox mb0 = _uiFactory.CreateMessageBox("msgbox1");
                // The error box is shown on the window's thread through BeginInvoke, and the early
                // return keeps the dialog open so another method can be chosen.
                TimerInvoke showError = delegate
                {
                    mb0.Show("出错了", msg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                };
                _payTypeDlg.BeginInvoke(showError);
                return;
            }
            else
            {
                string _payUrl = htRes["url"].ToString();

                AppCommandArgs args = new AppCommandArgs();
                args.AddData("url", _payUrl);
                AppCommand cmd = new AppCommand(this, UourExplorer.OpenUIControlUrl, args);
                // The returned URL is opened through the primary controller before the dialog is
                // closed.
                _primaryController.Send(cmd);
            }

            TimerInvoke invoker = delegate
            {
                _payTypeDlg.Close();
            };
            _payTypeDlg.BeginInvoke(invoker);
        }
    }
}
