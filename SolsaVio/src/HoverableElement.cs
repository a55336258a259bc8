using System;
using SolsaVio.Xml;

namespace SolsaVio
{
    /// <summary>
    /// HoverableElement クラスです．
    /// </summary>
    [Serializable]
    public class HoverableElement : LabelTheme
    {
        #region コンストラクタ

        /// <summary>
        /// HoverableElement を初期化します．
        /// </summary>
        /// <param name="e">パース済み XML データ。</param>
        /// <param name="st">文字テーブル。</param>
        public HoverableElement(UiElement e, StringTable st)
            : base(e, st)
        {
            this._bgImageHover = st.Translate(e["bg-img-h"]);
            this._bgImagePush = st.Translate(e["bg-img-p"]);
            // Stored as an RID like the images. It names a colour entry, which
            // ThemeResources.GetColor reads.
            this._focusCueColor = st.Translate(e["focus-cue-color"]);
            // true is passed as ParseBool's default, which matches the field's initial value.
            this._visible = ParseBool(e["visible"], true);
        }
        #endregion

        #region プロパティ

        private bool _visible = true;
        /// <summary>
        /// visible を取得および設定します．
        /// </summary>
        public bool Visible
        {
            get { return this._visible; }
            set { this._visible = value; }
        }


        private ushort _bgImageHover;
        /// <summary>
        /// マウスオーバー時の背景を取得および設定します．
        /// </summary>
        /// <value>
        /// 背景のキーを表す RID を取得および設定します．
        /// 既定値は 0 です。
        /// </value>
        public ushort BgImageHover
        {
            get { return this._bgImageHover; }
            set { this._bgImageHover = value; }
        }

        private ushort _bgImagePush;
        /// <summary>
        /// プッシュ時の背景を取得および設定します．
        /// </summary>
        /// <value>
        /// 背景のキーを表す RID を取得および設定します．
        /// 既定値は 0 です。
        /// </value>
        public ushort BgImagePush
        {
            get { return this._bgImagePush; }
            set { this._bgImagePush = value; }
        }

        private ushort _focusCueColor;
        /// <summary>
        /// フォーカスを受けたときのキューの色を取得および設定します．
        /// </summary>
        /// <value>
        /// カラーキーを表す RID．
        /// 既定値は 0 です。
        /// </value>
        public ushort FocusCueColor
        {
            get { return this._focusCueColor; }
            set { this._focusCueColor = value; }
        }
        #endregion
    }
}
