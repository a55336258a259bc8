using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SolsaVio.Xml;

namespace SolsaVio
{
    /// <summary>
    /// The settings every themed control reads from a template element: bounds, anchoring, font
    /// and colours, layouts, and the named app resources. Colour, font and image values are view
    /// ids from the StringTable; 0 means "not set".
    /// </summary>
    [Serializable]
    public class ThemeElement
    {
        private Rectangle _rect = Rectangle.Empty;
        private AnchorStyles _anchor = AnchorStyles.None;
        private DockStyle _dock = DockStyle.None;
        private int _tabIndex;
        private ushort _font;
        private ushort _bgColor;
        private ushort _foreColor;
        private ushort _borderColor;
        private ushort _bgImage;
        private string _layoutPath;
        private List<BaseLayout> _layouts;
        private Dictionary<string, ushort> _appResources = new Dictionary<string, ushort>();

        public ThemeElement(UiElement e, StringTable st)
        {
            this._rect = ParseRectangle(e["rect"]);
            string anchorStr = e["anchor"];
            if (!string.IsNullOrEmpty(anchorStr))
                this._anchor = (AnchorStyles)Enum.Parse(typeof(AnchorStyles), anchorStr, true);
            string dockStr = e["dock"];
            if (!string.IsNullOrEmpty(dockStr))
                this._dock = (DockStyle)Enum.Parse(typeof(DockStyle), dockStr, true);
            this._tabIndex = ParseInt(e["tab-index"]);
            this._font = st.Translate(e["font"]);
            this._bgColor = st.Translate(e["bg-color"]);
            this._foreColor = st.Translate(e["fore-color"]);
            this._borderColor = st.Translate(e["border-color"]);
            this._bgImage = st.Translate(e["bg-img"]);

            this._layoutPath = e.LayoutPath;
            // Null, not empty, when the element has no layouts: ThemeAdapter then takes the type
            // default's layouts for a control object.
            if (e.Layouts.Count > 0)
            {
                this._layouts = new List<BaseLayout>();
                foreach (ElementLayout el in e.Layouts)
                {
                    this._layouts.Add(BaseLayout.Create(el, st));
                }
            }

            // Every prop is also an app resource under its own name, so a control can look up a
            // named image or colour (a tool item's name, "Information", "close-btn-img", ...).
            foreach (ElementProperty ep in e.Props)
            {
                this._appResources[ep.Name] = st.Translate(ep.Value);
            }
        }

        /// <summary>
        /// Builds the theme class that belongs to the element's type; a type with no class of its
        /// own gets a plain ThemeElement.
        /// </summary>
        public static ThemeElement Create(UiElement e, StringTable st)
        {
            switch (e.Type)
            {
                case "button": return new ButtonTheme(e, st);
                case "label": return new LabelTheme(e, st);
                case "hoverable-label": return new HoverableElement(e, st);
                case "radio-button": return new RadioButtonElement(e, st);
                case "combo-box": return new ComboBoxTheme(e, st);
                case "address-box": return new AddressBoxTheme(e, st);
                case "search-box": return new SearchBoxTheme(e, st);
                case "context-menu": return new ContextMenuTheme(e, st);
                case "main-menu": return new MainMenuTheme(e, st);
                case "tool-strip": return new ToolStripTheme(e, st);
                case "status-bar": return new StatusStripTheme(e, st);
                case "main-tab": return new MainTabTheme(e, st);
                case "side-tab": return new SideTabTheme(e, st);
                case "microimage-list": return new MicroImageTheme(e, st);
                case "title-bar": return new TitleBarTheme(e, st);
                case "sys-buttons": return new SystemButtonsTheme(e, st);
                case "download-task-list": return new DownloadTaskListTheme(e, st);
                case "progress-bar": return new ProgressBarTheme(e, st);
                case "compact-window": return new CompactWindowTheme(e, st);
                case "message-box": return new MessageBoxTheme(e, st);
                case "main-window": return new MainWindowTheme(e, st);
            }
            return new ThemeElement(e, st);
        }

        #region Parsers
        /// <summary>
        /// "true"/"false" (any case); a missing or unreadable value gives defaultValue.
        /// </summary>
        public static bool ParseBool(string s, bool defaultValue)
        {
            bool result;
            if (string.IsNullOrEmpty(s) || !bool.TryParse(s.Trim(), out result))
                return defaultValue;
            return result;
        }

