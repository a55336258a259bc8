/*
 * Loads the measurements and artwork of a side tab panel from a UiElement in one pass in the
 * constructor. Rectangles and paddings go through ThemeElement.ParseRectangle and ParsePadding,
 * sizes go through ParseInt, and each image or colour entry goes through StringTable.Translate,
 * which yields a ushort id. The fields are exposed through get/set properties whose names differ
 * from the XML keys, so the key for each value is the one read in the constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio
{
    [Serializable]
    public class SideTabTheme : ThemeElement
    {
        /// <summary>
        /// Areas of the close box, the title and the tab strip, from rect-close-box, rect-title and
        /// rect-tabs.
        /// </summary>
        private Rectangle _closeBox = Rectangle.Empty;
        private Rectangle _titleArea = Rectangle.Empty;
        private Rectangle _tabsArea = Rectangle.Empty;
        /// <summary>
        /// Inner padding of a page, read from page-padding.
        /// </summary>
        private Padding _page_padding = Padding.Empty;

        /// <summary>
        /// Read from the rect-scroll-height key; although the key names a rect, only a single
        /// integer is parsed.
        /// </summary>
        private int _scrollBtnHeight;
        /// <summary>
        /// Three title background image ids, one each from title-bg-img-l, title-bg-img-m and
        /// title-bg-img-r.
        /// </summary>
        private ushort _titleBgImgL;
        private ushort _titleBgImgM;
        private ushort _titleBgImgR;
        private ushort _tabsBgImg;
        private ushort _tabsBgColor;
        private ushort _closeBtnImg;
        private ushort _closeBtnImgH;
        private ushort _closeBtnImgP;
        /// <summary>
        /// Integer spacing and the two tab heights come from tab-padding, tab-height and
        /// tab-height-p. TabPaddingImg, from tab-padding-img, is an image id and not a size.
        /// </summary>
        private int _tabPadding;
        private int _tabHeight;
        private int _tabHeightP;
        private ushort _tabPaddingImg;
        
        /// <summary>
        /// Scroll button image ids in four variants each, mapped from the scrollup-btn-img and
        /// scrolldown-btn-img keys plus the -d, -h and -p suffixes. The fields are declared in a
        /// different order from the one in which they are read, but each field still gets its own
        /// key.
        /// </summary>
        private ushort _scrollUpBtnImg;
        private ushort _scrollUpBtnImgD;
        private ushort _scrollUpBtnImgH;
        private ushort _scrollUpBtnImgP;
        private ushort _scrollDownBtnImg;
        private ushort _scrollDownBtnImgH;
        private ushort _scrollDownBtnImgD;
        private ushort _scrollDownBtnImgP;

        /// <summary>
        /// Tab page image ids from tabpage-img, tabpage-img-h and tabpage-img-p.
        /// </summary>
        private ushort _tabpage_img;
        private ushort _tabpage_imgH;
        private ushort _tabpage_imgP;

        /// <summary>
        /// Pin image ids come from the pin-close and pin-open keys and their -h and -p forms; the
        /// keys drop the img part that the field names carry.
        /// </summary>
        private ushort _pinClose_img;
        private ushort _pinClose_imgH;
        private ushort _pinClose_imgP;

        private ushort _pinOpen_img;
        private ushort _pinOpen_imgH;
        private ushort _pinOpen_imgP;

        /// <summary>
        /// Pin area, from rect-pin.
        /// </summary>
        private Rectangle _pinArea = Rectangle.Empty;

        /// <summary>
        /// Padding and size of the ad area, from ad-padding, ad-height and ad-width. The
        /// constructor replaces the 100 initializers with whatever ParseInt returns for those keys.
        /// </summary>
        private Padding _ad_padding = Padding.Empty;
        private int _ad_height = 100;
        private int _ad_width = 100;

        /// <summary>
        /// Top background image id from bg-t, and the colour id from split-color, which is exposed
        /// as SpliteColor.
        /// </summary>
        private ushort _bgImgT;
        private ushort _spliteColor;

        public SideTabTheme(SolsaVio.Xml.UiElement e, StringTable st)
            : base(e, st)
        {
            // Rectangles and paddings are parsed first, then integer sizes and image ids. No value
            // is computed from another, so this order carries no dependency.
            this._closeBox = ThemeElement.ParseRectangle(e["rect-close-box"]);
            this._titleArea = ThemeElement.ParseRectangle(e["rect-title"]);
            this._tabsArea = ThemeElement.ParseRectangle(e["rect-tabs"]);
            this._pinArea = ThemeElement.ParseRectangle(e["rect-pin"]);

            this._page_padding = ThemeElement.ParsePadding(e["page-padding"]);
            this._ad_padding = ThemeElement.ParsePadding(e["ad-padding"]);
            this._ad_height = ThemeElement.ParseInt(e["ad-height"]);
            this._ad_width = ThemeElement.ParseInt(e["ad-width"]);

            this._scrollBtnHeight = ThemeElement.ParseInt(e["rect-scroll-height"]);
            this._titleBgImgL = st.Translate(e["title-bg-img-l"]);
            this._titleBgImgM = st.Translate(e["title-bg-img-m"]);
            this._titleBgImgR = st.Translate(e["title-bg-img-r"]);
            this._tabsBgImg = st.Translate(e["tabs-bg-img"]);
            this._tabsBgColor = st.Translate(e["tabs-bg-color"]);
            this._closeBtnImg = st.Translate(e["close-btn-img"]);
            this._closeBtnImgH = st.Translate(e["close-btn-img-h"]);
            this._closeBtnImgP = st.Translate(e["close-btn-img-p"]);
            this._tabPadding = ThemeElement.ParseInt(e["tab-padding"]);
            this._tabHeight = ThemeElement.ParseInt(e["tab-height"]);
            this._tabHeightP = ThemeElement.ParseInt(e["tab-height-p"]);
            this._tabPaddingImg = st.Translate(e["tab-padding-img"]);
            this._scrollUpBtnImg = st.Translate(e["scrollup-btn-img"]);
            this._scrollUpBtnImgH = st.Translate(e["scrollup-btn-img-h"]);
            this._scrollUpBtnImgD = st.Translate(e["scrollup-btn-img-d"]);
            this._scrollUpBtnImgP = st.Translate(e["scrollup-btn-img-p"]);
            this._scrollDownBtnImg = st.Translate(e["scrolldown-btn-img"]);
            this._scrollDownBtnImgD = st.Translate(e["scrolldown-btn-img-d"]);
            this._scrollDownBtnImgH = st.Translate(e["scrolldown-btn-img-h"]);
            this._scrollDownBtnImgP = st.Translate(e["scrolldown-btn-img-p"]);
            this._tabpage_img = st.Translate(e["tabpage-img"]);
            this._tabpage_imgH = st.Translate(e["tabpage-img-h"]);
            this._tabpage_imgP = st.Translate(e["tabpage-img-p"]);
            this._pinClose_img = st.Translate(e["pin-close"]);
            this._pinClose_imgH = st.Translate(e["pin-close-h"]);
            this._pinClose_imgP = st.Translate(e["pin-close-p"]);
            this._pinOpen_img = st.Translate(e["pin-open"]);
            this._pinOpen_imgH = st.Translate(e["pin-open-h"]);
            this._pinOpen_imgP = st.Translate(e["pin-open-p"]);

            this._bgImgT = st.Translate(e["bg-t"]);
            this._spliteColor = st.Translate(e["split-color"]);
        }

        public ushort SpliteColor
        {
            get { return _spliteColor; }
            set { _spliteColor = value; }
        }
        public ushort BgImgT
        {
            get { return _bgImgT; }
            set { _bgImgT = value; }
        }

        /// <summary>
        /// PinOpen properties return the values read from the pin-open keys, and PinClose
        /// properties return those from the pin-close keys; the H and P forms follow the -h and -p
        /// keys.
        /// </summary>
        public ushort PinOpenImg
        {
            get { return _pinOpen_img; }
            set { _pinOpen_img = value; }
        }
        public ushort PinOpenImgH
        {
            get { return _pinOpen_imgH; }
            set { _pinOpen_imgH = value; }
        }
        public ushort PinOpenImgP
        {
            get { return _pinOpen_imgP; }
            set { _pinOpen_imgP = value; }
        }

        public ushort PinCloseImgP
        {
            get { return _pinClose_imgP; }
            set { _pinClose_imgP = value; }
        }
        public ushort PinCloseImgH
        {
            get { return _pinClose_imgH; }
            set { _pinClose_imgH = value; }
        }
        public ushort PinCloseImg
        {
            get { return _pinClose_img; }
            set { _pinClose_img = value; }
        }

        /// <summary>
        /// PinArea, like CloseBox, TitleArea and TabsArea below, is a Rectangle value type, so
        /// changing one coordinate means assigning a whole new rectangle.
        /// </summary>
        public Rectangle PinArea {
            get { return _pinArea; }
            set { _pinArea = value; }
        }

        public ushort TabPageImg
        {
            get { return _tabpage_img; }
            set { _tabpage_img = value; }
        }
        public ushort TabPageImgH
        {
            get { return _tabpage_imgH; }
            set { _tabpage_imgH = value; }
        }
        public ushort TabPageImgP
        {
            get { return _tabpage_imgP; }
            set { _tabpage_imgP = value; }
        }

        public Padding AdPadding
        {
            get { return _ad_padding; }
            set { _ad_padding = value; }
        }
        public int AdHeight
        {
            get { return _ad_height; }
            set { _ad_height = value; }
        }
        public int AdWidth {
            get { return _ad_width; }
            set { _ad_width = value; }
        }
        public Rectangle CloseBox {
            get { return _closeBox; }
            set { _closeBox = value; }
        }
        public Rectangle TitleArea {
            get { return _titleArea; }
            set { _titleArea = value; }
        }
        public Rectangle TabsArea {
            get { return _tabsArea; }
            set { _tabsArea = value; }
        }
        public Padding PagePadding {
            get { return _page_padding; }
            set { _page_padding = value; }
        }

        public int ScrollBtnHeight {
            get { return _scrollBtnHeight; }
            set { _scrollBtnHeight = value; }
        }

        public ushort TitleBgImgL
        {
            get { return _titleBgImgL; }
            set { _titleBgImgL = value; }
        }

        public ushort TitleBgImgM
        {
            get { return _titleBgImgM; }
            set { _titleBgImgM = value; }
        }

        public ushort TitleBgImgR
        {
            get { return _titleBgImgR; }
            set { _titleBgImgR = value; }
        }

        public ushort TabsBgImg
        {
            get { return _tabsBgImg; }
            set { _tabsBgImg = value; }
        }

        public ushort TabsBgColor
        {
            get { return _tabsBgColor; }
            set { _tabsBgColor = value; }
        }

        public ushort CloseBtnImg
        {
            get { return _closeBtnImg; }
            set { _closeBtnImg = value; }
        }

        public ushort CloseBtnImgH
        {
            get { return _closeBtnImgH; }
            set { _closeBtnImgH = value; }
        }

        public ushort CloseBtnImgP
        {
            get { return _closeBtnImgP; }
            set { _closeBtnImgP = value; }
        }

        public int TabPadding
        {
            get { return _tabPadding; }
            set { _tabPadding = value; }
        }

        public ushort TabPaddingImg
        {
            get { return _tabPaddingImg; }
            set { _tabPaddingImg = value; }
        }

        /// <summary>
        /// TabHeight and TabHeightP are separate integers from tab-height and tab-height-p, and
        /// nothing here ties one to the other.
        /// </summary>
        public int TabHeight
        {
            get { return _tabHeight; }
            set { _tabHeight = value; }
        }

        public int TabHeightP
        {
            get { return _tabHeightP; }
            set { _tabHeightP = value; }
        }

        /// <summary>
        /// Each scroll button has four image ids: the plain one plus the D, H and P forms from the
        /// -d, -h and -p keys.
        /// </summary>
        public ushort ScrollUpBtnImg
        {
            get { return _scrollUpBtnImg; }
            set { _scrollUpBtnImg = value; }
        }
        public ushort ScrollUpBtnImgD
        {
            get { return _scrollUpBtnImgD; }
            set { _scrollUpBtnImgD = value; }
        }
        public ushort ScrollUpBtnImgH
        {
            get { return _scrollUpBtnImgH; }
            set { _scrollUpBtnImgH = value; }
        }
        public ushort ScrollUpBtnImgP
        {
            get { return _scrollUpBtnImgP; }
            set { _scrollUpBtnImgP = value; }
        }

        public ushort ScrollDownBtnImg
        {
            get { return _scrollDownBtnImg; }
            set { _scrollDownBtnImg = value; }
        }
        public ushort ScrollDownBtnImgD
        {
            get { return _scrollDownBtnImgD; }
            set { _scrollDownBtnImgD = value; }
        }
        public ushort ScrollDownBtnImgH
        {
            get { return _scrollDownBtnImgH; }
            set { _scrollDownBtnImgH = value; }
        }
        public ushort ScrollDownBtnImgP
        {
            get { return _scrollDownBtnImgP; }
            set { _scrollDownBtnImgP = value; }
        }
    }
}
