/*
 * Holds one layout node read from an ElementLayout: its id, rectangle, anchor, dock and its cell
 * placement in LayoutPath, plus child nodes built recursively through Create. Create picks
 * FlowLayout or TableLayout by the element's Type, so a whole tree of layout descriptions is built
 * from the root element down. LayoutManager later turns this tree into FlowLayoutPanel and
 * TableLayoutPanel controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using SolsaVio.Xml;

namespace SolsaVio
{
    [Serializable]
    public class BaseLayout
    {
        private string _id = string.Empty;
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private Rectangle _rect = Rectangle.Empty;
        public Rectangle Rect
        {
            get { return _rect; }
            set { _rect = value; }
        }

        private AnchorStyles _anchor;
        public AnchorStyles Anchor
        {
            get { return _anchor; }
            set { _anchor = value; }
        }

        private DockStyle _dock;
        public DockStyle Dock
        {
            get { return _dock; }
            set { _dock = value; }
        }

        private int _tabIndex;
        public int TabIndex
        {
            get { return _tabIndex; }
            set { _tabIndex = value; }
        }

        private ushort _font;
        public ushort Font
        {
            get { return _font; }
            set { _font = value; }
        }

        private ushort _bgColor;
        public ushort BgColor
        {
            get { return _bgColor; }
            set { _bgColor = value; }
        }

        private ushort _foreColor;
        public ushort ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }

        private Rectangle _layoutPath = Rectangle.Empty;
        public Rectangle LayoutPath
        {
            get { return _layoutPath; }
            set { _layoutPath = value; }
        }

        /// <summary>
        /// Child nodes in element order. An entry is null when Create did not recognise the child's
        /// type, and LayoutManager skips such entries because a null never matches its `is
        /// TableLayout` or `is FlowLayout` checks.
        /// </summary>
        private List<BaseLayout> _layouts = new List<BaseLayout>();
        public List<BaseLayout> Layouts
        {
            get { return _layouts; }
        }

        public BaseLayout(ElementLayout e, StringTable st)
        {
            this._id = e.Id;
            this._rect = ThemeElement.ParseRectangle(e["rect"]);

            string anchorStr = e["anchor"];
            // An empty or missing value leaves the default None. Otherwise Enum.Parse needs exact
            // member names, accepts comma-separated flags such as "Top, Left", and throws on
            // unknown text.
            if (!string.IsNullOrEmpty(anchorStr))
                this._anchor = (AnchorStyles)Enum.Parse(typeof(AnchorStyles), anchorStr);
            string dockStr = e["dock"];
            if (!string.IsNullOrEmpty(dockStr))
                this._dock = (DockStyle)Enum.Parse(typeof(DockStyle), dockStr);

            // When this node sits inside a table, X and Y become its column and row, and Width and
            // Height become its column and row spans.
            this._layoutPath = ThemeElement.ParseRectangle(e.LayoutPath);

            foreach (ElementLayout el in e.Layouts)
            {
                BaseLayout bl = Create(el, st);
                this._layouts.Add(bl);
            }
        }

        /// <summary>
        /// Matching on Type is exact and case-sensitive, and any other value, including null,
        /// yields null.
        /// </summary>
        public static BaseLayout Create(ElementLayout element, StringTable st)
        {
            switch (element.Type)
            {
                case "flow":
                    return new FlowLayout(element, st);
                case "table":
                    return new TableLayout(element, st);
            }
            return null;
        }
    }

    

}
