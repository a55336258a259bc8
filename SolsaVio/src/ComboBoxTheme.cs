/*
 * Builds the look of a drop-down box from one UI element config. The constructor reads ten keys
 * from the element, turns image keys into ushort ids through the string table and rect keys into
 * Rectangles through ParseRectangle, and stores each one in a field. After construction the values
 * are plain settable properties. The background is split into left, middle and right images, and
 * the drop-down button has three images for its normal, hover and pressed states.
 */
using System;
using System.Drawing;

namespace SolsaVio
{
    /// <summary>
    /// 下拉框元素外观
    /// </summary>
    [Serializable]
    public class ComboBoxTheme : ThemeElement
    {
        /// <summary>
        /// 下拉框元素的构造函数
        /// </summary>
        /// <param name="e">表示一个UI元素配置对象</param>
        /// <param name="st">表示元素可能使用的字符串表资源</param>
        public ComboBoxTheme(SolsaVio.Xml.UiElement e, StringTable st)
            : base(e, st)
        {
            // Image ids come from translating the raw attribute text through the string table, and
            // rectangles come from the inherited ParseRectangle. The base constructor has already
            // run with the same element and table before these reads.
            _bgImageL = st.Translate(e["bg-img-l"]);
            _bgImageM = st.Translate(e["bg-img-m"]);
            _bgImageR = st.Translate(e["bg-img-r"]);
            _iconRect = ParseRectangle(e["icon-rect"]);
            _defaultIcon = st.Translate(e["default-icon"]);
            _comboBoxRect = ParseRectangle(e["combobox-rect"]);
            _dropDownRect = ParseRectangle(e["drop-down-rect"]);
            _dropDownImage = st.Translate(e["drop-down-img"]);
            _dropDownImageHover = st.Translate(e["drop-down-img-hover"]);
            _dropDownImagePush = st.Translate(e["drop-down-img-push"]);
        }

        /// <summary>
        /// 左边图片
        /// </summary>
        public ushort BgImageL { get { return _bgImageL; } set { _bgImageL = value; } }
        /// <summary>
        /// 中间图片
        /// </summary>
        public ushort BgImageM { get { return _bgImageM; } set { _bgImageM = value; } }
        /// <summary>
        /// 右边图片
        /// </summary>
        public ushort BgImageR { get { return _bgImageR; } set { _bgImageR = value; } }
		/// <summary>
		/// 图标容器Rect
		/// </summary>
		public Rectangle IconRect { get { return _iconRect; } set { _iconRect = value; } }
        /// <summary>
        /// 默认图标
        /// </summary>
        public ushort DefaultIcon { get { return _defaultIcon; } set { _defaultIcon = value; } }
        /// <summary>
        /// 下拉容器Rect
        /// </summary>
        public Rectangle ComboBoxRect { get { return _comboBoxRect; } set { _comboBoxRect = value; } }
        /// <summary>
        /// 下拉按键Rect
        /// </summary>
        public Rectangle DropDownRect { get { return _dropDownRect; } set { _dropDownRect = value; } }
        /// <summary>
        /// 下拉按键
        /// </summary>
        public ushort DropDownImage { get { return _dropDownImage; } set { _dropDownImage = value; } }
        /// <summary>
        /// （鼠标浮动时）下拉按键
        /// </summary>
        public ushort DropDownImageHover { get { return _dropDownImageHover; } set { _dropDownImageHover = value; } }
        /// <summary>
        /// （鼠标按下时）下拉按键
        /// </summary>
        public ushort DropDownImagePush { get { return _dropDownImagePush; } set { _dropDownImagePush = value; } }

        /// <summary>
        /// The constructor assigns all ten fields again, so these initial values never outlast
        /// construction.
        /// </summary>
        ushort _bgImageL = 0;
        ushort _bgImageM = 0;
        ushort _bgImageR = 0;
        Rectangle _iconRect = Rectangle.Empty;
        ushort _defaultIcon = 0;
        Rectangle _comboBoxRect = Rectangle.Empty;
        Rectangle _dropDownRect = Rectangle.Empty;
        ushort _dropDownImage = 0;
        ushort _dropDownImageHover = 0;
        ushort _dropDownImagePush = 0;
    }
}
