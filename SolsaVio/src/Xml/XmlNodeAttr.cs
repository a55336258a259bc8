/*
 * String constants for the attribute names used in the theme XML. The constants sit on an abstract
 * base, and the derived XmlNodeAttr exposes them under its own name.
 */
namespace SolsaVio.Xml
{
    using System;

    public abstract class XmlNodeAttrBase
    {
        public const string Id = "id";
        public const string Vid = "vid";
        public const string Rid = "rid";
        public const string Type = "type";
        public const string Value = "value";
        public const string LayoutPath = "layout-path";
        public const string Name = "name";
        public const string Author = "author";
        public const string CopyRightShort = "copy-right-short";
        public const string CopyRightFull = "copy-right-full";
        /// <summary>
        /// The basic-info attribute names here match the literal names that BasicInfoBase reads and
        /// writes.
        /// </summary>
        public const string CreatedAt = "created-at";
        public const string Description = "description";
        public const string Version = "version";
        public const string Guid = "guid";
        public const string MainColor = "main-color";
        public const string ThumbFile = "thumb-file";
    }

    [Serializable()]	
	public class XmlNodeAttr : XmlNodeAttrBase
	{
    }
}