        public static bool ParseBool(string s)
        {
            return ParseBool(s, false);
        }

        /// <summary>
        /// A missing value gives 0.
        /// </summary>
        public static int ParseInt(string s)
        {
            if (string.IsNullOrEmpty(s))
                return 0;
            return int.Parse(s.Trim(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// "x,y,width,height"; a missing value gives Rectangle.Empty, which means "not set".
        /// </summary>
        public static Rectangle ParseRectangle(string s)
        {
            if (string.IsNullOrEmpty(s))
                return Rectangle.Empty;
            int[] v = ParseInts(s, 4);
            return new Rectangle(v[0], v[1], v[2], v[3]);
        }

        /// <summary>
        /// "all" or "left,top,right,bottom"; a missing value gives Padding.Empty.
        /// </summary>
        public static Padding ParsePadding(string s)
        {
            if (string.IsNullOrEmpty(s))
                return Padding.Empty;
            if (s.IndexOf(',') < 0)
                return new Padding(ParseInt(s));
            int[] v = ParseInts(s, 4);
            return new Padding(v[0], v[1], v[2], v[3]);
        }

        /// <summary>
        /// A ThemeDrawStyle name (any case); a missing or unreadable value gives defaultValue.
        /// </summary>
        public static ThemeDrawStyle ParseThemeDrawStyle(string s, ThemeDrawStyle defaultValue)
        {
            if (string.IsNullOrEmpty(s))
                return defaultValue;
            try
            {
                return (ThemeDrawStyle)Enum.Parse(typeof(ThemeDrawStyle), s.Trim(), true);
            }
            catch (ArgumentException)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// An Appearance name (any case); a missing value gives Appearance.Normal.
        /// </summary>
        public static Appearance ParseAppearance(string s)
        {
            if (string.IsNullOrEmpty(s))
                return Appearance.Normal;
            return (Appearance)Enum.Parse(typeof(Appearance), s.Trim(), true);
        }

        /// <summary>
        /// Exactly count comma-separated integers.
        /// </summary>
        internal static int[] ParseInts(string s, int count)
        {
            string[] parts = s.Split(',');
            if (parts.Length != count)
                throw new FormatException(string.Format("\"{0}\" does not hold {1} numbers.", s, count));
            int[] result = new int[count];
            for (int i = 0; i < count; i++)
                result[i] = int.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
            return result;
        }
        #endregion

        /// <summary>
        /// Whether the element names any image.
        /// </summary>
        public virtual bool HasImages()
        {
            return this._bgImage != 0;
        }

        #region Properties
        public Rectangle Rect
        {
            get { return this._rect; }
            set { this._rect = value; }
        }

        public AnchorStyles Anchor
        {
            get { return this._anchor; }
            set { this._anchor = value; }
        }

        public DockStyle Dock
        {
            get { return this._dock; }
            set { this._dock = value; }
        }

        public int TabIndex
        {
            get { return this._tabIndex; }
            set { this._tabIndex = value; }
        }

        public ushort Font
        {
            get { return this._font; }
            set { this._font = value; }
        }

        public ushort BgColor
        {
            get { return this._bgColor; }
            set { this._bgColor = value; }
        }

        public ushort ForeColor
        {
            get { return this._foreColor; }
            set { this._foreColor = value; }
        }

        public ushort BorderColor
        {
            get { return this._borderColor; }
            set { this._borderColor = value; }
        }

        /// <summary>
        /// The "bg-img" view id (lower-case b: the theme classes that derive from this one have
        /// their own BgImage).
        /// </summary>
        public ushort bgImage
        {
            get { return this._bgImage; }
            set { this._bgImage = value; }
        }

        public string LayoutPath
        {
            get { return this._layoutPath; }
            set { this._layoutPath = value; }
        }

        public List<BaseLayout> Layouts
        {
            get { return this._layouts; }
        }

        /// <summary>
        /// Named view ids (prop name to view id) for GetAppImage, GetAppColor and the like.
        /// </summary>
        public Dictionary<string, ushort> AppResources
        {
            get { return this._appResources; }
        }
        #endregion
    }
}
