/*
 * Collects the layout and appearance settings for a micro-image view from one theme element:
 * corner arc radius, top padding, inner border padding and colors, item width bounds, an item
 * rate, and three close-button images. Integer attributes go through ThemeElement.ParseInt and the
 * padding through ParseRectangle. Color and image attributes go through the string table, which
 * yields 16-bit ids. Every value is set in the constructor and can then be read or replaced
 * through plain properties.
 */
using System;
using SolsaVio.Xml;
using System.Drawing;

namespace SolsaVio
{
    [Serializable]
    public class MicroImageTheme : ThemeElement
    {
        public MicroImageTheme( UiElement e, StringTable st )
            : base(e, st)
        {
            this._arc_radiu = ThemeElement.ParseInt(e["arc-radiu"]);
            this._top_padding = ThemeElement.ParseInt(e["top-padding"]);

            this._inner_border_padding = ThemeElement.ParseRectangle(e["inner-border-padding"]);
            this._inner_border_color = st.Translate(e["inner-border-color"]);

            this._inner_border_hover_color = st.Translate(e["inner-border-hover-color"]);

            this._inner_bg_color = st.Translate(e["inner-bg-color"]);

            this._item_width_min = ThemeElement.ParseInt(e["item-width-min"]);
            this._item_width_max = ThemeElement.ParseInt(e["item-width-max"]);

            // The attribute holds a whole percentage that is scaled to a fraction, so 75 gives
            // 0.75f and 120 gives 1.2f. Because the input is an integer, the finest step is 0.01.
            int rate = ThemeElement.ParseInt(e["item-rate"]);
            this._item_rate = rate / 100.0f;

            // The plain, H and P close-button images are kept as ids, just like the colors above.
            this._closeBtnImg = st.Translate(e["close-btn-img"]);
            this._closeBtnImgH = st.Translate(e["close-btn-img-h"]);
            this._closeBtnImgP = st.Translate(e["close-btn-img-p"]); 
        }

        private UInt16 _closeBtnImg;
        private UInt16 _closeBtnImgH;
        private UInt16 _closeBtnImgP;

        public UInt16 CloseBtnImg
        {
            get { return _closeBtnImg; }
            set { _closeBtnImg = value; }
        }

        public UInt16 CloseBtnImgH
        {
            get { return _closeBtnImgH; }
            set { _closeBtnImgH = value; }
        }

        public UInt16 CloseBtnImgP
        {
            get { return _closeBtnImgP; }
            set { _closeBtnImgP = value; }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so these defaults and the two width
        /// defaults further down are always overwritten by the values the constructor parses.
        /// </summary>
        private int _arc_radiu = 6;
        private int _top_padding = 25;
        Rectangle _inner_border_padding = Rectangle.Empty;
        private float _item_rate = 0.75f;

        public int ArcRadiu
        {
            get { return _arc_radiu; }
            set { _arc_radiu = value; }
        }

        public int TopPadding
        {
            get { return _top_padding; }
            set { _top_padding = value; }
        }

        public Rectangle InnerBorderPadding
        {
            get { return _inner_border_padding; }
            set { _inner_border_padding = value; }
        }

        private UInt16 _inner_border_color;
        public UInt16 InnerBorderColor
        {
            get { return _inner_border_color; }
            set { _inner_border_color = value; }
        }

        private UInt16 _inner_border_hover_color;
        public UInt16 InnerBorderHoverColor
        {
            get { return _inner_border_hover_color; }
            set { _inner_border_hover_color = value; }
        }

        private UInt16 _inner_bg_color;
        public UInt16 InnerBgColor
        {
            get { return _inner_bg_color; }
            set { _inner_bg_color = value; }
        }

        private int _item_width_min = 0;
        public int ItemWidthMin
        {
            get { return _item_width_min; }
            set { _item_width_min = value; }
        }
        private int _item_width_max = 0;
        public int ItemWidthMax
        {
            get { return _item_width_max; }
            set { _item_width_max = value; }
        }

        public float ItemRate
        {
            get { return _item_rate; }
            set { _item_rate = value; }
        }
    }
}
