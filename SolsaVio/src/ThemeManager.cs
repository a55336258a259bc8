/*
 * Keeps the list of theme metadata loaded from disk and tracks which theme and schema are current.
 * Load scans a Themes folder beside the executable, treating each subfolder as one theme. Select
 * then either switches the schema of the current theme or switches to another theme, raising
 * SchemaChanged or ThemeChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SolsaVio
{
    public class ThemeManager : IThemeManager
    {
        private List<IThemeMeta> _themes = new List<IThemeMeta>();
        private ThemeMeta _currentThemeMeta;
        private Theme _currentTheme;
        public List<IThemeMeta> Themes
        {
            get { return _themes; }
        }

        public Theme CurrentTheme
        {
            get { return _currentTheme; }
        }

        public IThemeMeta CurrentThemeMeta
        {
            get { return _currentThemeMeta; }
        }

        public event EventHandler ThemeChanged;
        public event EventHandler SchemaChanged;

        public ThemeManager()
        {

        }

        public void Load()
        {
            // A missing Themes folder makes GetDirectories throw here, outside the per-folder
            // catch.
            String path = Path.GetDirectoryName(Application.ExecutablePath);
            path = Path.Combine(path, "Themes");
            InnerLoad(path);
        }

        /// <summary>
        /// Unlike the folder scan, errors from loading this single path reach the caller.
        /// </summary>
        public IThemeMeta Load(String path)
        {
            return TryLoad(path);
        }

        public void Select(String themeId, String schemaId)
        {
            // For the same theme only the schema changes. Nothing happens, not even the event,
            // when the metadata rejects the schema id.
            if (_currentThemeMeta != null && _currentThemeMeta.ID == themeId)
            {
                if (!_currentThemeMeta.Select(schemaId)) return;
                _currentTheme.Select(schemaId);

                if (SchemaChanged != null) SchemaChanged(this, EventArgs.Empty);
                return;
            }

            // The loop does not stop at a match, so with duplicate IDs each one is loaded in turn.
            // The last one that loads stays current, and ThemeChanged is raised each time. A null
            // theme ends the method and keeps the previous theme.
            foreach (ThemeMeta meta in _themes)
            {
                if (meta.ID == themeId)
                {
                    meta.Select(schemaId);
                    Theme tmp = meta.LoadTheme();
                    if (tmp == null) return;
                    tmp.Select(schemaId);
                    _currentThemeMeta = meta;
                    _currentTheme = tmp;
                    if (ThemeChanged != null) ThemeChanged(this, EventArgs.Empty);
                }
            }
        }

        private void InnerLoad(String path)
        {
            String[] dirs = Directory.GetDirectories(path);
            foreach (String dir in dirs)
            {
                // A folder that is no readable theme is skipped, so the later themes still load.
                try
                {
                    TryLoad(dir);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.ToString());
                }
            }
        }

        /// <summary>
        /// The metadata is added only after Load returns, so a folder that throws never enters the
        /// list.
        /// </summary>
        private ThemeMeta TryLoad(String path)
        {
            ThemeMeta meta = new ThemeMeta();
            meta.Load(path);
            _themes.Add(meta);
            return meta;
        }
    }
}
