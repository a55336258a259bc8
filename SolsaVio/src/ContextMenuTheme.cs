/*
 * Holds seven ushort theme settings for a context menu. Each one is read from a named attribute of
 * a parsed UI element and passed through the string table's Translate. All of them are plain
 * read-write properties with no validation.
 */
using System;
using SolsaVio.Xml;

namespace SolsaVio
{
    [Serializable]
    public class ContextMenuTheme : ThemeElement
    {
        #region コンストラクタ

        /// <summary>
        /// The base constructor runs first with the same element and table. Each field then comes
        /// from one attribute key, such as bg-img-t into BgImageT or line-color into LineColor, so
        /// renaming a key changes which value is read.
        /// </summary>
        public ContextMenuTheme(UiElement e, StringTable st)
            : base(e, st)
        {
            this._bgImageT = st.Translate(e["bg-img-t"]);
            this._bgImageB = st.Translate(e["bg-img-b"]);
            this._bgFillImageT = st.Translate(e["bg-fill-img-t"]);
            this._bgFillImageB = st.Translate(e["bg-fill-img-b"]);
            this._lineColor = st.Translate(e["line-color"]);
            this._itemBgImage = st.Translate(e["item-bg-img"]);
            this._itemBgLineColor = st.Translate(e["item-bg-line-color"]);
        }
        #endregion

        #region プロパティ

        private ushort _bgImageT;
        public ushort BgImageT
        {
            get { return this._bgImageT; }
            // The setters store any ushort without checks, so a value set here replaces the one
            // read from the element.
            set { this._bgImageT = value; }
        }

        private ushort _bgImageB;
        public ushort BgImageB
        {
            get { return this._bgImageB; }
            set { this._bgImageB = value; }
        }

        private ushort _bgFillImageT;
        public ushort BgFillImageT
        {
            get { return this._bgFillImageT; }
            set { this._bgFillImageT = value; }
        }

        private ushort _bgFillImageB;
        public ushort BgFillImageB
        {
            get { return this._bgFillImageB; }
            set { this._bgFillImageB = value; }
        }

        private ushort _lineColor;
        public ushort LineColor
        {
            get { return this._lineColor; }
            set { this._lineColor = value; }
        }

        private ushort _itemBgImage;
        public ushort ItemBgImage
        {
            get { return this._itemBgImage; }
            set { this._itemBgImage = value; }
        }

        private ushort _itemBgLineColor;
        public ushort ItemBgLineColor
        {
            get { return this._itemBgLineColor; }
            set { this._itemBgLineColor = value; }
        }
        #endregion
    }
}
