/*
 * Holds the look of a search box. It extends the drop-down-box look with a search button (rect
 * plus normal, hover and pressed images), a text rect, and a background image for drop-down list
 * items. The file also defines event args that carry one integer index, and a plain data holder
 * that pairs a search engine's link, name and icon image.
 */
using System;
using System.Drawing;

namespace SolsaVio
{
    /// <summary>
    /// 搜索框元素外观
    /// </summary>
    [Serializable]
    public class SearchBoxTheme : ComboBoxTheme
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="e">表示一个UI元素配置对象</param>
        /// <param name="st">表示元素可能使用的字符串表资源</param>
        public SearchBoxTheme(SolsaVio.Xml.UiElement e, StringTable st)
            : base(e, st)
        {
            // This runs after ComboBoxTheme's constructor has read the drop-down keys from the
            // same element. These six reads add the search-box keys the same way: rect keys go
            // through ParseRectangle and image keys through the string table.
            _searchRect = ParseRectangle(e["search-rect"]);
            _searchImage = st.Translate(e["search-img"]);
            _searchImageHover = st.Translate(e["search-img-hover"]);
            _searchImagePush = st.Translate(e["search-img-push"]);
            _txtRect = ParseRectangle(e["text-rect"]);
            _dropdownItemBg = st.Translate(e["drop-down-item-bg-img"]);
        }

        /// <summary>
        /// 搜索按键容器Rect
        /// </summary>
        public Rectangle SearchRect
        {
            get { return _searchRect; }
            set { _searchRect = value; }
        }
        /// <summary>
        /// 文本框容器Rect
        /// </summary>
        public Rectangle WordsRect { get { return _txtRect; } set { _txtRect = value; } }
        /// <summary>
        /// 搜索按键
        /// </summary>
        public ushort SearchImage { get { return _searchImage; } set { _searchImage = value; } }
        /// <summary>
        /// （鼠标浮动时）搜索按键
        /// </summary>
        public ushort SearchImageHover { get { return _searchImageHover; } set { _searchImageHover = value; } }
        /// <summary>
        /// （鼠标按下时）搜索按键
        /// </summary>
        public ushort SearchImagePush { get { return _searchImagePush; } set { _searchImagePush = value; } }

        /// <summary>
        /// As in the base class, the constructor overwrites each of these initial values.
        /// </summary>
        Rectangle _searchRect = Rectangle.Empty;
        Rectangle _txtRect = Rectangle.Empty;
        ushort _searchImage = 0;
        ushort _searchImageHover = 0;
        ushort _searchImagePush = 0;
        /// <summary>
        /// 下拉列表项的背景图片
        /// </summary>
        public ushort DropdownItemBg
        {
            get { return _dropdownItemBg; }
            set { _dropdownItemBg = value; }
        }
        ushort _dropdownItemBg=0;
    }

    /// <summary>
    /// An event that is raise when an web page micro occurred.
    /// </summary>
    public class WebPageMicroImageEventArgs : EventArgs
    {
        private int _index;
        /// <summary>
        /// The index is fixed at construction, and the Index property only exposes it.
        /// </summary>
        public WebPageMicroImageEventArgs(int index)
        {
            this._index = index;
        }
        public int Index { get { return this._index; } }
    }

    /// <summary>
    /// 搜索引擎项数据对象
    /// </summary>
    public class SearchEngineItem
    {
        /// <summary>
        /// Initializes a new instance of SearchEngineItem class.
        /// </summary>
        /// <param name="engineUrl">搜索引擎链接</param>
        /// <param name="engineName">搜索引擎名称</param>
        /// <param name="icon">搜索引擎图标</param>
        public SearchEngineItem(string engineUrl, string engineName, Image icon)
        {
            // Arguments are stored as given with no checks, so passing null replaces the
            // empty-string defaults.
            this._engineUrl = engineUrl;
            this._engineName = engineName;
            this._icon = icon;
        }

        /// <summary>
        /// 搜索引擎链接
        /// </summary>
        public string EngineUrl
        {
            get { return _engineUrl; }
            set { _engineUrl = value; }
        }

        /// <summary>
        /// 搜索引擎名称
        /// </summary>
        public string EngineName
        {
            get { return _engineName; }
            set { _engineName = value; }
        }

        /// <summary>
        /// 搜索引擎图标
        /// </summary>
        public Image Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        string _engineUrl = string.Empty;
        string _engineName = string.Empty;
        Image _icon = null;
    }
}
