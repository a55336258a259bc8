using System;
using System.Drawing;
using SolsaVio.Xml;

namespace SolsaVio
{
    /// <summary>
    /// Base of the window themes (compact window, message box, main window): the frame a
    /// borderless themed window draws itself. "margin-rect" is the frame margin around the client
    /// area, "title-rect" where the caption text is drawn, "app-img-rect" where the window's app
    /// image (a message box's icon) is drawn. An unset rectangle draws nothing there.
    /// </summary>
    [Serializable]
    public class WindowTheme : ThemeElement
    {
        private Rectangle _marginRect = Rectangle.Empty;
        private Rectangle _titleRect = Rectangle.Empty;
        private Rectangle _appImageRect = Rectangle.Empty;

        public WindowTheme(UiElement e, StringTable st)
            : base(e, st)
        {
            this._marginRect = ParseRectangle(e["margin-rect"]);
            this._titleRect = ParseRectangle(e["title-rect"]);
            this._appImageRect = ParseRectangle(e["app-img-rect"]);
        }

        public Rectangle MarginRect
        {
            get { return this._marginRect; }
            set { this._marginRect = value; }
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
