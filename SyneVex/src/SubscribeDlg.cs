/*
 * Shows a product subscription dialog. The constructor builds the controls with Pay disabled, then
 * BindProduct requests the product details. That request uses the host of the URL's _cpru value
 * and its _prodcode. DisplayProductInfo fills the name, price and description labels on the
 * window's thread and enables Pay only after an OK reply. Pay sends OpenPaytypeUrl with the same
 * URL and type "1", which PayProcessMgr turns into the pay-type dialog in subscribe mode, then
 * closes this window.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using VelleRa.Common;
using SolsaVio;
using Brinovik.Platform.Share.GaldeVel;
using QueryProductInfo = Brinovik.Platform.Share.GaldeVel.QueryProductInfo;
using VelleRa.Base;

namespace SyneVex
{
    public class SubscribeDlg
    {
        private delegate void TimerInvoke();

        private IPrimaryController _clientController;
        private PrimaryController _primaryController;

        private IUIFactory _uiFactory;
        private ICompactWindow _subscribeDlg;

        private ILabel _picSubscribe;
        private IGroupBox _gBoxProduct;
        private ILabel _lblProNameTitle;
        private ILabel _lblProName;
        private ILabel _lblProPriceTitle;
        private ILabel _lblProPrice;
        private ILabel _lblProDescTitle;
        private ILabel _lblProDesc;
        private IButton _btnPay;
        private IButton _btnCancel;

        private EventHandler _closed;

        /// <summary>
        /// Kept so the Pay button can forward the same address to the pay-type dialog.
        /// </summary>
        private string _subscribeUrl;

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

        public SubscribeDlg(
            IPrimaryController clientController,
            PrimaryController primaryController,
            IUIFactory uiFactory,
            string subscribeUrl)
        {
            try
            {
                _clientController = clientController;
                _primaryController = primaryController;
                _uiFactory = uiFactory;
                _subscribeUrl = subscribeUrl;

                // Controls must exist before BindProduct, since its reply fills these labels.
                InitializeComponent();

                BindProduct();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        public void ActiveDlg()
        {
            // Re-shows an already-open instance and brings it to the front.
            _subscribeDlg.Show();
            _subscribeDlg.Activate();
        }

        public void ShowSubscribeDialog()
        {
            try
            {
                _subscribeDlg.SetTheme();

                _subscribeDlg.ShowDialog();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// The Pay button starts disabled and is enabled only by DisplayProductInfo, so it cannot
        /// forward a subscription before an OK product reply.
        /// </summary>
        private void InitializeComponent()
        {
            _picSubscribe = _uiFactory.CreateLabel("picture-subscribe");
            _picSubscribe.AutoSize = false;

            _lblProNameTitle = _uiFactory.CreateLabel("label-proNameTitle");
            _lblProNameTitle.Text = "名称";

            _lblProName = _uiFactory.CreateLabel("label-proName");

            _lblProPriceTitle = _uiFactory.CreateLabel("label-proPriceTitle");
            _lblProPriceTitle.Text = "价格";

            _lblProPrice = _uiFactory.CreateLabel("label-proPrice");

            _lblProDescTitle = _uiFactory.CreateLabel("label-proDescTitle");
            _lblProDescTitle.Text = "描述";

            _lblProDesc = _uiFactory.CreateLabel("label-proDesc");

            _gBoxProduct = _uiFactory.CreateGroupBox("groupBox-product");
            _gBoxProduct.Text = "产品信息";
            _gBoxProduct.AddChild(_lblProNameTitle);
            _gBoxProduct.AddChild(_lblProName);
            _gBoxProduct.AddChild(_lblProPriceTitle);
            _gBoxProduct.AddChild(_lblProPrice);
            _gBoxProduct.AddChild(_lblProDescTitle);
            _gBoxProduct.AddChild(_lblProDesc);

            _subscribeDlg = _uiFactory.CreateCompactWindow("compact-win-subscribe");
            _subscribeDlg.Text = "产品订购";
            _subscribeDlg.StartPosition = FormStartPosition.CenterScreen;

            _subscribeDlg.Closed += delegate(object sender, EventArgs e)
            {
                if(null != _closed)
                {
                    _closed(this, EventArgs.Empty);
                }
            };

            _btnPay = _uiFactory.CreateButton("button-pay");
            _btnPay.Text = "支付";
            _btnPay.Enabled = false;
            _btnPay.Click += delegate(object sender, EventArgs e)
            {
                try
                {
                    AppCommandArgs args = new AppCommandArgs();
                    args.AddData("url", _subscribeUrl);
                    args.AddData("type","1");

                    AppCommand cmd = new AppCommand(
                        this,
                        UourExplorer.OpenPaytypeUrl,
                        args);
                    _primaryController.Send(cmd);

                    _subscribeDlg.Close();
                }
                catch (Exception ex)
                {
                    BrinovikTrace.Error(ex.ToString());
                }
            };

            _btnCancel = _uiFactory.CreateButton("button-cancel");
            _btnCancel.Text = "取消";
            _btnCancel.Click += delegate(object sender, EventArgs e)
            {
                _subscribeDlg.Close();
            };

            _subscribeDlg.AddChild(_picSubscribe);
            _subscribeDlg.AddChild(_gBoxProduct);
            _subscribeDlg.AddChild(_btnPay);
            _subscribeDlg.AddChild(_btnCancel);
        }

        private void BindProduct()
        {
            UrlResolver resolver = new UrlResolver(_subscribeUrl);
            // An invalid URL, or a _cpru value that Uri cannot parse, returns without a request or
            // message, leaving Pay disabled.
            if(!resolver.IsValid)
            {
                return;
            }

            Uri uri = null;
            try
            {
                // The Uri constructor throws on a null or unparseable value; the empty catch
                // leaves uri null, so the check below ends the method.
                uri = new Uri(resolver.QueryString["_cpru"]);
            }
            catch (Exception)
            { }
            if (null == uri)
            {
                return;
            }

            AppCommandArgs args = new AppCommandArgs();
            // Only the host part of _cpru is sent as the platform domain.
            args.AddData("coopPltfDomain", uri.Host);
            args.AddData("prodCode", resolver.QueryString["_prodcode"]);

            AppCommand cmd = new AppCommand(
                this, ClientCommandID.GetPlftDescInfo, args);
            // The reply is handled by DisplayProductInfo.
            cmd.SetCompleteSyncHandler(new AppCommandCompleteDelegate(DisplayProductInfo));
            _clientController.Send(cmd);
        }

        private void DisplayProductInfo(Hashtable htRes)
        {
            if (null == htRes)
            {
                return;
            }

            // A result whose "res" entry is missing or of another type is ignored.
            QueryProductInfo.Response.Result res =
                htRes["res"] as QueryProductInfo.Response.Result;
            if (null == res)
            {
                return;
            }

            // On a failure code the mapped error text is shown and Pay stays disabled.
            if (Response.Code.OK != res.Code)
            {
                string msg = ResUtil.GetErrorMessage(res.Code);
                IMessageBox mb0 = _uiFactory.CreateMessageBox("msgbox1");
                mb0.Show("出错信息", msg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            QueryProductInfo.Response.Product product = res.Product;

            // Label updates and enabling Pay are queued onto the window's thread with BeginInvoke.
            TimerInvoke invoker = delegate
            {
                _lblProName.Text = product.ProdName;
                _lblProPrice.Text = product.ProdPrice;
                _lblProDesc.Text = product.ProdDesc;
                _btnPay.Enabled = true;
            };
            _subscribeDlg.BeginInvoke(invoker);
        }
    }
}
