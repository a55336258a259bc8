/*
 * Extends the hoverable theme element with a Windows Forms Appearance value. The base constructor
 * fills the inherited settings first, then ParseAppearance reads the value from the element's
 * appearance attribute.
 */
using System;
using System.Windows.Forms;
using SolsaVio.Xml;

namespace SolsaVio
{
    [Serializable]
    public class RadioButtonElement : HoverableElement
    {
        #region コンストラクタ
        public RadioButtonElement(UiElement e, StringTable st)
            : base(e, st)
        {
            this._appearance = ParseAppearance(e["appearance"]);
        }
        #endregion

        #region プロパティ
        private Appearance _appearance;
        public Appearance Appearance
        {
            get { return this._appearance; }
            set { this._appearance = value; }
        }
        #endregion
    }
}
