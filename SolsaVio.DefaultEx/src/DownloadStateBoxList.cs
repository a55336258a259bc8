/*
 * Shows a scrollable list of download tasks by keeping a collection of DownloadItem objects and a
 * matching DownloadState child row for each one, in the same index order. Add appends to both,
 * RemoveAt removes from both and moves the later rows up, and Clear empties both. Selection lives
 * in _selectedIndex and _selectedItem. The SelectedIndex setter, the row click handlers and
 * RemoveAt all update it and raise the selection or click events. UpdateTheme and UpdateSchema
 * read the row colors and the five status icons from a theme adapter. Defining TRACE keeps the
 * Trace.WriteLine calls that log caught exceptions compiled in.
 */
#define TRACE

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;



namespace SolsaVio.DefaultEx
{
    /**
     * @brief 下载任务列表控件类
     */
    public class DownloadStateBoxList : Panel, IDownloadStateBoxList, IThemedControl
    {
        /// <summary>
        /// Created on first access through the Items getter. Its index i must always describe the
        /// same task as child row i in base.Controls.
        /// </summary>
        private ObjectCollection itemsCollection;
        private DownloadItem _selectedItem;
        private ThemeAdapter<DownloadTaskListTheme> _theme;
        private Image _downloadNormalIcon;
        private Image _downloadPauseIcon;
        private Image _downloadDownloadingIcon;
        private Image _downloadCompleteIcon;
        private Image _downloadFailIcon;
        /// <summary>
        /// Static, so it is shared by every instance and counts across all lists. Add
        /// post-increments it, so the first row created in the process is named DownloadState0, the
        /// next DownloadState1, and so on.
        /// </summary>
        private static int _ID;
        /// <summary>
        /// A value of -1 means that no row is selected.
        /// </summary>
        private int _selectedIndex = -1;
        /// <summary>
        /// Stays Color.Empty until UpdateSchema or the setter assigns a color. Add copies it onto
        /// each new row.
        /// </summary>
        private Color _itemBackColor = Color.Empty;
        private Color _selectedItemBackColor = Color.Empty;
        /// <summary>
        /// Fixed row height in pixels, used to place rows in Add, RemoveAt and LastLocationY.
        /// </summary>
        private int _itemHeight = 63;

        /**
         * @brief 条目选择变更事件委托对象
         */
        public event EventHandler<SelectedItemChangeEventArgs> SelectedItemChanged;

        /**
         * @brief 条目的双击消息事件
         */
        public event EventHandler<SelectedItemChangeEventArgs> ItemMouseDoubleClicked;

        /**
         * @brief 条目点击消息事件
         */
        public event EventHandler<ItemClickedEventArgs> ItemMouseClick;

        /**
         * @brief 下载正常状态时显示的图标
         */
        public Image DownloadNormalIcon
        {
            get { return this._downloadNormalIcon; }
            set { this._downloadNormalIcon = value; }
        }

        /**
         * @brief 下载暂停状态显示的图标
         */
        public Image DownloadPauseIcon
        {
            get { return this._downloadPauseIcon; }
            set { this._downloadPauseIcon = value; }
        }

        /**
         * @brief 下载中状态时显示的图标
         */
        public Image DownloadDownloadingIcon
        {
            get { return this._downloadDownloadingIcon; }
            set { this._downloadDownloadingIcon = value; }
        }

        /**
         * @brief 下载完成状态时显示的图标
         */
        public Image DownloadCompleteIcon
        {
            get { return this._downloadCompleteIcon; }
            set { this._downloadCompleteIcon = value; }
        }

        /**
         * @brief 下载失败状态时显示的图标
         */
        public Image DownloadFailIcon
        {
            get { return this._downloadFailIcon; }
            set { this._downloadFailIcon = value; }
        }


        /// <summary>
        /// AutoScroll lets rows stacked below the client area be scrolled into view. Colors and
        /// icons stay empty until UpdateTheme runs.
        /// </summary>
        public DownloadStateBoxList(string name)
        {
            this.Name = name;
            this._selectedItem = null;
            this._theme = new ThemeAdapter<DownloadTaskListTheme>("download-task-list");
            this.AutoScroll = true;
        }

