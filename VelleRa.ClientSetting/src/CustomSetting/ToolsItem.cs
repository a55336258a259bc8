/*
 * Defines three plain data classes for tool items in the toolbar, the side bar and the status bar,
 * each holding only an Id, Name and Type, with no logic. A static class beside them supplies fixed
 * lists of built-in tools for the same three places. Each list is built on the first read of its
 * property and cached in a static field, and later reads return that same list instance.
 */
using System;
using System.Collections.Generic;

namespace VelleRa.CustomSetting
{
    // The region directive between this attribute and the class does not change what the attribute
    // applies to, so the class below is still marked serializable.
    [Serializable()]
    # region 定义工具栏中的工具项对象 工具栏的工具项不允许自定义的
    public class ToolsItemInToolBar
    {
        /// <summary>Id 工具项的编号，唯一，不允许重复，只要由客户端来控制</summary>
        private string _id;

        /// <summary>Name 工具项的名称，这个是由类库来填写的，artificial</summary>
        private string _name;

        /// <summary>Type 工具项的类型,1 表示文本菜单，2 表示文本框，3 表示按钮，4 表示下拉列表，4~8用做保留(
        /// if you like，你也可以加上后面的三种类型，目前我做了四种类型，直接放到客户端，等以后有需求时再更改)</summary>
        private int _type;
        /// <summary>
        /// Plain get/set over _id; nothing here checks or keeps the uniqueness the field comment
        /// describes, so callers must.
        /// </summary>
        public string Id
        {
            set { _id = value; }
            get { return _id; }
        }

        /// <summary>Name get</summary>
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        /// <summary>Type get</summary>
        public int Type
        {
            // Any int is stored as given; the type codes listed on _type are not checked by this
            // setter.
            set { _type = value; }
            get { return _type; }
        }

    }
    #endregion
    // Same shape as ToolsItemInToolBar; the attribute still applies to the class across the region
    // line.
    [Serializable()]
    # region 定义 导航栏 中的工具项 用户可以进行自定义
    public class ToolsItemInSideBar
    {
        /// <summary>Id 工具项的编号，唯一，不允许重复， </summary>
        private string _id;

        /// <summary>Name 工具项的名称，这个是由用户来定义的，自定义</summary>
        private string _name;

        /// <summary>Type 工具项的类型,1 表示文本菜单，2 表示文本框，3 表示按钮，4 表示下拉列表，4~8用做保留(
        /// if you like，你也可以加上后面的三种类型，目前我做了四种类型，直接放到客户端，等以后有需求时再更改)</summary>
        private int _type;
        public string Id
        {
            set { _id = value; }
            get { return _id; }
        }

        /// <summary>Name get</summary>
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        /// <summary>Type get</summary>
        public int Type
        {
            // Stores any int; the listed type codes are a convention for callers, not checked
            // here.
            set { _type = value; }
            get { return _type; }
        }

    }
    #endregion
    // Same shape as the other two item classes; the attribute still reaches the class across the
    // region line.
    [Serializable()]
    # region 定义 状态栏最右边的 中的工具项 用户可以进行自定义
    public class ToolsItemInStatusBar
    {
        /// <summary>Id 工具项的编号，唯一，不允许重复， </summary>
        private string _id;

        /// <summary>Name 工具项的名称，这个是由用户来定义的，自定义</summary>
        private string _name;

        /// <summary>Type 工具项的类型,1 表示文本菜单，2 表示文本框，3 表示按钮，4 表示下拉列表，4~8用做保留(
        /// if you like，你也可以加上后面的三种类型，目前我做了四种类型，直接放到客户端，等以后有需求时再更改)</summary>
        private int _type;
        public string Id
        {
            set { _id = value; }
            get { return _id; }
        }

        /// <summary>Name get</summary>
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        /// <summary>Type get</summary>
        public int Type
        {
            // Stores any int unchecked, as in the other item classes.
            set { _type = value; }
            get { return _type; }
        }

    }
    #endregion
    # region 定义一个包含这几种工具项的类

