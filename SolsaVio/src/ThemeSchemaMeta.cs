/*
 * Read-only summary of one theme schema, built from its parsed metadata: id, name, a main color
 * converted from a packed ARGB integer, and the thumbnail path resolved against the schema's
 * folder.
 */
using System;

namespace SolsaVio
{
	using System.Drawing;
	using System.IO;

    using SolsaVio.Xml;

    #region Brinovik UI XML ThemeSchemas
    [Serializable()]
	public class ThemeSchemaMeta : IThemaSchema
	{
		public ThemeSchemaMeta(string path, SchemaMeta meta)
		{
			this._id = meta.Id;
			this._name = meta.Name;
			this._mainColor = Color.FromArgb(meta.MainColor);
			// Path.Combine returns ThumbFile unchanged when it is already rooted; otherwise it
			// joins ThumbFile under path.
			this._thumbFile = Path.Combine(path, meta.ThumbFile);


		}

		private string _id = string.Empty;
		private string _name = string.Empty;
		private Color _mainColor = Color.Empty;
		private string _thumbFile = string.Empty;

		public string ID
		{
			get{return this._id;}
		}

		public string Name
		{
			get{return this._name;}
		}

		public Color MainColor
		{
			get{return this._mainColor;}
		}

		public string ThumbFile
		{
			get{return this._thumbFile;}
		}
	}

	#endregion
}
