// Stand-in for the outside XML data-binding runtime (Kumaraji.Xml.Stxd) that the generated
// settings and protocol classes of the tree are written against. Written from those callers:
// only the members they use, doing the real work over System.Xml.
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Kumaraji.Xml.Stxd
{
    /// <summary>An element object of a generated class: parses itself from and writes itself to XML.</summary>
    public interface IXmlNode
    {
        IXmlDocument Document { get; set; }
        IXmlNode Parent { get; set; }
        void FromXmlNode(XmlNode node);
        XmlNode ToXmlNode(XmlDocument doc, string name);
        void ReadFrom(XmlReader reader);
        void WriteTo(XmlWriter writer, string name);
    }

    /// <summary>A root element object that loads itself from a stream, file, reader or string.</summary>
    public interface IXmlDocument
    {
        void Load(Stream stream);
        void Load(string fileName);
        void Load(TextReader txtReader);
        void LoadXml(string xml);
        XmlDocument ToXmlDocument();
    }

    /// <summary>Turns attribute values into the text the generated readers parse back.</summary>
    public static class TypeConvert
    {
        public static string ToString(string value) { return value; }
        public static string ToString(bool value) { return value.ToString(); }
        public static string ToString(int value) { return value.ToString(CultureInfo.InvariantCulture); }
        public static string ToString(long value) { return value.ToString(CultureInfo.InvariantCulture); }
        public static string ToString(TimeSpan value) { return value.ToString(); }
        public static string ToString(DateTime value) { return value.ToString(); }
    }

    /// <summary>Adds attributes to DOM nodes.</summary>
    public static class DomHelper
    {
        /// <summary>Always writes the attribute; null is written as an empty value.</summary>
        public static void AddAttribute(XmlNode node, string name, string value)
        {
            XmlElement element = node as XmlElement;
            if (element != null)
            {
                element.SetAttribute(name, value ?? "");
                return;
            }
            XmlAttribute attr = node.OwnerDocument.CreateAttribute(name);
            attr.Value = value ?? "";
            node.Attributes.SetNamedItem(attr);
        }

        /// <summary>Leaves the attribute out when the value equals its default.</summary>
        public static void AddAttribute(XmlNode node, string name, string value, string defaultValue)
        {
            if (string.Equals(value, defaultValue, StringComparison.Ordinal))
                return;
            AddAttribute(node, name, value);
        }
    }

    /// <summary>Writes attributes to an XmlWriter positioned right after a start tag.</summary>
    public static class XmlWriterHelper
    {
        public static void AddAttribute(XmlWriter writer, string name, string value)
        {
            writer.WriteAttributeString(name, value ?? "");
        }

        public static void AddAttribute(XmlWriter writer, string name, string value, string defaultValue)
        {
            if (string.Equals(value, defaultValue, StringComparison.Ordinal))
                return;
            AddAttribute(writer, name, value);
        }
    }

    /// <summary>Named by aliases of the generated code; no member is used.</summary>
    public static class XmlReaderHelper
    {
    }

    /// <summary>Raised by the generated readers on a missing or unreadable attribute.</summary>
    [Serializable]
    public class StxdParsingException : Exception
    {
        private readonly string _nodeName;
        private readonly string _attributeName;

        protected StxdParsingException(string message, string nodeName, string attributeName, Exception innerException)
            : base(message, innerException)
        {
            _nodeName = nodeName;
            _attributeName = attributeName;
        }

        protected StxdParsingException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public string NodeName { get { return _nodeName; } }
        public string AttributeName { get { return _attributeName; } }

        public static StxdParsingException CreateAbsenceOfAttribute(string nodeName, string attributeName)
        {
            return new StxdParsingException(
                string.Format("Element <{0}> lacks the required attribute '{1}'.", nodeName, attributeName),
                nodeName, attributeName, null);
        }

        public static StxdParsingException CreateInvalidAttribute(string nodeName, string attributeName, string attributeValue, Exception innerException)
        {
            return new StxdParsingException(
                string.Format("Element <{0}> has an invalid value '{2}' in attribute '{1}'.", nodeName, attributeName, attributeValue),
                nodeName, attributeName, innerException);
        }
    }
}

namespace Kumaraji
{
    /// <summary>Where the per-user data XML files live.</summary>
    public static class DataXmlDocument
    {
        private static string _defaultDataConfigDirectory;

        public static string DefaultDataConfigDirectory
        {
            get { return _defaultDataConfigDirectory; }
            set { _defaultDataConfigDirectory = value; }
        }
    }
}

// Namespaces of the library that the generated files import without using a member of them.
namespace Kumaraji.Xml { public static class KumarajiXmlMarker { } }
namespace Kumaraji.Xml.Linq { public static class KumarajiXmlLinqMarker { } }
namespace Kumaraji.Xml.Serialization { public static class KumarajiXmlSerializationMarker { } }
namespace Kumaraji.Xml.Schema { public static class KumarajiXmlSchemaMarker { } }
namespace Kumaraji.Xml.Stxd.Builder { public static class KumarajiStxdBuilderMarker { } }
namespace Kumaraji.ObjectModel { public static class KumarajiObjectModelMarker { } }
namespace Kumaraji.Xml.Expression { public static class KumarajiXmlExpressionMarker { } }
namespace Kumaraji.Reflection { public static class KumarajiReflectionMarker { } }
namespace Kumaraji.Data { public static class KumarajiDataMarker { } }
namespace Kumaraji.Collections { public static class KumarajiCollectionsMarker { } }
