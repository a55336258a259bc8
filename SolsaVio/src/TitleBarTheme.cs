using System;
using System.Collections.Generic;
using SolsaVio.Xml;

namespace SolsaVio
{
    /// <summary>
    /// タイトルバーテーマ クラスです．
    /// </summary>
    [Serializable]
    public class TitleBarTheme : ThemeElement
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタです．
        /// </summary>
        /// <param name="e">パース済み XML データ。</param>
        /// <param name="st">リソーステーブル。</param>
        public TitleBarTheme(UiElement e, StringTable st)
            : base(e, st)
        {
            // st.Translate turns each resource name into the ushort RID stored here.
            this._bgImage = st.Translate(e["bg-img"]);
            this._bgImageD = st.Translate(e["bg-img-d"]);
            foreach (ElementProperty ep in e.Props)
            {
                // Properties named _opt_<control> give that control's offset. Substring(5) strips
                // the five-character prefix, so _opt_close is stored under close. A repeated name
                // keeps the last value.
                if (ep.Name.IndexOf("_opt_") == 0)
                {
                    this._optionalControls[ep.Name.Substring(5)] = ParseInt(ep.Value);
                }
            }
        }
        #endregion

        #region プロパティ

        private ushort _bgImage;
        /// <summary>
        /// 背景画像を取得および設定します．
        /// </summary>
        /// <value>
        /// 背景のキーを表す RID を取得および設定します．
        /// 既定値は 0 です。
        /// </value>
        public ushort BgImage
        {
            get { return this._bgImage; }
            set { this._bgImage = value; }
        }

        private ushort _bgImageD;
        /// <summary>
        /// 非アクティブ時の背景画像を取得および設定します．
        /// </summary>
        /// <value>
        /// 背景のキーを表す RID を取得および設定します．
        /// 既定値は 0 です。
        /// </value>
        public ushort BgImageD
        {
            get { return this._bgImageD; }
            set { this._bgImageD = value; }
        }

        /// <summary>
        /// Starts empty. The setter may replace the whole dictionary.
        /// </summary>
        private Dictionary<string, int> _optionalControls = new Dictionary<string, int>();
        /// <summary>
        /// オプションコントロールを取得および設定します．
        /// </summary>
        /// <value>
        /// オプションコントロールの現在の並びを取得および設定します．
        /// キーはコントロール名、値はオフセットです。
        /// 既定値は空のコレクションです。
        /// </value>
        public Dictionary<string, int> OptionalControls
        {
            get { return this._optionalControls; }
            set { this._optionalControls = value; }
        }
        #endregion

    }
}
