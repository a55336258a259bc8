/*
 * Builds and drives a status strip with a script-error icon, a stretching status text, a progress
 * bar, a scrolling link label that rotates through a fetched list of ads, optional custom tool
 * buttons, a zoom button and an online-time label. Initialize must run first: it creates the
 * items, hooks the ad timer, builds the tools provider from the strip, registers a StatusBarEvent
 * handler with both controllers and loads the ad list, and only after that can CreateStatusBar
 * arrange the items. Application events reach the public On... methods through that handler. Most
 * state is read back from the controllers by sending AppCommand objects and reading named data off
 * them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using VelleRa;
using SolsaVio;
using System.Drawing;
using VelleRa.Common;
using VelleRa.Base;
using System.Timers;

namespace SyneVex
{
	/// <summary>
	/// status bar controller
	/// </summary>
	public class StatusBarCtrlr : IDisposable
	{
		private const int MAX_ADTEXT_LENGTH = 20;

		private IPrimaryController _clientController = null;
		private PrimaryController _mainWindowController = null;

		private IUIFactory _iUIFactory = null;

		private ClientConfigrationMgr _clientConfigrationMgr = null;

		/// <summary>
		/// Ticks once a second while the dial connection is up; SetOnlineTimer starts and stops it.
		/// </summary>
		private System.Windows.Forms.Timer _onlineTimer = new System.Windows.Forms.Timer();

		#region UI define
		private IStatusStrip _mainStatusBar = null;        
        private IToolStripStatusLabel _toolStripError = null;
        private IToolStripStatusLabel _toolStripDoc = null;
        private IToolStripStatusLabel _toolStripTimer = null;

        private IStatusProcgressBar _toolStripProgressBar = null;
        private IStatusLinkedLabel _toolStripLinkLabel = null;

        private IToolStripButton _toolStripZoom = null;
		#endregion

		#region business logic
		/// <summary>
		/// A System.Timers timer, so it fires on a pool thread. It only raises _adTimeUp, and the
		/// actual switch of ads waits for the link label to finish a scroll.
		/// </summary>
		private System.Timers.Timer _adTimer = new System.Timers.Timer();
		private List<StatusBarAdInfo> _adList = new List<StatusBarAdInfo>();
		/// <summary>
		/// Position in _adList of the ad on show. It is set to -1 after each reload so that the
		/// first advance lands on 0.
		/// </summary>
		private int _advertismentIndex = 0;
		/// <summary>
		/// Every script error reported since construction, formatted as text; the whole list is
		/// handed to each ScripErrorDlg that gets opened.
		/// </summary>
		private List<string> _scripErrorRecord = new List<string>();
		/// <summary>
		/// Set by the ad timer and cleared by OnScrollComplete. A new ad therefore replaces the
		/// current one only at the end of a scroll pass after its display time has run out.
		/// </summary>
		private bool _adTimeUp = false;

        private System.Windows.Forms.ToolTip _toolTip = new ToolTip();
		#endregion
		private delegate void UpdateZoomDelegate();
		public StatusBarCtrlr()
        {
        }
        
        /// <summary>
        /// Order matters here: InitComponent must create _mainStatusBar before the tools provider
        /// is built from it, and the handler registration and ad fetch send commands through the
        /// controllers just stored.
        /// </summary>
        public void Initialize(
            IPrimaryController clientController,
            PrimaryController mainWindowController,
            IUIFactory iUIFactory,
            ClientConfigrationMgr cfgMgr)
        {
            _clientController = clientController;
			_mainWindowController = mainWindowController;
            _iUIFactory = iUIFactory;
            _clientConfigrationMgr = cfgMgr;

            InitComponent();

            _adTimer.Elapsed += new ElapsedEventHandler(OnAdTimerElapsed);

            _provider = new StatusBarToolsProvider(_clientController, _iUIFactory, _clientConfigrationMgr, _mainStatusBar);
            RegisterEvn();

            GetAdList();            
        }
        
        #region public method
        /// <summary>
        /// Lays out the items left to right: error icon, text, progress bar, separator, ad link and
        /// separator. Then come any custom buttons from the provider, with a third separator only
        /// when there is at least one, and finally the zoom button and online timer. Needs
        /// Initialize to have run, since it uses _mainStatusBar and _provider.
        /// </summary>
        public IStatusStrip CreateStatusBar()
        {
            IToolStripSeparator t1 = _iUIFactory.CreateToolStripSeparator("sep1");
            IToolStripSeparator t2 = _iUIFactory.CreateToolStripSeparator("sep2");

            _mainStatusBar.Items.AddRange(
            new System.Windows.Forms.ToolStripItem[] {                
                    _toolStripError.Item,
                    _toolStripDoc.Item,
                    _toolStripProgressBar.Item,                
                    t1.Item,
					_toolStripLinkLabel.Item,
                    t2.Item});
            
            _provider.GetCustomTools();
            List<IToolStripButton> customTool = _provider.CustomTools;
            foreach (IToolStripButton it in customTool)
            {
                _mainStatusBar.Items.Add(it.Item);
            }
            if (customTool.Count > 0)
            {
                IToolStripSeparator t3 = _iUIFactory.CreateToolStripSeparator("sep3");
                _mainStatusBar.Items.Add(t3.Item);
            }
            
            _mainStatusBar.Items.Add(_toolStripZoom.Item);
			_mainStatusBar.Items.Add(_toolStripTimer.Item);
            
            return _mainStatusBar;
        }        
        #endregion

        /// <summary>
        /// Asks the client controller for the dial connection state. When connected it shows the
        /// timer label and starts the one-second tick; otherwise it hides the label and stops and
        /// disposes the timer. StatusBarEvent calls this on an UpdateDial event.
        /// </summary>
        public void SetOnlineTimer()
        {
            try
            {
                AppCommand dcs = new AppCommand(this, ClientCommandIDs.GetDialConnectionState, AppCommandArgs.Empty);
                _clientController.Send(dcs);

                DialConnectionState state
                    = (DialConnectionState)dcs.GetData("dialconnectionstate");

                if (DialConnectionState.Connected == state)
                {
                    _toolStripTimer.Visible = true;
					_onlineTimer.Interval = 1000;
					_onlineTimer.Tick += new EventHandler(OnOnlineTimerTick);
					_onlineTimer.Start();
                }
                else
                {
                    _toolStripTimer.Visible = false;
					_onlineTimer.Stop();
					if (_onlineTimer != null)
					{
						_onlineTimer.Dispose();
					}                   
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

		/// <summary>
		/// Appends the five error fields to _scripErrorRecord as one multi-line entry and reveals
		/// the error icon. The dialog opens only when the general setting asks for it and none is
		/// already open. The record grows either way, so a later click on the icon shows every
		/// error so far.
		/// </summary>
		public void OnScripErrorFind(
			string errorline,
			string errorcharacter,
			string errormessage,
			string errorcode,
			string errorurl)
        {
			try
			{
				string error = string.Format("行:  {0}\n字符:{1}\n错误:{2}\n代码:{3}\nURL: {4}",
					errorline,
					errorcharacter,
					errormessage,
					errorcode,
					errorurl);
				_scripErrorRecord.Add(error);

				_toolStripError.Visible = true;

				if (_clientConfigrationMgr.GenernalSettingMgr.ShowScriptErrorDialog)
				{
					if (null != _dlg)
					{
						return;
					}
					_dlg = new ScripErrorDlg(_clientController, _iUIFactory, _clientConfigrationMgr, _scripErrorRecord);
					// Closed resets _dlg, which is what lets a later error or click open a new
					// dialog.
					_dlg.Closed += OnDlgClosed;
					_dlg.ShowDlg();
				}
			}
			catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
            
        }

        /// <summary>
        /// One handler instance serves both controller registrations made in RegisterEvn.
        /// </summary>
        private StatusBarEvent _handler = null;
        private StatusBarToolsProvider _provider;
        /// <summary>
        /// Non-null while a script error dialog is open; OnDlgClosed clears it.
        /// </summary>
        private ScripErrorDlg _dlg;

        
		/// <summary>
		/// Click handler of the error icon. It opens the same single dialog as OnScripErrorFind,
		/// whatever the setting says.
		/// </summary>
		private void OnScripErrorClick(object sender, EventArgs e)
        {
			try
			{
				if (null != _dlg)
				{
					return;
				}
				_dlg = new ScripErrorDlg(_clientController, _iUIFactory, _clientConfigrationMgr, _scripErrorRecord);
				_dlg.Closed += OnDlgClosed;
				_dlg.ShowDlg();

			}
			catch (Exception ex)
			{
				BrinovikTrace.Error(ex.ToString());
			}   
        }

        private void OnDlgClosed(object sender, EventArgs e)
        {
			try
			{
				// Clearing the reference re-arms the single-dialog guard used in OnScripErrorFind
				// and OnScripErrorClick.
				_dlg = null;
			}
			catch (Exception exp)
			{
				BrinovikTrace.Error(exp.ToString());				
			}
        }        
        
        /// <summary>
        /// Resets the strip for a new document: SetProgress(0, 0) hides the progress bar, the text
        /// is emptied and the error icon is hidden. The accumulated error record is kept.
        /// </summary>
        public void OnFrontPageChanged()
        {
			try
			{
				SetProgress(0, 0);
				SetStatusText(string.Empty);

				_toolStripError.Visible = false;
			}
			catch (Exception exp)
			{
				BrinovikTrace.Error(exp.ToString());
			}
        }

        public void OnProgressChanged(int progress, int progressMax)
        {
            try
            {
                SetProgress(progress, progressMax);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        public void OnStatusTextChanged(string text)
        {
            try
            {
                SetStatusText(text);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// Reloads the ads. GetAdList clears the list first, restarts the rotation timer and resets
        /// the index.
        /// </summary>
        public void OnAdvertismentChanged()
        {
            try
            {
                GetAdList();
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// Reads the current zoom from the main window controller and shows it as a truncated whole
        /// percentage, so a level of 1.25 becomes "125%".
        /// </summary>
        public void OnZoomChanged()
        {
            try
            {
                AppCommand noticeCmd = new AppCommand(this, ClientCommandIDs.GetZoomLevel, AppCommandArgs.Empty);
                _mainWindowController.Send(noticeCmd);

                float level = (float)noticeCmd.GetData("value");

                _toolStripZoom.Text = ((int)(level * 100)).ToString() + "%";
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// Value-changed handler of the zoom menu slider, whose value is a percentage. Anything
        /// strictly between 91 and 109 snaps to exactly 1, so 105 sends 1.0 while 110 sends 1.1.
        /// The button text is not touched here; OnZoomChanged updates it.
        /// </summary>
        private void OnTrackValueChanged(object sender, EventArgs e)
        {
            try
            {
                TrackBar tb = (TrackBar)sender;
                float level = tb.Value / 100f;
                if (level < 1.09f && level > 0.91f)
                {
                    level = 1f;
                }
                AppCommandArgs args = new AppCommandArgs();
                args.AddData("value", level);
                AppCommand updateCmd = new AppCommand(this, ClientCommandIDs.UpdateZoomLevel, args);
                _mainWindowController.Send(updateCmd);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// Raised by the link label at the end of each scroll pass, and it advances only once the
        /// ad timer has set _adTimeUp. The index wraps with modulo, so with three ads index 2
        /// becomes 0. It then copies the text, URL and tip of the new ad and sets the timer to its
        /// LastTime in seconds, so LastTime 5 gives 5000 ms.
        /// </summary>
        private void OnScrollComplete(object sender, EventArgs e)
        {
            try
            {
                if (!_adTimeUp)
                {
                    return;
                }

                _advertismentIndex = (++_advertismentIndex) % _adList.Count;
                _toolStripLinkLabel.LinkText = _adList[_advertismentIndex].Text;
                _toolStripLinkLabel.LinkUrl = _adList[_advertismentIndex].TargetUrl;
                _toolStripLinkLabel.ToolTipText = _adList[_advertismentIndex].Tip;
                _adTimer.Interval = _adList[_advertismentIndex].LastTime * 1000; 

                _adTimeUp = false;
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// Each second it re-checks the connection and, while connected, shows the online seconds
        /// from the client controller as hours and minutes; 3725 seconds reads "01:02".
        /// </summary>
        private void OnOnlineTimerTick(object sender, EventArgs e)
        {
            try
            {
                AppCommand dcs = new AppCommand(this, ClientCommandIDs.GetDialConnectionState, AppCommandArgs.Empty);
                _clientController.Send(dcs);

                DialConnectionState state
                    = (DialConnectionState)dcs.GetData("dialconnectionstate");

                if (DialConnectionState.Connected != state)
                {
                    return;
                }

                AppCommand olt = new AppCommand(this, ClientCommandIDs.GetOnlineTime, AppCommandArgs.Empty);
                _clientController.Send(olt);

                int seconds = (int)olt.GetData("onlineseconds");
                TimeSpan ts = new TimeSpan(0, 0, seconds);
                _toolStripTimer.Text = string.Format("{0:D2}:{1:D2}", ts.Hours, ts.Minutes);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// Only sets the flag and leaves the label to OnScrollComplete. With an empty list the flag
        /// stays down and the rotation pauses.
        /// </summary>
        private void OnAdTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (_adList.Count <= 0)
                {
                    return;
                }

                _adTimeUp = true;                
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// An empty URL means the current ad has no target; otherwise the link opens in a new tab
        /// through the main window controller.
        /// </summary>
        private void OnLinkLabelClick(object sender, EventArgs e)
        {
            try
            {
                if (string.Empty == _toolStripLinkLabel.LinkUrl)
                {
                    return;
                }

                AppCommandArgs args = new AppCommandArgs();
                args.AddData("url", _toolStripLinkLabel.LinkUrl);
                AppCommand cmd = new AppCommand(this,ClientCommandIDs.OpenUrlInNewTab, args);
                _mainWindowController.Send(cmd);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// A left click cycles the zoom from 100% to 125%, then to 150%, then back to 100%. Any
        /// other level, such as one set from the slider, returns to 100%.
        /// </summary>
        private void OnZoomClick(object sender, EventArgs e)
        {
            try
            {
                AppCommand noticeCmd  = new AppCommand(this, ClientCommandIDs.GetZoomLevel, AppCommandArgs.Empty);
                _mainWindowController.Send(noticeCmd);

                float level = (float)noticeCmd.GetData("value");

                if (1 == level)
                {
                    level = 1.25f;
                }
                else if (1.25 == level)
                {
                    level = 1.5f;
                }
                else if (1.5 == level)
                {
                    level = 1f;
                }
                else
                {
                    level = 1f;
                }

                AppCommandArgs args = new AppCommandArgs();
                args.AddData("value", level);
                AppCommand updateCmd = new AppCommand(this, ClientCommandIDs.UpdateZoomLevel, args);
                _mainWindowController.Send(updateCmd);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// The right button opens the slider menu; the left button is handled by the Click event.
        /// </summary>
        private void OnZoomMouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (MouseButtons.Right == e.Button)
                {
                    CreateZoomMenu();
                }
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// hide zoom menu
        /// </summary>
        private System.Windows.Forms.Form _zoomMenu = null;
        /// <summary>
        /// Deactivate handler of the zoom menu form. Closing the form and dropping the reference
        /// when focus leaves lets CreateZoomMenu build a fresh one next time.
        /// </summary>
        private void OnMenuLeave(object sender, EventArgs e)
        {
            try
            {
                _zoomMenu.Close();
                _zoomMenu = null;
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        private void OnZoomMouseLeave(object sender, EventArgs e)
        {
            try
            {
                _toolTip.RemoveAll();
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }
        /// <summary>
        /// Shows the usage hint 30 pixels above the strip, aligned with the button's left edge;
        /// OnZoomMouseLeave removes it.
        /// </summary>
        private void OnZoomMouseEnter(object sender, EventArgs e)
        {
            try
            {
                IToolStripButton button = (IToolStripButton)sender;
                _toolTip.Show("左击：选择缩放比例\n右击：打开缩放菜单", _mainStatusBar, button.Bounds.X, -30);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        private void OnStripErrorMouseLeave(object sender, EventArgs e)
        {
            try
            {
				_toolStripError.Image = ResUtil.GetImage(ResEnum.ResCommonIcon, "error");
                _toolTip.RemoveAll();
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }

        /// <summary>
        /// Swaps in the hover variant of the error icon and shows a tooltip above it;
        /// OnStripErrorMouseLeave restores the plain icon.
        /// </summary>
        private void OnStripErrorMouseEnter(object sender, EventArgs e)
        {
            try
            {
				_toolStripError.Image = ResUtil.GetImage(ResEnum.ResCommonIcon, "error_h");

                IToolStripLabel label = (IToolStripLabel)sender;
                _toolTip.Show("脚本错误", _mainStatusBar, label.Bounds.X, -30);
            }
            catch (Exception exp)
            {
                BrinovikTrace.Error(exp.ToString());
            }
        }        
        #region inner methods
        /// <summary>
        /// Creates every strip item through the UI factory and wires its events. The error icon,
        /// progress bar and timer start hidden and appear only when their state calls for them.
        /// </summary>
        private void InitComponent()
        {
            _mainStatusBar = _iUIFactory.CreateStatusStrip("status-bar1");
            _toolStripError = _iUIFactory.CreateToolStripStatusLabel("scrip-error");
            _toolStripDoc = _iUIFactory.CreateToolStripStatusLabel("");
			_toolStripTimer = _iUIFactory.CreateToolStripStatusLabel("");

            _toolStripProgressBar = _iUIFactory.CreateStatusProcgressBar("");
            _toolStripLinkLabel = _iUIFactory.CreateStatusLinkedLabel("");

            _toolStripZoom = _iUIFactory.CreateToolStripButton("zoom");            

            _mainStatusBar.ShowItemToolTips = true;            

            _toolStripError.MouseEnter += new EventHandler(OnStripErrorMouseEnter);
            _toolStripError.MouseLeave += new EventHandler(OnStripErrorMouseLeave);

            _toolStripError.Image = ResUtil.GetImage(ResEnum.ResCommonIcon, "error");
            _toolStripError.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _toolStripError.Visible = false;
            _toolStripError.Click += new EventHandler(OnScripErrorClick); 

			_toolStripDoc.Text = string.Empty;
			_toolStripDoc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// Spring gives the text label the width left over by the other items, and ExchangeText
			// uses that width to limit the text.
			_toolStripDoc.Spring = true;

			_toolStripLinkLabel.ScrollSpeed = 90;
			_toolStripLinkLabel.AlwaysScroll = false;
			// OnScrollComplete is the only place where the shown ad changes.
			_toolStripLinkLabel.ScrollComplete += this.OnScrollComplete;

            _toolStripProgressBar.Visible = false;
            // With a Maximum of 10000, SetProgress rescales whatever range the events report into
            // fine steps.
            _toolStripProgressBar.Maximum = 10000;
			_toolStripProgressBar.Value = 40;            
            _toolStripProgressBar.Style = ProgressBarStyle.Continuous;            

			_toolStripTimer.Text = "00:00";
            _toolStripLinkLabel.LinkClicked += new StatusLinkedLabelEventHandler(OnLinkLabelClick);
            _toolStripTimer.Visible = false;

            _toolStripZoom.AutoToolTip = false;
            _toolStripZoom.Alignment = ToolStripItemAlignment.Right;
            _toolStripZoom.Item.Width = 74;
            _toolStripZoom.Item.AutoSize = false;
            _toolStripZoom.Text = "100%";

            _toolStripZoom.InitBusinessState("normal");
            _toolStripZoom.BusinessState = "normal";
            _toolStripZoom.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

            _toolStripZoom.Click += new EventHandler(OnZoomClick);
            _toolStripZoom.MouseUp += new MouseEventHandler(OnZoomMouseUp);            
            _toolStripZoom.MouseEnter += new EventHandler(OnZoomMouseEnter);
            _toolStripZoom.MouseLeave += new EventHandler(OnZoomMouseLeave);          
        }

        /// <summary>
        /// Fetches the ads synchronously through the client controller and hands the filled command
        /// to GetStatusBarAdListComplete.
        /// </summary>
        private void GetAdList()
        {
            _adList.Clear();
            AppCommand cmd = new AppCommand(this, ClientCommandIDs.StatusBarAdvGetList, AppCommandArgs.Empty);
            _clientController.Send(cmd);
            GetStatusBarAdListComplete(cmd);
        }

        /// <summary>
        /// Copies the returned ads into _adList. When there is at least one, the timer starts with
        /// a 1 ms interval so the first ad is due almost at once. The index becomes -1 so that the
        /// next advance in OnScrollComplete shows entry 0.
        /// </summary>
        private void GetStatusBarAdListComplete(AppCommand cmd)
        {
            List<StatusBarAdInfo> list = (List<StatusBarAdInfo>)cmd.GetData("statusbarlist");
            foreach (StatusBarAdInfo item in list)
            {
                _adList.Add(item);
            }
            
            if (_adList.Count > 0)
            {
                _adTimer.Start();
                _adTimer.Interval = 1;
            }
            _advertismentIndex = -1;
        }

        private void SetStatusText(string doc)
        {
            string text = ExchangeText(doc);
			_toolStripDoc.Text = text;
        }

        /// <summary>
        /// Fits the text to the label by its byte count in Encoding.Default. The limit is the label
        /// width divided by 8, so a 160-pixel label allows 20 bytes, and longer text is cut to that
        /// many bytes with "..." appended.
        /// </summary>
        private string ExchangeText(string text)
        {
            int maxLength = _toolStripDoc.Width / 8;
            byte[] buf = Encoding.Default.GetBytes(text);
            byte[] buf2 = new byte[maxLength];
            if (buf.Length > maxLength)
            {
                for (int i = 0; i < maxLength; ++i)
                {
                    buf2[i] = buf[i];
                }
                return Encoding.Default.GetString(buf2) + "...";
            }
            else
            {
                return Encoding.Default.GetString(buf);
            }
        }

        /// <summary>
        /// Shows the bar only for a progress strictly between 0 and max; 0, a non-positive max or
        /// reaching max hides it. Inside that range the value is scaled to the bar's 10000 steps,
        /// so 30 of 120 gives 2500.
        /// </summary>
        private void SetProgress(int current, int max)
        {
            if (current <= 0 || max <= 0 || current >= max)
            {
                _toolStripProgressBar.Visible = false;
                return;
            }

            _toolStripProgressBar.Visible = true;
            if (current >= max)
            {
                _toolStripProgressBar.Value = _toolStripProgressBar.Maximum;
            }
            else
            {
                _toolStripProgressBar.Value = (int)((float)current * (float)_toolStripProgressBar.Maximum / (float)max);
            }
        }

        private void SetAdContent(string title, string url)
        {
			_toolStripLinkLabel.Text = title;
			_toolStripLinkLabel.Tag = url;
        }

        /// <summary>
        /// Builds a borderless popup form at the cursor, shifted up by its 160-pixel height. It
        /// holds a vertical slider from 25 to 500 percent set to the current zoom, plus three fixed
        /// labels. Only one menu exists at a time, and OnMenuLeave closes it when it loses focus.
        /// </summary>
        private void CreateZoomMenu()
        {
            if (null != _zoomMenu)
            {
                return;
            }
            AppCommand noticeCmd = new AppCommand(this, ClientCommandIDs.GetZoomLevel, AppCommandArgs.Empty);
            _mainWindowController.Send(noticeCmd);

            float level = (float)noticeCmd.GetData("value");

            _zoomMenu = new System.Windows.Forms.Form();
            _zoomMenu.AutoSize = false;
            _zoomMenu.StartPosition = FormStartPosition.Manual;
            _zoomMenu.FormBorderStyle = FormBorderStyle.None;
            _zoomMenu.Size = new System.Drawing.Size(75, 160);
            _zoomMenu.MinimumSize = new System.Drawing.Size(60, 160);
            _zoomMenu.Location = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y - 160);
            _zoomMenu.Deactivate += new EventHandler(OnMenuLeave);
            _zoomMenu.ShowInTaskbar = false;

            TrackBar tb = new TrackBar();
            tb.TabStop = false;
            tb.Size = new System.Drawing.Size(45, 160);
            tb.Orientation = Orientation.Vertical;
            tb.Maximum = 500;
            tb.Minimum = 25;
            // The level is a factor, so 1.5 puts the slider at 150.
            float intLevel = level * 100;
            tb.Value = (int)intLevel;
            tb.TickFrequency = 100;
            tb.TickStyle = System.Windows.Forms.TickStyle.Both;

            Label lab500 = new Label();
            lab500.Text = "500%";
            lab500.Location = new Point(46, 7);

            Label lab100 = new Label();
            lab100.Text = "100%";
            lab100.Location = new Point(46, 113);
			lab100.ForeColor = Color.Red;

            Label lab25 = new Label();
            lab25.Text = "25%";
            lab25.Location = new Point(46, 140);

            tb.ValueChanged += new EventHandler(OnTrackValueChanged);
            _zoomMenu.Controls.Add(tb);
            _zoomMenu.Controls.Add(lab500);
            _zoomMenu.Controls.Add(lab100);
            _zoomMenu.Controls.Add(lab25);
            _zoomMenu.Show();
            _zoomMenu.Activate();
        }

		/// <summary>
		/// Registers one StatusBarEvent with the main window controller for document, status text,
		/// progress, script error and zoom events. The same handler is registered with the client
		/// controller for ad and dial updates, passing ClientStaticDefine.UiControl.
		/// </summary>
		private void RegisterEvn()
		{
			_handler = new StatusBarEvent(this);
			_mainWindowController.RegisterEventSyncHandler(
				new uint[]{ApplicationDefine.Event_DocumentChange,
					ApplicationDefine.Event_StatusBarTextChanged,
					ApplicationDefine.Event_LoadingProgressChange,
					ApplicationDefine.Event_ProtocolError,
					ApplicationDefine.Event_ZoomLevelChange},
				_handler);

			_clientController.RegisterEventUIHandler(
				new uint[] { ClientCommandIDs.UpdateAd,
				ClientCommandIDs.UpdateDial}, _handler, ClientStaticDefine.UiControl);
		}
        #endregion

        #region IDispose membeer
        /// <summary>
        /// Unregisters the event handler from the client controller and disposes the tools
        /// provider.
        /// </summary>
        public void Dispose()
        {
            _clientController.UnregisterEventHandler(_handler);
            _provider.Dispose();
        }
        #endregion
    }
}
