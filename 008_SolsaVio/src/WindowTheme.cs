using System;
using SolsaVio.Xml;

namespace SolsaVio
{
    /// <summary>
    /// Base of the window themes (compact window, message box, main window).
    /// </summary>
    [Serializable]
    public class WindowTheme : ThemeElement
    {
        public WindowTheme(UiElement e, StringTable st)
            : base(e, st)
        {
        }
    }
}
