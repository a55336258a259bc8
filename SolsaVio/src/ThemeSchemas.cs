using System;
using System.Collections.Generic;
using System.IO;
using SolsaVio.Xml;

namespace SolsaVio
{
    /// <summary>
    /// The colour schemes of a theme, read from schema.fct. A scheme maps view ids (the names the
    /// templates use) to resource ids (the names in res.fct).
    /// </summary>
    [Serializable]
    public class ThemeSchemas
    {
        private Dictionary<string, Dictionary<ushort, ushort>> _schemas = new Dictionary<string, Dictionary<ushort, ushort>>();
        private Dictionary<ushort, ushort> _current;

        /// <summary>
        /// Reads schema.fct in the theme folder. The first scheme of the file is current until
        /// Select picks another.
        /// </summary>
        public void Load(string path, StringTable st)
        {
            path = Path.Combine(path, "schema.fct");
            FlaThemeSchemas flaSchemas = new FlaThemeSchemas();
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                flaSchemas.Load(fs);
            }
            foreach (ThemeSchema schema in flaSchemas.Schemas)
            {
                Dictionary<ushort, ushort> map = new Dictionary<ushort, ushort>();
                foreach (Map m in schema.Maps)
                {
                    map[st.Translate(m.Vid)] = st.Translate(m.Rid);
                }
                this._schemas[schema.Id] = map;
                if (this._current == null)
                    this._current = map;
            }
        }

        /// <summary>
        /// Makes the scheme with this id current; an unknown id leaves the current one.
        /// </summary>
        public void Select(string schemaID)
        {
            Dictionary<ushort, ushort> map;
            if (schemaID != null && this._schemas.TryGetValue(schemaID, out map))
                this._current = map;
        }

        /// <summary>
        /// The resource id of a view id in the current scheme. A view id the scheme does not map is
        /// used as the resource id itself, so templates may name resources directly.
        /// </summary>
        public ushort Map(ushort vid)
        {
            ushort rid;
            if (this._current != null && this._current.TryGetValue(vid, out rid))
                return rid;
            return vid;
        }
    }
}
