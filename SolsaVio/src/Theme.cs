using System;
using System.Drawing;

namespace SolsaVio
{
	/// <summary>
	/// Themes
	/// </summary>
	[Serializable]
	public class Theme
	{
		public Theme()
		{
		}

		/// <summary>
		/// Loads the resources, template and package.
		/// </summary>
		/// <param name="path">The path to load the theme from.</param>
		public void Load( string path )
		{
			// A fresh StringTable is made per call and handed to all three loaders in this order;
			// Theme itself keeps no reference to it.
			StringTable __strings = new StringTable();

			_resource.Load( path, __strings );

			_schema.Load( path, __strings );

			_template.Load( path, __strings );
		}

		/// <summary>
		/// Selects the skin schema.
		/// </summary>
		/// <param name="schemaID">The schema identifier.</param>
		public void Select( string schemaID )
		{
			_schema.Select( schemaID );
		}

		/// <summary>
		/// Gets the color.
		/// </summary>
		/// <param name="vid">The view identifier.</param>
		public Color GetColor( ushort vid )
		{
			// The view identifier is first mapped through the schema chosen by Select, and the
			// lookup then uses the resulting resource identifier.
			ushort __rid = _schema.Map( vid );

			return _resource.GetColor( __rid );
		}

		/// <summary>
		/// Gets the font. We never guarantee that it should not return <c>null</c>.
		/// </summary>
		/// <param name="vid">The view identifier.</param>
		public Font GetFont( ushort vid )
		{
			ushort __rid = _schema.Map( vid );

			return _resource.GetFont( __rid );
		}

		/// <summary>
		/// Gets the image. We never guarantee that it should not return <c>null</c>.
		/// </summary>
		/// <param name="vid">The view identifier.</param>
		public Image GetImage( ushort vid )
		{
			ushort __rid = _schema.Map( vid );

			return _resource.GetImage( __rid );
		}

		/// <summary>
		/// Gets the icon. We never guarantee that it should not return <c>null</c>.
		/// </summary>
		/// <param name="vid">The view identifier.</param>
		public Icon GetIcon( ushort vid )
		{
			ushort __rid = _schema.Map( vid );

			return _resource.GetIcon( __rid );
		}

		/// <summary>
		/// Created with the object and never reassigned here, so the internal accessors never
		/// return null, even before Load.
		/// </summary>
		ThemeResources _resource = new ThemeResources();
		ThemeSchemas _schema = new ThemeSchemas();
		ThemeTemplates _template = new ThemeTemplates();

		internal ThemeResources Resource
		{
			get { return _resource; }
		}

		internal ThemeSchemas Schema
		{
			get { return _schema; }
		}

		internal ThemeTemplates Template
		{
			get { return _template; }
		}
	}
}
