using System;
using SolsaVio.Xml;

namespace SolsaVio
{
    /// <summary>
    /// LabelTheme クラスです．
    /// </summary>
    [Serializable]
    public class LabelTheme : ThemeElement
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタです．
        /// </summary>
        /// <param name="e">パース済み XML データ。</param>
        /// <param name="st">テキストデータ。</param>
        public LabelTheme(UiElement e, StringTable st)
            : base(e, st)
        {
            // show-text goes through ParseBool with no explicit default, while visible in
            // HoverableElement passes true.
            this._showText = ParseBool(e["show-text"]);
            this._bgImage = st.Translate(e["bg-img"]);
        }
        #endregion

        #region プロパティ

        private bool _showText;
        /// <summary>
        /// 文字を表示するかどうかを表す値を取得および設定します．
        /// </summary>
        /// <value>
        /// TRUE ならば文字を表示します。
        /// </value>
        public bool ShowText
        {
            get { return this._showText; }
            set { this._showText = value; }
        }

        /// <summary>
        /// RID of the image. HoverableElement adds hover and push variants of it.
        /// </summary>
        private ushort _bgImage;
        /// <summary>
        /// 背景画像を取得および設定します．
        /// </summary>
        /// <value>
        /// 背景のキーを表す RID を取得および設定します．
        /// </value>
        public ushort BgImage
        {
            get { return this._bgImage; }
            set { this._bgImage = value; }
        }
        #endregion
    }
}
