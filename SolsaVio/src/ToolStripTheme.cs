using System;
using System.Drawing;
using SolsaVio.Xml;

namespace SolsaVio
{
    /// <summary>
    /// Tool strip look: the drop-down menu parts of ContextMenuTheme plus the strip's background,
    /// separator, drop-down and overflow ("wrap") images and the item image sizes.
    /// </summary>
    [Serializable]
    public class ToolStripTheme : ContextMenuTheme
    {
        public ToolStripTheme(UiElement e, StringTable st)
            : base(e, st)
        {
            this._bgImage = st.Translate(e["bg-img"]);
            this._bgDrawStyle = ParseThemeDrawStyle(e["bg-themedrawstyle"], ThemeDrawStyle.None);
            this._seperatorImage = st.Translate(e["sep-img"]);
            this._dropDownImage = st.Translate(e["drop-down-img"]);
            this._dropDownImageH = st.Translate(e["drop-down-img-h"]);
            this._dropDownImageP = st.Translate(e["drop-down-img-p"]);
            this._wrapImage = st.Translate(e["wrap-img"]);
            this._wrapImageH = st.Translate(e["wrap-img-h"]);
            this._wrapImageP = st.Translate(e["wrap-img-p"]);
            this._imageScalingSize = ParseSize(e["image-scaling-size"]);
            this._dropdownImageScalingSize = ParseSize(e["dropdown-image-scaling-size"]);
        }

        /// <summary>
        /// "width,height"; a missing value gives Size.Empty, which means "not set".
        /// </summary>
        private static Size ParseSize(string s)
        {
            if (string.IsNullOrEmpty(s))
                return Size.Empty;
            int[] v = ParseInts(s, 2);
            return new Size(v[0], v[1]);
        }

        private ushort _bgImage;
        public ushort BgImage
        {
            get { return this._bgImage; }
            set { this._bgImage = value; }
        }

        private ThemeDrawStyle _bgDrawStyle;
        public ThemeDrawStyle BgDrawStyle
        {
            get { return this._bgDrawStyle; }
            set { this._bgDrawStyle = value; }
        }

        private ushort _seperatorImage;
        public ushort SeperatorImage
        {
            get { return this._seperatorImage; }
            set { this._seperatorImage = value; }
        }

        private ushort _dropDownImage;
        public ushort DropDownImage
        {
            get { return this._dropDownImage; }
            set { this._dropDownImage = value; }
        }

        private ushort _dropDownImageH;
        public ushort DropDownImageH
        {
            get { return this._dropDownImageH; }
            set { this._dropDownImageH = value; }
        }

        private ushort _dropDownImageP;
        public ushort DropDownImageP
        {
            get { return this._dropDownImageP; }
            set { this._dropDownImageP = value; }
        }

        private ushort _wrapImage;
        public ushort WrapImage
        {
            get { return this._wrapImage; }
            set { this._wrapImage = value; }
        }

        private ushort _wrapImageH;
        public ushort WrapImageH
        {
            get { return this._wrapImageH; }
            set { this._wrapImageH = value; }
        }

        private ushort _wrapImageP;
        public ushort WrapImageP
        {
            get { return this._wrapImageP; }
            set { this._wrapImageP = value; }
        }

        private Size _imageScalingSize = Size.Empty;
        public Size ImageScalingSize
        {
            get { return this._imageScalingSize; }
            set { this._imageScalingSize = value; }
        }

        private Size _dropdownImageScalingSize = Size.Empty;
        public Size DropdownImageScalingSize
        {
            get { return this._dropdownImageScalingSize; }
            set { this._dropdownImageScalingSize = value; }
        }
    }
}