    public static class ClientInsideTools
    {
        /// <summary>
        /// Each of these fields stays null until its property is first read, which fills it by
        /// calling the matching Set method.
        /// </summary>
        private static List<VelleRa.Common.ClientTools> _toolBarClientTools;
        private static List<VelleRa.Common.ClientTools> _statusBarClientTools;
        private static List<VelleRa.Common.ClientTools> _sideBarClientTools;
        public static List<VelleRa.Common.ClientTools> ToolBarClientTools
        {
            get
            {
                // Only a read that finds the field null builds the list; later reads return the
                // same list, so changes a caller makes to it are seen by every later reader.
                if (_toolBarClientTools == null)
                    SetToolBarTools();
                return _toolBarClientTools;
            }
        }
        public static List<VelleRa.Common.ClientTools> StatusBarClientTools
        {
            get
            {
                if (_statusBarClientTools == null)
                    SetStatusBarTools();
                return _statusBarClientTools;
            }
        }
        public static List<VelleRa.Common.ClientTools> SideBarClientTools
        {
            get
            {
                if (_sideBarClientTools == null)
                    SetSideBarTools();
                return _sideBarClientTools;
            }
        }
        /// <summary>
        /// Builds three entries with ids 0001 to 0003, added in that order.
        /// </summary>
        private static void SetToolBarTools()
        {
            _toolBarClientTools = new List<VelleRa.Common.ClientTools>();
            VelleRa.Common.ClientTools ct = new VelleRa.Common.ClientTools();
            ct.Id = "0001";
            ct.Text = "网通灵信";
            _toolBarClientTools.Add(ct);
            // A fresh ClientTools is needed before each Add; reusing one object would put the same
            // reference in the list several times, all showing the last text set.
            ct = new VelleRa.Common.ClientTools();
            ct.Id = "0002";
            ct.Text = "网上营业厅";
            _toolBarClientTools.Add(ct);
            ct = new VelleRa.Common.ClientTools();
            ct.Id = "0003";
            ct.Text = "在线帮助";
            _toolBarClientTools.Add(ct);            

        }
        /// <summary>
        /// Builds four side bar entries with ids 2001 to 2004, added in that order.
        /// </summary>
        private static void SetSideBarTools()
        {
            _sideBarClientTools = new List<VelleRa.Common.ClientTools>();
            VelleRa.Common.ClientTools ct = new VelleRa.Common.ClientTools();
            ct.Id = "2001";
            ct.Text ="收藏";
            _sideBarClientTools.Add(ct);
            ct = new VelleRa.Common.ClientTools();
            ct.Id = "2002";
            ct.Text = "历史";
            _sideBarClientTools.Add(ct);
            ct = new VelleRa.Common.ClientTools();
            ct.Id = "2003";
            ct.Text = "RSS";
            _sideBarClientTools.Add(ct);
            ct = new VelleRa.Common.ClientTools();
            ct.Id = "2004";
            ct.Text = "下载";
            _sideBarClientTools.Add(ct);
            
        }
        /// <summary>
        /// Builds three status bar entries with ids 1001, 1006 and 1007; the ids are not
        /// consecutive, so code must match them by value, not by list index.
        /// </summary>
        private static void SetStatusBarTools()
        {
            _statusBarClientTools = new List<VelleRa.Common.ClientTools>();
            VelleRa.Common.ClientTools ct = new VelleRa.Common.ClientTools();
            ct.Id = "1001";
            ct.Text = "登录";
            _statusBarClientTools.Add(ct);
            ct = new VelleRa.Common.ClientTools();
            ct.Id = "1006";
            ct.Text = "激活新标签";
            _statusBarClientTools.Add(ct);
            ct = new VelleRa.Common.ClientTools();
            ct.Id = "1007";
            ct.Text = "弹出窗口阻止程序";
            _statusBarClientTools.Add(ct);
            

        }
    }
    #endregion 
}
