/*
 * Adds separator settings to a status strip theme: how the separator is drawn, an image id and two
 * colour ids, all read in the constructor.
 */
using System.Drawing;
using System.Windows.Forms;
using SolsaVio.Xml;

namespace SolsaVio
{
    public class StatusStripTheme : ThemeElement
    {
        /// <summary>
        /// The constructor always reassigns this field from sep-themedrawstyle, so a constructed
        /// instance holds Image only if parsing returns Image.
        /// </summary>
        private ThemeDrawStyle _sepDrawStyle = ThemeDrawStyle.Image;
        public ThemeDrawStyle SepDrawStyle
        {
            get { return _sepDrawStyle; }
            set { _sepDrawStyle = value; }
        }
        
        private ushort _sepColorl;
        public ushort SepColorL
        {
            get { return _sepColorl; }
            set { _sepColorl = value; }
        }

        private ushort _sepColorr;
        public ushort SepColorR
        {
            get { return _sepColorr; }
            set { _sepColorr = value; }
        }

        private ushort _sep;
        public ushort Seperator
        {
            get { return _sep; }
            set { _sep = value; }
        }

        public StatusStripTheme(UiElement e, StringTable st) : base(e, st)
        {
            this._sepDrawStyle = ThemeElement.ParseThemeDrawStyle(e["sep-themedrawstyle"], ThemeDrawStyle.None);
            this._sep = st.Translate(e["sep-img"]);
            this._sepColorl = st.Translate(e["sep-color-l"]);
            this._sepColorr = st.Translate(e["sep-color-r"]);
        }
    }
}
