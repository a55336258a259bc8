using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using SolsaVio;

namespace VelleRa.Common
{
    /// <summary>
    /// 扩展片主操作界面接口
    /// </summary>
    public interface IExtensionHost
    {
        #region Methods
        /// <summary>
        /// 加载配置文件
        /// </summary>
        /// <param name="guid">片guid值</param>
        Stream LoadConfig(string guid);

        /// <summary>
        /// 保存配置文件
        /// </summary>
        /// <param name="guid">片guid值</param>
        Stream SaveConfig(string guid);

        /// <summary>
        /// 取得内部接口
        /// </summary>
        /// <param name="guid"></param>
        object QueryInterface(string guid);
        #endregion

        #region Properties
        /// <summary>
        /// 主界面版本
        /// </summary>
        String Version { get;}
        #endregion

        #region Events
        /// <summary>
        /// 退出事件
        /// </summary>
        event EventHandler Quit;

        /// <summary>
        /// 登录事件
        /// </summary>
        event EventHandler Login;

        /// <summary>
        /// 注销事件
        /// </summary>
        event EventHandler Logout;
        #endregion
    }

    /// <summary>
    /// 扩展片抽象类接口
    /// </summary>
    public interface IExtensionItem
    {
        #region Properties
        /// <summary>
        /// GUID
        /// </summary>
        String Guid { get;}

        /// <summary>
        /// 名称
        /// </summary>
        String Name { get; }

        /// <summary>
        /// 描述
        /// </summary>
        String Description { get; }

        /// <summary>
        /// 路径
        /// </summary>
        String Path { get; }

        /// <summary>
        /// 工具提示
        /// </summary>
        String ToolTip { get;}

        /// <summary>
        /// 是否可以单击
        /// </summary>
        bool Enable { get; }

        /// <summary>
        /// 图片
        /// </summary>
        Image Image { get; }
        #endregion

        #region Event
        /// <summary>
        /// 界面更新事件
        /// </summary>
        event EventHandler UpdateUI;
        #endregion
    }

    /// <summary>
    /// 扩展标签片接口
    /// </summary>
    public interface IExtensionLabelItem : IExtensionItem
    {
        #region Properties
        /// <summary>
        /// 显示的文本
        /// </summary>
        String LabelText { get; }

        /// <summary>
        /// 链接路径
        /// </summary>
        String LinkUrl { get; }

        /// <summary>
        /// 标签类型
        /// </summary>
        ExtensionLabelType LabelType { get; }

        /// <summary>
        /// 下拉菜单
        /// </summary>
        List<IExtensionMenuItem> DropDownMenu { get; }
        #endregion

        #region Methods
        /// <summary>
        /// 单击处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnClick(object sender, EventArgs e);
        #endregion
    }

    /// <summary>
    /// 扩展菜单片接口
    /// </summary>
    public interface IExtensionMenuItem : IExtensionItem
    {
        #region Properties
        /// <summary>
        /// 显示的文本
        /// </summary>
        String MenuText { get; }

        /// <summary>
        /// 显示的快捷键提示
        /// </summary>
        String ShortcutKeyDisplayString { get; }
        
        /// <summary>
        /// 显示快捷键 System.Windows.Forms.Keys
        /// </summary>
        System.Windows.Forms.Keys ShortcutKeys { get; }

        /// <summary>
        /// 菜单类型
        /// </summary>
        ExtensionMenuType MenuType { get; }

        /// <summary>
        /// 下拉菜单
        /// </summary>
        List<IExtensionMenuItem> DropDownMenu { get; }

        /// <summary>
        /// 父菜单
        /// </summary>
        IExtensionMenuItem Parent { get; set; }

        /// <summary>
        /// 是否已被选中
        /// </summary>
        bool Checked { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// 单击处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnClick(object sender, EventArgs e);

        /// <summary>
        /// Handles a change of the Checked state. Like OnClick, its (object, EventArgs) signature
        /// matches System.EventHandler, so it can be subscribed directly to a WinForms menu item's
        /// CheckedChanged event.
        /// </summary>
        void OnCheckedChanged(object sender, EventArgs e);
        #endregion
    }

    /// <summary>
    /// 扩展片元数据接口
    /// </summary>
    public interface IExtensionMeta
    {
        #region Properties
        /// <summary>
        /// 扩展状态标签，可为null
        /// </summary>
        List<IExtensionLabelItem> StatusLabels { get; }

        /// <summary>
        /// 侧栏标签，可为null
        /// </summary>
        List<IExtensionSideTabPage> SideTabPages { get; }

        /// <summary>
        /// 右键菜单，可为null
        /// </summary>
        List<IExtensionMenuItem> ContextMenus { get; }

        /// <summary>
        /// 主菜单，可为null
        /// </summary>
        List<IExtensionMenuItem> MainMenus { get; }

        /// <summary>
        /// 工具栏，可为null
        /// </summary>
        List<IExtensionToolButton> ToolButtons { get; }
        #endregion
    }

    /// <summary>
    /// 自定义标签片接口
    /// </summary>
    public interface IExtensionSideTabPage : IExtensionItem
    {
        #region Properties
        /// <summary>
        /// 标签文本
        /// </summary>
        String Title { get; set;}

        /// <summary>
        /// 标签页控件
        /// </summary>
        IControl Control { get; set;}
        #endregion
    }

    /// <summary>
    /// 扩展工具按钮接口
    /// </summary>
    public interface IExtensionToolButton : IExtensionItem
    {
        #region Properties
        /// <summary>
        /// 显示的文本
        /// </summary>
        String ButtonText { get; }

        /// <summary>
        /// 按钮类型
        /// </summary>
        ExtensionButtonType ButtonType { get; }

        /// <summary>
        /// 下拉菜单
        /// </summary>
        List<IExtensionMenuItem> DropDownMenu { get; }
        #endregion

        #region Methods
        /// <summary>
        /// 单击处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnClick(object sender, EventArgs e);
        #endregion
    }

    /// <summary>
    /// 主界面浏览器操作接口
    /// </summary>
    public interface IHostExBrowser
    {
        #region Methods
        /// <summary>
        /// 创建新的页面
        /// </summary>
        /// <param name="url"></param>
        void CreateNewPage(String url);

        /// <summary>
        /// 浏览器操作
        /// </summary>
        /// <param name="url"></param>
        void Navigate(String url);

        /// <summary>
        /// 浏览器操作
        /// </summary>
        void GoForward();

        /// <summary>
        /// 浏览器操作
        /// </summary>
        void GoBack();

        /// <summary>
        /// 浏览器操作
        /// </summary>
        void Stop();

        /// <summary>
        /// 浏览器操作
        /// </summary>
        void Refresh();

        /// <summary>
        /// 浏览器操作
        /// </summary>
        void GoHome();

        /// <summary>
        /// 全屏
        /// </summary>
        void FullScreen(bool full);
        #endregion
    }

    /// <summary>
    /// 配置自定义界面的页面
    /// </summary>
    public interface ISettingTabPage
    {
        #region Properties
        /// <summary>
        /// 控制件
        /// </summary>
        IControl SettingControl { get; }

        /// <summary>
        /// 标题
        /// </summary>
        String Title { get; }
        #endregion
    }
}
