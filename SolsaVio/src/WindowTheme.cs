using System;
using System.Drawing;
using System.Windows.Forms;
using SolsaVio.Xml;

namespace SolsaVio
{
    /// <summary>
    /// Base of the window themes (compact window, message box, main window): the frame a
    /// borderless themed window draws itself. "margin" is the frame around the client area ("all"
    /// or "left,top,right,bottom"), "title-rect" where the caption text is drawn, "app-img-rect"
    /// where the window's app image (a message box's icon) is drawn. An unset rectangle draws
    /// nothing there.
    /// </summary>
    [Serializable]
    public class WindowTheme : ThemeElement
    {
        private Padding _margin = Padding.Empty;
        private Rectangle _titleRect = Rectangle.Empty;
        private Rectangle _appImageRect = Rectangle.Empty;

        public WindowTheme(UiElement e, StringTable st)
            : base(e, st)
        {
            this._margin = ParsePadding(e["margin"]);
            this._titleRect = ParseRectangle(e["title-rect"]);
            this._appImageRect = ParseRectangle(e["app-img-rect"]);
        }

        public Padding Margin
        {
            get { return this._margin; }
            set { this._margin = value; }
        }

        public Rectangle TitleRect
        {
            get { return this._titleRect; }
            set { this._titleRect = value; }
        }

        public Rectangle AppImageRect
        {
            get { return this._appImageRect; }
            set { this._appImageRect = value; }
        }
    }
}
