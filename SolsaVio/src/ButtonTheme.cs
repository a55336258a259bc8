/*
 * Holds a button's theme on top of its label theme. The constructor reads the hover and pushed
 * background images and the focus cue color from the element's attributes, and the string table
 * turns each into a 16-bit id. The properties expose those ids so they can be resolved later.
 */
using System;
using System.Drawing.Imaging;
using SolsaVio.Xml;

namespace SolsaVio
{
    [Serializable]
    public class ButtonTheme : LabelTheme
    {
        public ButtonTheme(UiElement e, StringTable st)
            : base(e, st)
        {
            _bgImageHover = st.Translate(e["bg-img-h"]);
            _bgImagePush = st.Translate(e["bg-img-p"]);
            _focusCueColor = st.Translate(e["cue-color"]);
        }

        private UInt16 _bgImageHover;
        private UInt16 _bgImagePush;

        private UInt16 _focusCueColor;

        public UInt16 BgImageHover
        {
            get { return _bgImageHover; }
            set { _bgImageHover = value; }
        }

        public UInt16 BgImagePush
        {
            get { return _bgImagePush; }
            set { _bgImagePush = value; }
        }

        public UInt16 FocusCueColor
        {
            get { return _focusCueColor; }
            set { _focusCueColor = value; }
        }
    }
}
