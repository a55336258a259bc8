/*
 * Reads a theme's metadata from meta.fct in a theme folder and copies its basic fields. It also
 * builds one ThemeSchemaMeta per schema entry and keeps one of them as the current schema. Load
 * must run first, because Select searches the schemas that Load built and LoadTheme uses the
 * folder path that Load stored. Before Load, the strings are empty, Schemas is empty and
 * CurrentSchema is null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SolsaVio.Xml;

namespace SolsaVio
{
    [Serializable]
    public class ThemeMeta : IThemeMeta
    {
        private string _path = string.Empty;
        private string _id = string.Empty;
        private string _name = string.Empty;
        private string _author = string.Empty;

        private string _copyRightShort = string.Empty;
        private string _copyRightFull = string.Empty;
        /// <summary>
        /// Until Load runs, this holds the time the object was constructed.
        /// </summary>
        private DateTime _createdAt = DateTime.Now;
        private string _decription = string.Empty;
        private string _version = string.Empty;
        /// <summary>
        /// Load fills this list only with ThemeSchemaMeta objects. The cast on the first entry and
        /// the typed foreach in Select both depend on that, so any other IThemaSchema added through
        /// Schemas makes Select throw InvalidCastException.
        /// </summary>
        private List<IThemaSchema> _schemas = new List<IThemaSchema>();
        private ThemeSchemaMeta _currentSchema;

        public string ID
        {
            get { return this._id; }
        }

        public string Name
        {
            get { return this._name; }
        }

        public string Author
        {
            get { return this._author; }
        }

        public string CopyRightShort
        {
            get { return this._copyRightShort; }
        }

        public string CopyRightFull
        {
            get { return this._copyRightFull; }
        }

        public DateTime CreatedAt
        {
            get { return this._createdAt; }
        }

        public string Description
        {
            get { return this._decription; }
        }

        public string Version
        {
            get { return this._version; }
        }

        public List<IThemaSchema> Schemas
        {
            get { return this._schemas; }
        }

        internal ThemeSchemaMeta CurrentSchema
        {
            get { return this._currentSchema; }
        }

        #region ロード
        public ThemeMeta()
        {
        }

        /// <summary>
        /// The folder is stored before the file name is appended, because schemas and LoadTheme
        /// need the folder itself. The schema list is not cleared, so a second Load appends to the
        /// schemas from the first.
        /// </summary>
        public void Load(string path)
        {
            this._path = path;
            path = Path.Combine(path, "meta.fct");
            FlaThemeMeta flaMeta = new FlaThemeMeta();
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                flaMeta.Load(fs);
            }
            this._id = flaMeta.BasicInfo.Guid;
            this._name = flaMeta.BasicInfo.Name;
            this._author = flaMeta.BasicInfo.Author;
            this._copyRightShort = flaMeta.BasicInfo.CopyRightShort;
            this._copyRightFull = flaMeta.BasicInfo.CopyRightFull;
            this._createdAt = flaMeta.BasicInfo.CreatedAt;
            this._decription = flaMeta.BasicInfo.Description;
            this._version = flaMeta.BasicInfo.Version;
            foreach (SchemaMeta schMeta in flaMeta.Schemas.Metas)
            {
                ThemeSchemaMeta schema = new ThemeSchemaMeta(this._path, schMeta);
                this._schemas.Add(schema);
            }
            // The first listed schema becomes current. If the file lists no schemas, this throws
            // ArgumentOutOfRangeException.
            this._currentSchema = (ThemeSchemaMeta)this._schemas[0];
        }
        #endregion

        #region スキーマ選択
        /// <summary>
        /// Returns true only when the current schema changes. For example, if "a" is current,
        /// Select("a") returns false, while Select("b") returns true when a schema "b" exists. An
        /// unknown ID also returns false and leaves the current schema as it was.
        /// </summary>
        public bool Select(string schemaID)
        {
            if (this._currentSchema != null && 
                this._currentSchema.ID == schemaID)
            {
                return false;
            }
            foreach (ThemeSchemaMeta scm in this._schemas)
            {
                if (scm.ID == schemaID)
                {
                    this._currentSchema = scm;
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Each call builds a new Theme from the stored folder. Any exception is written to Trace
        /// and turned into a null result, so callers must check for null.
        /// </summary>
        public Theme LoadTheme()
        {
            try
            {
                Theme t = new Theme();
                t.Load(this._path);
                return t;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return null;
            }
        }
    }
}
