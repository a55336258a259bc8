/*
 * String constants for element names in the theme XML. They cover schemas, resources, templates,
 * UI elements with their properties and layouts, object instances, and metadata. XmlNodeName
 * inherits them, so callers can use either class name.
 */
namespace SolsaVio.Xml
{
    using System;

    public abstract class XmlNodeNameBase
    {
        public const string FlaThemeSchemas = "fla-theme-schemas";
        public const string Schema = "schema";
        public const string ThemeSchema = "theme-schema";
        public const string Map = "map";
        public const string FlaThemeResources = "fla-theme-resources";
        public const string Group = "group";
        public const string ResourceGroup = "resource-group";
        public const string Res = "res";
        public const string FlaThemeTemplates = "fla-theme-templates";
        public const string Template = "template";
        public const string Element = "element";
        public const string UiElement = "ui-element";
        /// <summary>
        /// Prop and Propertie share the same value, so either constant matches the same element.
        /// </summary>
        public const string Prop = "prop";
        public const string ElementProperty = "element-property";
        public const string Layout = "layout";
        public const string ElementLayout = "element-layout";
        public const string Propertie = "prop";
        public const string Instance = "instance";
        public const string Object = "object";
        public const string UiObject = "ui-object";
        public const string ChildObject = "child-object";
        public const string FlaThemeMeta = "fla-theme-meta";
        /// <summary>
        /// Matches the default element name BasicInfoBase uses when no name is given.
        /// </summary>
        public const string BasicInfo = "basic-info";
        public const string Schemas = "schemas";
        public const string SchemaMetas = "schema-metas";
        public const string Meta = "meta";
        public const string SchemaMeta = "schema-meta";
    }

    [Serializable()]	
	public class XmlNodeName : XmlNodeNameBase
	{
    }
}
