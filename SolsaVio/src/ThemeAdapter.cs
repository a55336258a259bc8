/*
 * Applies a theme to a Windows Forms control by combining two sources: the template entry for the
 * adapter's type and the entry for this particular control, found by its Name. SetTheme must run
 * first, because it stores the theme and both entries that every other member reads. It then
 * either merges the two entries property by property or applies whichever one exists. UpdateSchema
 * later re-applies only the font and colors. The GetApp methods resolve named extra resources in
 * the same control-before-type order and end at a default supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace SolsaVio
{
    public class ThemeAdapter<T> where T : ThemeElement
    {
        private String _type = String.Empty;
        private Theme _theme;
        private T _element = null;

        /// <summary>
        /// Control-specific entry, which stays null when no entry matches the control's name.
        /// </summary>
        private ThemeObject _object;

        private String _layoutPath = String.Empty;
        private List<BaseLayout> _layouts;
        public String Type
        {
            get { return _type; }
        }

        public Theme Theme
        {
            get { return _theme; }
        }

        public T Element
        {
            get { return _element; }
        }

        public ThemeObject Object
        {
            get { return _object; }
        }

        /// <summary>
        /// Null both when no control entry exists and when its theme is not of type T, because of
        /// the as cast.
        /// </summary>
        public T ObjElement
        {
            get { return _object != null ? _object.Theme as T : null; }
        }

        /// <summary>
        /// True only when a type default and a control entry with its own theme both exist; only
        /// then are the two merged.
        /// </summary>
        public bool ShouldMergeTheme
        {
            get { return _element != null && _object != null && _object.Theme != null; }
        }

        /// <summary>
        /// Prefers the type default over the control entry, which is the reverse of the
        /// per-property order in MergeTheme.
        /// </summary>
        public T AvailableElement
        {
            get
            {
                if (_element != null) return _element;
                if (_object != null) return _object.Theme as T;
                return null;
            }
        }

        public String LayoutPath
        {
            get { return _layoutPath; }
        }

        public List<BaseLayout> Layouts
        {
            get { return _layouts; }
        }

        public ThemeAdapter(String type)
        {
            _type = type;
        }

        public void SetTheme(Theme theme, ThemeObject parent, Control control)
        {
            SetTheme(theme, parent, control, false);
        }

        public void SetTheme(Theme theme, ThemeObject parent, Control control, bool updateTheme)
        {
            _theme = theme;
            // Looked up on every call, so passing a new theme replaces the type default.
            _element = _theme.Template.GetByType(_type) as T;

            // Top-level controls are found in the template by name, and children only among the
            // parent's child objects. TryGetValue leaves _object null when the name is missing.
            if (parent == null)
            {
                _object = _theme.Template.GetById(control.Name);
            }
            else
            {
                parent.ChildObjects.TryGetValue(control.Name, out _object);
            }

            // updateTheme only matters on the merge path, because UpdateTheme always moves the
            // control.
            if (ShouldMergeTheme)
            {
                MergeTheme(control, updateTheme);
            }
            else
            {
                UpdateTheme(control);
            }
        }

        /// <summary>
        /// Meant to run after SetTheme when the schema changes. Only the font and the two colors
        /// are re-read, so bounds, anchor and layouts stay as they were. An id of 0 on the control
        /// entry means unset: a control BgColor of 0 with a type default of 12 resolves id 12.
        /// </summary>
        public void UpdateSchema(Control c)
        {
            if (ShouldMergeTheme)
            {
                ThemeElement objTheme = _object.Theme;
                ThemeElement ele = _element;

                c.Font = _theme.GetFont(objTheme.Font > 0 ? objTheme.Font : ele.Font);
                _colorTmp = _theme.GetColor(objTheme.BgColor > 0 ? objTheme.BgColor : ele.BgColor);
                // Labels keep their current color when the lookup yields Color.Empty, while any
                // other control is given the result even if it is Empty.
                if (_colorTmp != Color.Empty || !(c is Label))
                {
                    c.BackColor = _colorTmp;
                }
                _colorTmp = _theme.GetColor(objTheme.ForeColor > 0 ? objTheme.ForeColor : ele.ForeColor);
                if (_colorTmp != Color.Empty || !(c is Label))
                {
                    c.ForeColor = _colorTmp;
                }
            }
            else
            {
                ThemeElement available = AvailableElement;
                c.Font = _theme.GetFont(available.Font);
                _colorTmp = _theme.GetColor(available.BgColor);
                if (_colorTmp != Color.Empty || !(c is Label))
                {
                    c.BackColor = _colorTmp;
                }
                _colorTmp = _theme.GetColor(available.ForeColor);
                if (_colorTmp != Color.Empty || !(c is Label))
                {
                    c.ForeColor = _colorTmp;
                }
            }
        }

        /// <summary>
        /// Plain pass-throughs to the theme for callers that hold ids, such as those on the theme
        /// classes.
        /// </summary>
        public Image GetImage(UInt16 vid)
        {
            return _theme.GetImage(vid);
        }

        public Icon GetIcon(UInt16 vid)
        {
            return _theme.GetIcon(vid);
        }

        public Font GetFont(UInt16 vid)
        {
            return _theme.GetFont(vid);
        }

        public Color GetColor(UInt16 vid)
        {
            return _theme.GetColor(vid);
        }

        /// <summary>
        /// Searches the control entry's app resources first. An id found there whose image resolves
        /// to null falls through to the type default instead of returning.
        /// </summary>
        public Image GetAppImage(String name, Image defaultValue)
        {
            UInt16 vid = 0;

            if (_object != null && _object.Theme != null && _object.Theme.AppResources != null && _object.Theme.AppResources.TryGetValue(name, out vid))
            {
                Image image = _theme.GetImage(vid);
                if (image != null)
                {
                    return image;
                }
            }

            // This path is skipped when there is no type default for this adapter's type.
            if (_element != null && _element.AppResources != null && _element.AppResources.TryGetValue(name, out vid))
            {
                Image image = _theme.GetImage(vid);
                if (image != null)
                {
                    return image;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Uses the same order and fallthrough as GetAppImage, for icons.
        /// </summary>
        public Icon GetAppIcon(String name, Icon defaultValue)
        {
            UInt16 vid = 0;

            if (_object != null && _object.Theme != null && _object.Theme.AppResources != null && _object.Theme.AppResources.TryGetValue(name, out vid))
            {
                Icon icon = _theme.GetIcon(vid);
                if (icon != null)
                {
                    return icon;
                }
            }

            if (_element != null && _element.AppResources != null && _element.AppResources.TryGetValue(name, out vid))
            {
                Icon icon = _theme.GetIcon(vid);
                if (icon != null)
                {
                    return icon;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Uses the same order and fallthrough as GetAppImage, for fonts.
        /// </summary>
        public Font GetAppFont(String name, Font defaultValue)
        {
            UInt16 vid = 0;

            if (_object != null && _object.Theme != null && _object.Theme.AppResources != null && _object.Theme.AppResources.TryGetValue(name, out vid))
            {
                Font font = _theme.GetFont(vid);
                if (font != null)
                {
                    return font;
                }
            }

            if (_element != null && _element.AppResources != null && _element.AppResources.TryGetValue(name, out vid))
            {
                Font font = _theme.GetFont(vid);
                if (font != null)
                {
                    return font;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Unlike the other GetApp methods, a found key returns whatever GetColor gives without any
        /// check, so a key on the control entry never falls back to the type default.
        /// </summary>
        public Color GetAppColor(String name, Color defaultValue)
        {
            UInt16 vid = 0;

            if (_object != null && _object.Theme != null && _object.Theme.AppResources != null && _object.Theme.AppResources.TryGetValue(name, out vid))
            {
                return _theme.GetColor(vid);
            }

            if (_element != null && _element.AppResources != null && _element.AppResources.TryGetValue(name, out vid))
            {
                return _theme.GetColor(vid);
            }
            return defaultValue;
        }

        /// <summary>
        /// Scratch value used only by UpdateSchema; MergeTheme uses a local variable instead.
        /// </summary>
        private Color _colorTmp;
        /// <summary>
        /// Each property takes the control entry's value unless that value is the unset marker, in
        /// which case the type default is used. The markers are Rectangle.Empty, AnchorStyles.None,
        /// DockStyle.None, TabIndex 0, id 0, an empty layout path and null layouts. With
        /// updateTheme set, the control keeps its location and only its size follows the theme.
        /// </summary>
        private void MergeTheme(Control c, bool updateTheme)
        {
            ThemeElement objTheme = _object.Theme;
            ThemeElement ele = _element;

            Rectangle rect = objTheme.Rect != Rectangle.Empty ? objTheme.Rect : ele.Rect;
            if (!updateTheme)
            {
                c.Location = rect.Location;
            }
            c.Size = rect.Size;
            // Forms skip anchor, dock and tab index. Every other control falls back to Left|Top
            // when neither entry sets an anchor.
            if (!(c is Form))
            {
                c.Anchor = objTheme.Anchor != AnchorStyles.None ? objTheme.Anchor : ele.Anchor;
                if (c.Anchor == AnchorStyles.None)
                {
                    c.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                }
                c.Dock = objTheme.Dock != DockStyle.None ? objTheme.Dock : ele.Dock;
                c.TabIndex = objTheme.TabIndex != 0 ? objTheme.TabIndex : ele.TabIndex;
            }
            c.Font = _theme.GetFont(objTheme.Font > 0 ? objTheme.Font : ele.Font);
            Color color = _theme.GetColor(objTheme.BgColor > 0 ? objTheme.BgColor : ele.BgColor);
            // Unlike UpdateSchema, an Empty color is skipped here for every control type, not only
            // for labels.
            if (color != Color.Empty)
                c.BackColor = color;
            color = _theme.GetColor(objTheme.ForeColor > 0 ? objTheme.ForeColor : ele.ForeColor);
            if (color != Color.Empty)
                c.ForeColor = color;

            _layoutPath = String.IsNullOrEmpty(objTheme.LayoutPath) ? ele.LayoutPath : objTheme.LayoutPath;
            _layouts = objTheme.Layouts != null ? objTheme.Layouts : ele.Layouts;
        }

        /// <summary>
        /// Used when only one source exists. Everything comes from AvailableElement with no
        /// fallback and no Empty checks, so colors are assigned even when they resolve to
        /// Color.Empty, and the control is always moved.
        /// </summary>
        private void UpdateTheme(Control c)
        {
            ThemeElement e = AvailableElement;
            c.Location = e.Rect.Location;
            c.Size = e.Rect.Size;
            if (!(c is Form))
            {
                c.Anchor = e.Anchor;
                if (e.Anchor == AnchorStyles.None)
                {
                    c.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                }
                c.Dock = e.Dock;
                c.TabIndex = e.TabIndex;
            }
            c.Font = _theme.GetFont(e.Font);
            c.BackColor = _theme.GetColor(e.BgColor);
            c.ForeColor = _theme.GetColor(e.ForeColor);

            _layoutPath = e.LayoutPath;
            _layouts = e.Layouts;
        }
    }
}
