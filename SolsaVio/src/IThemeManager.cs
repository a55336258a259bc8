/*
 * Contracts for the theme catalogue. Each theme meta lists its color schemas. The manager loads
 * metas, selects a theme and schema by ID, and raises ThemeChanged and SchemaChanged.
 */
using System;
using System.Collections.Generic;
namespace SolsaVio
{
    public interface IThemaSchema
    {
        string ID
        { get; }
        string Name
        { get; }
        System.Drawing.Color MainColor
        { get; }
        string ThumbFile
        { get; }
    }
    public interface IThemeMeta
    {
        string ID 
        { get; }
        string Name 
        { get; }
        string Author 
        { get; }
        string CopyRightShort 
        { get; }
        string CopyRightFull
        { get; }
        DateTime CreatedAt 
        { get; }
        string Description 
        { get; }
        string Version 
        { get; }
        List<IThemaSchema> Schemas
        {
            get;
        }
    }
    public interface IThemeManager
    {
        List<IThemeMeta> Themes
        { get; }
        Theme CurrentTheme
        { get; }
        /// <summary>
        /// Select takes both IDs, so a schema is always named together with its theme.
        /// </summary>
        void Select(string themeID, string schemaID);
        void Load();
        /// <summary>
        /// Load(path) returns the meta read from one path. Load() takes no path and returns
        /// nothing.
        /// </summary>
        IThemeMeta Load(string path);
        event EventHandler ThemeChanged;
        event EventHandler SchemaChanged;
    }
}
