using System;
using System.Collections.Generic;
using System.IO;
using SolsaVio.Xml;

namespace SolsaVio
{
    /// <summary>
    /// The control settings of a theme, read from template.fct: a default element per control
    /// type, and the objects that set up named controls (and their named children).
    /// </summary>
    [Serializable]
    public class ThemeTemplates
    {
        private Dictionary<string, ThemeElement> _types = new Dictionary<string, ThemeElement>();
        private Dictionary<string, ThemeObject> _objects = new Dictionary<string, ThemeObject>();

        public void Load(string path, StringTable st)
        {
            path = Path.Combine(path, "template.fct");
            FlaThemeTemplates flaTemplates = new FlaThemeTemplates();
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                flaTemplates.Load(fs);
            }
            // When a type or an id repeats, the later entry wins.
            if (flaTemplates.Template != null)
            {
                foreach (UiElement e in flaTemplates.Template.Elements)
                {
                    this._types[e.Type] = ThemeElement.Create(e, st);
                }
            }
            if (flaTemplates.Instance != null)
            {
                foreach (UiObject obj in flaTemplates.Instance.Objects)
                {
                    this._objects[obj.Id] = new ThemeObject(obj, st);
                }
            }
        }

        /// <summary>
        /// The default element of a control type, or null.
        /// </summary>
        public ThemeElement GetByType(string type)
        {
            ThemeElement e;
            if (type != null && this._types.TryGetValue(type, out e))
                return e;
            return null;
        }

        /// <summary>
        /// The top-level object of a control name, or null.
        /// </summary>
        public ThemeObject GetById(string id)
        {
            ThemeObject obj;
            if (id != null && this._objects.TryGetValue(id, out obj))
                return obj;
            return null;
        }
    }
}
