/*
 * Extends the context menu theme with four 16-bit ids for a main menu: the menu background, its D
 * variant, and the H and P item backgrounds. The base constructor reads its own attributes first.
 * This constructor then maps each of the four attributes through the string table, and the
 * properties expose or replace the resulting ids.
 */
using System;
using System.Drawing.Imaging;
using SolsaVio.Xml;

namespace SolsaVio
{
    [Serializable]
    public class MainMenuTheme : ContextMenuTheme
    {
        public MainMenuTheme( UiElement e, StringTable st )
            : base(e, st)
        {
            _menuBgImage = st.Translate(e["menu-bg-img"]);
            _menuBgImageD = st.Translate(e["menu-bg-img-d"]);

            _menuItemBgImageH = st.Translate(e["mi-bg-img-h"]);
            _menuItemBgImageP = st.Translate(e["mi-bg-img-p"]);
        }

        private UInt16 _menuBgImage;
        private UInt16 _menuBgImageD;

        private UInt16 _menuItemBgImageH;
        private UInt16 _menuItemBgImageP;

        public UInt16 MenuBgImage
        {
            get { return _menuBgImage; }
            set { _menuBgImage = value; }
        }

        public UInt16 MenuBgImageD
        {
            get { return _menuBgImageD; }
            set { _menuBgImageD = value; }
        }

        public UInt16 MenuItemBgImageH
        {
            get { return _menuItemBgImageH; }
            set { _menuItemBgImageH = value; }
        }

        public UInt16 MenuItemBgImageP
        {
            get { return _menuItemBgImageP; }
            set { _menuItemBgImageP = value; }
        }
    }
}