        public int SelectedIndex
        {
            get { return this._selectedIndex; }
            // Both the item and the row are looked up at the same index, which relies on Items and
            // Controls staying aligned. An out-of-range value throws inside the try and is only
            // traced.
            set
            {
                try
                {
                    _selectedIndex = value;
                    // Clearing the selection turns off every row's highlight and returns early, so
                    // SelectedItemChanged is not raised for -1.
                    if (_selectedIndex == -1)
                    {
                        this._selectedItem = null;
                        // The foreach casts every child to DownloadState, so every child must be a
                        // row that Add created.
                        foreach (DownloadState downloadState in this.Controls)
                        {
                            downloadState.Selected = false;
                        }
                        return;
                    }

                    this._selectedItem = (DownloadItem) this.Items[this._selectedIndex];
                    DownloadState curDownloadState = (DownloadState) this.Controls[this._selectedIndex];

                    // For example, setting 2 on a four-row list unhighlights rows 0, 1 and 3, then
                    // highlights row 2.
                    foreach (DownloadState downloadState in this.Controls)
                    {
                        if (!Object.ReferenceEquals(curDownloadState, downloadState))
                        {
                            downloadState.Selected = false;
                        }
                    }

                    curDownloadState.Selected = true;

                    // Raised on every non-negative assignment, even when the value equals the
                    // previous index.
                    if (this.SelectedItemChanged != null)
                    {
                        this.SelectedItemChanged(this,
                            new SelectedItemChangeEventArgs(this._selectedItem, this._selectedIndex));
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                }
            }
        }

        /**
         * @brief 当前列表中包含的条目的数量
         */
        public int ItemCount
        {
            get { return this.Items.Count; }
        }

        /**
         * @brief 当前列表中包含的条目信息的集合对象
         */
        public ObjectCollection Items
        {
            // Built through CreateItemCollection on first use, so a subclass can supply its own
            // collection.
            get
            {
                if (this.itemsCollection == null)
                {
                    this.itemsCollection = this.CreateItemCollection();
                }
                return this.itemsCollection;
            }
        }

        /**
         * @brief 当前被选择的条目对象
         */
        public DownloadItem SelectedItem
        {
            // The setter only stores the field. It changes neither _selectedIndex nor any row
            // highlight.
            get { return this._selectedItem; }
            set { this._selectedItem = value; }
        }

        /**
         * @brief 下载条目的背景色
         */
        public Color ItemBackColor
        {
            get { return this._itemBackColor; }
            set { this._itemBackColor = value; }
        }

        /**
         * @brief 选中的条目的背景色
         */
        public Color SelectedItemBackColor
        {
            get { return this._selectedItemBackColor; }
            set { this._selectedItemBackColor = value; }
        }

        /**
         * @brief 添加条目
         * @param item 条目
         */
        public void Add(DownloadItem item)
        {
            // Any exception during construction is traced and swallowed. The item is then not
            // added.
            try
            {
                DownloadState state = new DownloadState(this);
                state.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                // The row is as wide as the client area, and its anchor stretches it when the list
                // is resized.
                state.Size = new Size(this.ClientSize.Width, this._itemHeight);
                // Stacks the new row directly under the last one. With rows at Y 0 and 63, the new
                // row goes to 126.
                state.Location = new Point(0, this.LastLocationY);
                state.Name = string.Format("DownloadState{0}", _ID++);

                // Row clicks are routed to this list's handlers, which turn them into selection
                // changes and public events.
                state.ItemMouseClick += OnItemMouseClick;
                state.ItemMouseDoubleClicked += OnItemMouseDoubleClicked;

                state.Item = item;
                state.BackColor = this._itemBackColor;
                // Both collections are appended at their end, so the new item and its row get the
                // same index.
                this.Items.Add(item);
                base.Controls.Add(state);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }

        /**
         * @brief 获取指定位置向的条目对象
         * @param index 索引值
         */
        public DownloadItem GetItemAt(int index)
        {
            // Returns null for an index outside the list instead of throwing.
            if (index < 0 || index >= this.Items.Count)
            {
                return null;
            }

            return (DownloadItem) this.Items[index];
        }

        /**
         * @brief 清除指定的任务
         * @param guid 待删除的guid
         */
        public void RemoveByTaskGuid(string guid)
        {
            // A null or empty guid removes nothing.
            if (string.IsNullOrEmpty(guid))
            {
                return;
            }
            for (int i = 0; i < this.Items.Count; i++)
            {
                // Each match goes through RemoveAt, so the rows are repacked and the selection is
                // adjusted as for any removal.
                if (((DownloadItem) this.Items[i]).Guid.Equals(guid))
                {
                    this.RemoveAt(i);
                }
            }
        }

        /** @brief 移除指定的条目对象
         * @param index 索引值 
         */
        public void RemoveAt(int index)
        {
            try
            {
                // Bounds are checked against the row count, which relies on Items having the same
                // count.
                if (index < 0 || index >= base.Controls.Count)
                {
                    return;
                }

                // The removed row's Y becomes the start point for moving the rows after it up.
                int locationY = base.Controls[index].Location.Y;

                // 1. 重排控件
                for (int i = index + 1; i < base.Controls.Count; ++i)
                {
                    // Example: removing index 1 from rows at 0, 63, 126 and 189 moves row 2 to 63
                    // and row 3 to 126, with no gap left behind.
                    base.Controls[i].Location = new Point(0, locationY);
                    locationY += _itemHeight;
                }

                // 2. 移除控件
                this.Items.RemoveAt(index);
                base.Controls.RemoveAt(index);

                // 3. 检查
                if (index < this._selectedIndex || this._selectedIndex == base.Controls.Count)
                {
                    this._selectedIndex--;
                }

                if (this._selectedIndex == -1)
                {
                    this._selectedItem = null;
                }
                else
                {
                    // Re-highlights the selected row and raises SelectedItemChanged even when the
                    // selected item itself did not change, for example after a row above it was
                    // removed.
                    this._selectedItem = (DownloadItem) this.Items[_selectedIndex];
                    ((DownloadState) base.Controls[this._selectedIndex]).Selected = true;

                    if (this.SelectedItemChanged != null)
                    {
                        this.SelectedItemChanged(this,
                            new SelectedItemChangeEventArgs(this._selectedItem, this._selectedIndex));
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }

        /**
         * @brief 清除所有条目
         */
        public void Clear()
        {
            // Resets the selection without raising SelectedItemChanged.
            this.Items.Clear();
            base.Controls.Clear();
            this._selectedIndex = -1;
            this._selectedItem = null;
        }

        private void OnItemMouseDoubleClicked(object sender, MouseEventArgs e)
        {
            try
            {
                // Right-button double clicks are ignored entirely.
                if (e.Button == MouseButtons.Right)
                {
                    return;
                }

                // The position of the clicked row among the children gives the item index, because
                // rows and items share indexes.
                int index = base.Controls.IndexOf((Control) sender);
                this._selectedIndex = index;
                this._selectedItem = (DownloadItem) this.Items[index];

                // Other rows are unhighlighted, but the clicked row's own Selected flag is not set
                // here.
                foreach (DownloadState state in base.Controls)
                {
                    if (!Object.ReferenceEquals(sender, state))
                    {
                        state.Selected = false;
                    }
                }

                // The clicked row is passed as sender. SelectedItemChanged is not raised here,
                // even when the selection moved.
                if (this.ItemMouseDoubleClicked != null)
                {
                    this.ItemMouseDoubleClicked(sender,
                        new SelectedItemChangeEventArgs(this._selectedItem, this._selectedIndex));
                }
            }
            catch (Exception e2)
            {
                Trace.WriteLine(e2.ToString());
            }
        }

        private void OnItemMouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                int curSelectedIndex = this._selectedIndex;
                int index = base.Controls.IndexOf((Control) sender);

                // A click on the row that is already selected only forwards the click, with its
                // coordinates and mouse button, and does not raise SelectedItemChanged.
                if (index == curSelectedIndex)
                {
                    if (this.ItemMouseClick != null)
                    {
                        this.ItemMouseClick(sender,
                            new ItemClickedEventArgs((DownloadItem) this.Items[index], e.X, e.Y, e.Button));
                    }

                    return;
                }

                // Selection state is updated before either event fires, so handlers read the new
                // SelectedIndex.
                this._selectedIndex = index;
                this._selectedItem = (DownloadItem) this.Items[index];

                foreach (DownloadState state in base.Controls)
                {
                    if (!Object.ReferenceEquals(sender, state))
                    {
                        state.Selected = false;
                    }
                }

                // SelectedItemChanged fires before ItemMouseClick, so click handlers see the
                // selection already changed.
                if (this.SelectedItemChanged != null)
                {
                    this.SelectedItemChanged(this,
                        new SelectedItemChangeEventArgs(this._selectedItem, this._selectedIndex));
                }

                if (this.ItemMouseClick != null)
                {
                    this.ItemMouseClick(sender, new ItemClickedEventArgs((DownloadItem) this.Items[index],
                        e.X, e.Y, e.Button));
                }
            }
            catch (Exception exp)
            {
                Trace.WriteLine(exp.ToString());
            }
        }

        /**
         * @brief 获取最后一个条目相对本控件的Y轴坐标位置
         * @return 最后一个条目相对本控件的Y轴坐标位置
         */
        private int LastLocationY
        {
            get
            {
                // An empty list starts at Y 0. Otherwise the value is the bottom edge of the last
                // child, which Add treats as the lowest row.
                if (base.Controls.Count == 0)
                {
                    return 0;
                }

                return base.Controls[base.Controls.Count - 1].Location.Y + this._itemHeight;
            }
        }

        /**
         * @brief 创建集合对象实例
         * @return 条目集合对象的实例
         */
        protected ObjectCollection CreateItemCollection()
        {
            // The factory that the Items getter calls once, when it first creates the collection.
            return new ObjectCollection();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Only forwards to the base class. Row widths follow the resize through their anchors.
            base.OnSizeChanged(e);
        }

        /**
         * @brief 释放资源
         * @param disposing 是否释放
         */
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drops this control's references to the five icons before base disposal. The
                // Image objects are not disposed here.
                this._downloadNormalIcon = null;
                this._downloadPauseIcon = null;
                this._downloadDownloadingIcon = null;
                this._downloadCompleteIcon = null;
                this._downloadFailIcon = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Casts with "as". A value that is not a ContextMenu sets the base menu to null, and the
        /// getter returns null when the base menu does not implement IContextMenu.
        /// </summary>
        public new IContextMenu ContextMenu
        {
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as ContextMenu; }
        }

        public new IContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as ContextMenuStrip; }
        }

