/*
 * Shows a list of notification windows one at a time near the bottom-right corner of the primary
 * screen's working area, sliding each one up from the bottom edge. Show takes the entry at
 * _adIndex and builds either a link-label window or a web-browser window, depending on ItemType.
 * InitializeFading then places the window and starts a 5 ms timer that lifts it one pixel per tick
 * until it reaches its resting height. When the entry's LastTime is nonzero, a second timer
 * advances _adIndex and replaces the window with the next entry. Once the index passes the end of
 * the list, Show raises ShowComplete. Both timers hand their work to the window's thread through
 * BeginInvoke when it is needed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Drawing;
using VelleRa.Common;
using SolsaVio;
using VelleRa.Base;
using Brinovik.Platform.Share.GaldeVel;

namespace VelleRa
{
    internal class MessageWndCtrlr
    {
        private PrimaryController _clientController;
        private IUIFactory _iUIFactory;
        private ICompactWindow _messageWnd;
        private IPanel _panel;
        private IExtWebBrowser _webBrowser;
        private ILinkLabel _lnkLbl;
        private List<IconTrayADInfo> _adList;
        private IconTrayADInfo _info;
        /// <summary>
        /// Position in _adList of the entry being shown. Only OnTimerNextElapsed advances it.
        /// </summary>
        private int _adIndex = 0;
        /// <summary>
        /// Pixel gaps kept between the window and the right and bottom edges of the working area.
        /// </summary>
        private const int WindowRightMargin = 16;
        private const int WindowBottomMargin = 2;
        /// <summary>
        /// MaxValue means no hide deadline until InitializeFading or OnDocumentCompleted sets one.
        /// </summary>
        private DateTime _hideTime = DateTime.MaxValue;
        private System.Timers.Timer _timerShow;
        private System.Timers.Timer _timerNext;

        private delegate void FadeDelegate();
        private delegate void ShowMessageWndDelegate();
        private delegate void NextMessageWndDelegate();
        public event EventHandler ShowComplete;
        /// <summary>
        /// _terminalPos is the Y the window slides up to and _currentPos is the Y it is placed at
        /// next. InitializeFading overwrites both before any slide begins.
        /// </summary>
        private int _terminalPos = 800;
        private int _currentPos = 799;


        public MessageWndCtrlr(PrimaryController clientController, IUIFactory iUiFactory, List<IconTrayADInfo> list)
        {
            _clientController = clientController;
            _iUIFactory = iUiFactory;
            _adList = list;
        }

        /// <summary>
        /// Wraps a single message in a one-entry list with ItemType 10, so Show takes the
        /// client-text path and a click on the label opens path through
        /// CommonMethodsDefine.OpenFile.
        /// </summary>
        public MessageWndCtrlr(PrimaryController clientController, IUIFactory iUiFactory, string msg,string path)
        {
            _clientController = clientController;
            _iUIFactory = iUiFactory;
            List<IconTrayADInfo> list = new List<IconTrayADInfo>();
            IconTrayADInfo info = new IconTrayADInfo();
            info.Text = msg;
            info.Title = "信息";
            info.ItemType = 10;
            info.TargetUrl = path;
            list.Add(info);
            _adList = list;
        }

        /// <summary>
        /// Example: with two entries, index 0 is shown first and the advance timer later shows
        /// index 1. When the index reaches 2, it equals Count and ShowComplete is raised instead.
        /// </summary>
        public void Show()
        {
            if (_adList.Count > _adIndex)
            {
                _info = _adList[_adIndex];
                switch (_info.ItemType)
                {
                    case 0:
                        CreateTextWindow();
                        InitTextContent();
                        break;
                    case 1:
                        CreateBowserWindow();                       
                        InitBowserContent();
                        break;
                    case 10:
                        CreateTextWindow();
                        InitClientTextContent();
                        break;
                    default:
                        break;
                }
                InitializeFading();
                return;
            }
            if (ShowComplete != null)
            {
                ShowComplete(this, EventArgs.Empty);
            }

        }

        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, so Fade is posted to the
        /// window's thread before it touches the window. A null window means it was already closed,
        /// and the tick does nothing.
        /// </summary>
        private void OnTimerShowElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (_messageWnd == null)
                    return;
                if (_messageWnd.InvokeRequired)
                {
                    ShowMessageWndDelegate dlgt = new ShowMessageWndDelegate(Fade);
                    _messageWnd.BeginInvoke(dlgt);
                }
                else
                {
                    Fade();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Restarts the hide deadline, counting LastTime seconds from the moment the page
                // finishes loading.
                _hideTime = DateTime.Now.AddSeconds(_info.LastTime);
            }
            catch(Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }


        private void OnClientTextClick(object sender,EventArgs e)
        {
            try
            {
                // Tag holds the entry's TargetUrl, which InitClientTextContent stores. An empty or
                // null value makes the click do nothing.
                string url =(string) ((ILinkLabel)sender).Tag;
                if (string.IsNullOrEmpty(url))
                {
                    return;
                }
                CommonMethodsDefine.OpenFile(url);
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void OnLnkLblClick(object sender, EventArgs e)
        {
            try
            {
                // Tag holds the TargetUrl stored by InitTextContent, which is opened in the main
                // window rather than as a file.
                string url = (string)((ILinkLabel)sender).Tag;
                if (string.IsNullOrEmpty(url))
                {
                    return;
                }
                VelleRaCtrlr.Instance.OpenMainWindow(url);
            }
            catch(Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
        
        private void OnTimerNextElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // The index is advanced before ShowNext runs, so the following Show call picks the
                // next entry. The spent timer is disposed here because InitializeFading creates a
                // new one for each entry that needs it.
                _adIndex++;
                _timerNext.Stop();
                _timerNext.Dispose();
                _timerNext = null;
                if (_messageWnd.InvokeRequired)
                {
                    NextMessageWndDelegate dlgt = new NextMessageWndDelegate(ShowNext);
                    _messageWnd.BeginInvoke(dlgt);
                }
                else
                {
                    ShowNext();
                }
            }
            catch(Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Each slide tick either closes the window once the deadline has passed or moves it one
        /// more pixel upward.
        /// </summary>
        private void Fade()
        {
            DateTime now = DateTime.Now;
            if (now > _hideTime)
            {
                HidingWindow();
            }
            else
            {
                ShowingWindow();
            }      
        }

        /// <summary>
        /// Closes the current window before Show creates the replacement in the same _messageWnd
        /// field.
        /// </summary>
        private void ShowNext()
        {
            HidingWindow();
            Show();
        }

        private void CreateBowserWindow()
        {
            // The window starts hidden, outside the taskbar, and positioned manually, so
            // InitializeFading controls where it first appears.
            _messageWnd =  _iUIFactory.CreateCompactWindow("compact-win-msg");
            _panel = _iUIFactory.CreatePanel("panel-panel");
            _webBrowser = _iUIFactory.CreateExtWebBrowser("webbrowser");
            _webBrowser.ScrollBarsEnabled = false;
            _webBrowser.Attach(_panel);
            _messageWnd.AddChild(_panel);
            _messageWnd.ShowInTaskbar = false;
            _messageWnd.StartPosition = FormStartPosition.Manual;
            _messageWnd.TopMost = true;
            _messageWnd.Hide();
            _messageWnd.SetTheme();
        }

        private void CreateTextWindow()
        {
            _messageWnd = _iUIFactory.CreateCompactWindow("compact-win-msg");
            _lnkLbl = _iUIFactory.CreateLinkLabel("linklabel");
            _messageWnd.AddChild(_lnkLbl);
            _messageWnd.ShowInTaskbar = false;
            _messageWnd.StartPosition = FormStartPosition.Manual;
            _messageWnd.TopMost = true;
            _messageWnd.Hide();
            _messageWnd.SetTheme();
        }

        private void InitClientTextContent()
        {
            _messageWnd.Text = _info.Title;
            _lnkLbl.Text = _info.Text;
            _lnkLbl.Tag = _info.TargetUrl;
            _lnkLbl.Click += new EventHandler(OnClientTextClick);
        }

        private void InitTextContent()
        {
            _messageWnd.Text = _info.Title;
            _lnkLbl.Text = _info.Text;
            _lnkLbl.Tag = _info.TargetUrl;
            _lnkLbl.Click += new EventHandler(OnLnkLblClick);
        }

        private void InitBowserContent()
        {
             _messageWnd.Text = _info.Title;
             _messageWnd.Icon = _info.Icon;
            // Sizes the client area from the entry, and InitializeFading later sets the outer
            // Width and Height from the same values.
            _messageWnd.ClientSize = new Size(_info.Width,_info.Height);
             _webBrowser.Navigate(_info.TargetUrl);
        }


        /// <summary>
        /// Example: a working area with Right 1920 and Bottom 1040 and a 300 by 200 window gives X
        /// = 1920 - 316 = 1604 and a resting Y of 1040 - 202 = 838. The window starts at Y 1040,
        /// just below the working area, and rises one pixel per 5 ms tick. With LastTime 0, no
        /// advance timer is created and the hide deadline is the current time, so the first tick
        /// after it closes the window.
        /// </summary>
        private void InitializeFading()
        {
            if(_info.LastTime!=0)
            {
                // LastTime is in seconds and Interval is in milliseconds.
                int time = _info.LastTime*1000;
                _timerNext = new System.Timers.Timer();
                _timerNext.Interval = time;
                _timerNext.Elapsed +=new System.Timers.ElapsedEventHandler(OnTimerNextElapsed);
                _timerNext.Start();
            }
            _messageWnd.Width = _info.Width;
            _messageWnd.Height = _info.Height;
            Rectangle workingRect = Screen.PrimaryScreen.WorkingArea;
            Point screenPt = new Point(workingRect.Right, workingRect.Bottom);

            screenPt.X -= _messageWnd.Width + WindowRightMargin;
            screenPt.Y -= _messageWnd.Height + WindowBottomMargin;
            _messageWnd.Location = new Point(screenPt.X, workingRect.Bottom);
            _terminalPos = screenPt.Y;
            _currentPos = workingRect.Bottom;
            _messageWnd.Show();
            _messageWnd.BringToFront();
            _messageWnd.Location = new Point(screenPt.X, workingRect.Bottom);
            _hideTime = DateTime.Now.AddSeconds(_info.LastTime);
            _timerShow = new System.Timers.Timer();
            _timerShow.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerShowElapsed);
            _timerShow.Interval = 5;
            _timerShow.Start();
        }
  
        private void ShowingWindow()
        {
            if (_timerShow == null || _messageWnd == null)
                return;

            // _currentPos is used and then decremented. In the example it places Y 1040 down to
            // 838, and when it reaches 837 the slide timer is stopped and released.
            if(_currentPos < _terminalPos)
            {
                _timerShow.Stop();
                _timerShow.Dispose();
                _timerShow = null;
                return;
            }                          
            _messageWnd.Location = new Point(_messageWnd.Location.X, _currentPos--);
        }
        /// <summary>
        /// The null check lets the window be closed more than once without error. The null it
        /// leaves behind also makes later slide ticks return early.
        /// </summary>
        private void HidingWindow()
        {
            if (_messageWnd == null)
                return;
            _messageWnd.Close();
            _messageWnd.Dispose();
            _messageWnd = null;
        }
    }
}
