/*
 * Shows a modal, read-only properties dialog for one history entry. The constructor receives the
 * title, three timestamps and the link, creates a caption control and a value control for each
 * through the UI factory, and fills captions from localized resources and values from the
 * arguments. It then wires the OK button and calls CreateDlg, which attaches the controls and sets
 * the window's caption, position, default buttons and read-only fields. Nothing shown in the
 * dialog is read back, and the OK button only closes it.
 */
using System;
using VelleRa.Base;
using SolsaVio;

namespace SyneVex
{
    internal class HistoryProperty
    {
        private ICompactWindow _hisPropertyDlg;

        /// <summary>
        /// 标题名标签
        /// </summary>
        private ILabel _labTitle;

        /// <summary>
        /// 标题名
        /// </summary>
        private ITextBox _txtTitleValue;

        /// <summary>
        /// 创建时间标签
        /// </summary>
        private ILabel _labCreateTime;

        private ILabel _labCreateTimeValue;

        /// <summary>
        /// 上次访问时间标签
        /// </summary>
        private ILabel _labLastVisitedTime;

        /// <summary>
        /// 上次访问时间
        /// </summary>
        private ILabel _labLastVisitedTimeValue;

        /// <summary>
        /// 上次更新时间
        /// </summary>
        private ILabel _labUpdateTime;

        private ILabel _labUpdateTimeValue;

        /// <summary>
        /// 网址
        /// </summary>
        private ILabel _labLink;

        private ITextBox _txtLinkValue;

        /// <summary>
        /// 确认按钮
        /// </summary>
        private IButton _btnHistoryOK;

        /// <summary>
        /// 构造函数
        /// </summary>
        internal HistoryProperty(IUIFactory iUIFactory, string title, DateTime createTime, DateTime lastVisitedTime, DateTime updateTime, string link)
        {
            // Every control is looked up by a string name in the factory; no size or position is
            // set anywhere in this class.
            this._hisPropertyDlg = iUIFactory.CreateCompactWindow("compact-history-property");

            this._labTitle = iUIFactory.CreateLabel("label-title");
            this._txtTitleValue = iUIFactory.CreateTextBox("textbox-title-value");

            this._labCreateTime = iUIFactory.CreateLabel("label-createtime");
            this._labCreateTimeValue = iUIFactory.CreateLabel("label-createtime-value");

            this._labLastVisitedTime = iUIFactory.CreateLabel("label-lastvisitedtime");
            this._labLastVisitedTimeValue = iUIFactory.CreateLabel("label-lastvisitedtime-value");

            this._labUpdateTime = iUIFactory.CreateLabel("label-updatetime");
            this._labUpdateTimeValue = iUIFactory.CreateLabel("label-updatetime-value");

            this._labLink = iUIFactory.CreateLabel("label-link");
            this._txtLinkValue = iUIFactory.CreateTextBox("textbox-link-value");

            _btnHistoryOK = iUIFactory.CreateButton("button-history-ok");

            this._labTitle.Text = ResUtil.GetString(ResEnum.SyneVex, "History_Property_Title");
            this._txtTitleValue.Text = title;

            this._labCreateTime.Text = ResUtil.GetString(ResEnum.SyneVex, "History_Property_CreateTime");
            // All three dates use the same 24-hour format with seconds, and a default DateTime
            // argument renders as 0001-01-01 00:00:00.
            this._labCreateTimeValue.Text = createTime.ToString("yyyy-MM-dd HH:mm:ss");

            this._labLastVisitedTime.Text = ResUtil.GetString(ResEnum.SyneVex, "History_Property_LastVisitTime");
            this._labLastVisitedTimeValue.Text = lastVisitedTime.ToString("yyyy-MM-dd HH:mm:ss");

            this._labUpdateTime.Text = ResUtil.GetString(ResEnum.SyneVex, "History_Property_UpdateTime");
            this._labUpdateTimeValue.Text = updateTime.ToString("yyyy-MM-dd HH:mm:ss");

            this._labLink.Text = ResUtil.GetString(ResEnum.SyneVex, "History_Property_Link");
            this._txtLinkValue.Text = link;

            this._btnHistoryOK.Text = ResUtil.GetString(ResEnum.SyneVex, "History_ButtonOK");

            // Only OK gets a handler; no other close route needs one because the dialog saves
            // nothing.
            this._btnHistoryOK.Click += this.OnBtnHistoryOKClick;

            this.CreateDlg();
        }

        /// <summary>
        /// No owner window is passed, so the dialog is modal without a parent and is placed through
        /// the CenterScreen start position set in CreateDlg.
        /// </summary>
        internal void ShowDialog()
        {
            this._hisPropertyDlg.ShowDialog();
        }

        private void OnBtnHistoryOKClick(object sender, EventArgs e)
        {
            try
            {
                // A failing Close is logged and swallowed, so the exception does not leave the
                // click event.
                this._hisPropertyDlg.Close();
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        private void CreateDlg()
        {
            // Children are added in caption/value pairs, in the same order the constructor created
            // them, before the theme and window settings are applied.
            _hisPropertyDlg.AddChild(this._labTitle);
            _hisPropertyDlg.AddChild(this._txtTitleValue);

            this._hisPropertyDlg.AddChild(this._labCreateTime);
            this._hisPropertyDlg.AddChild(this._labCreateTimeValue);

            this._hisPropertyDlg.AddChild(this._labLastVisitedTime);
            this._hisPropertyDlg.AddChild(this._labLastVisitedTimeValue);

            this._hisPropertyDlg.AddChild(this._labUpdateTime);
            this._hisPropertyDlg.AddChild(this._labUpdateTimeValue);

            this._hisPropertyDlg.AddChild(this._labLink);
            this._hisPropertyDlg.AddChild(this._txtLinkValue);

            this._hisPropertyDlg.AddChild(_btnHistoryOK);

            this._hisPropertyDlg.SetTheme();

            _hisPropertyDlg.Text = ResUtil.GetString(ResEnum.SyneVex, "Favorite_Property");

            this._hisPropertyDlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            // Registering OK as both the cancel and the accept button sends either default action
            // through OnBtnHistoryOKClick.
            this._hisPropertyDlg.CancelButton = _btnHistoryOK;
            _hisPropertyDlg.AcceptButton = _btnHistoryOK;

            // Title and link use text boxes, unlike the dates, but are made read-only and
            // borderless so they look like the labels beside them while the user cannot change the
            // values.
            this._txtLinkValue.ReadOnly = true;
            this._txtLinkValue.BorderStyle = System.Windows.Forms.BorderStyle.None;

            this._txtTitleValue.ReadOnly = true;
            this._txtTitleValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
        }
    }
}