        public new IControl Parent
        {
            get { return base.Parent as IControl; }
            set { base.Parent = value as Control; }
        }

        public new IControl TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }

        /// <summary>
        /// Exposes the child ControlCollection through IList. Code inside this class uses
        /// base.Controls to get the typed collection.
        /// </summary>
        public new IList Controls
        {
            get { return base.Controls; }
        }

        /// <summary>
        /// Gives interface-based callers the underlying WinForms control.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }

        /**
         * @brief 布局文件路径
         */
        public string LayoutPath
        {
            // Read from the theme adapter created in the constructor.
            get { return this._theme.LayoutPath; }
        }

        /**
         * @brief 更新皮肤
         * @param theme 皮肤模板对象
         * @param parent 皮肤中对应的父ThemeObject对象
         */
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            // SetTheme must run first, because UpdateSchema reads the elements that it binds.
            this._theme.SetTheme(theme, parent, this);
            this.UpdateSchema();
        }

        /**
         * @brief 更新皮肤
         */
        public void UpdateSchema()
        {
            try
            {
                // Rows already added keep the BackColor they received in Add. Only rows added
                // later pick up the new item color.
                this._theme.UpdateSchema(this);

                DownloadTaskListTheme theme;
                // A value of 0 on the control's own element means "not set", so the shared Element
                // is used instead. For example, if ObjElement.ItemBgColor is 0,
                // Element.ItemBgColor is used. Each setting below falls back the same way.
                theme = this._theme.ObjElement.ItemBgColor == 0 ? this._theme.Element : this._theme.ObjElement;
                this._itemBackColor = this._theme.GetColor(theme.ItemBgColor);

                theme = this._theme.ObjElement.ItemSelectedBgColor == 0 ? this._theme.Element : this._theme.ObjElement;
                this._selectedItemBackColor = this._theme.GetColor(theme.ItemSelectedBgColor);

                // The status icons replace whatever was assigned through the public icon
                // properties.
                theme = this._theme.ObjElement.NormalImg == 0 ? this._theme.Element : this._theme.ObjElement;
                this._downloadNormalIcon = this._theme.GetImage(theme.NormalImg);

                theme = this._theme.ObjElement.PauseImg == 0 ? this._theme.Element : this._theme.ObjElement;
                this._downloadPauseIcon = this._theme.GetImage(theme.PauseImg);

                theme = this._theme.ObjElement.DownloadingImg == 0 ? this._theme.Element : this._theme.ObjElement;
                this._downloadDownloadingIcon = this._theme.GetImage(theme.DownloadingImg);

                theme = this._theme.ObjElement.CompleteImg == 0 ? this._theme.Element : this._theme.ObjElement;
                this._downloadCompleteIcon = this._theme.GetImage(theme.CompleteImg);

                theme = this._theme.ObjElement.FailImg == 0 ? this._theme.Element : this._theme.ObjElement;
                this._downloadFailIcon = this._theme.GetImage(theme.FailImg);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }
    }
}
