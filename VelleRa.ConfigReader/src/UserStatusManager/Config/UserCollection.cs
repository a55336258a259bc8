/*
 * Declares XML-serialisable types for the user status configuration: two classes that only add
 * public parameterless constructors to their base types, as XmlSerializer requires, and
 * UserCollection, the concrete List<User> used as the manager's Users list. The abstract
 * UserCollectionBase supplies the list behaviour, so the XML attributes on UserCollection decide
 * how the list is named when serialised.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

namespace VelleRa.ConfigReader.UserStatusManager.Config
{
    //
    // 注：生成的源代码可能需要至少 .NET Framework 2.0 版。
    //     
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class XmlNodeName : XmlNodeNameBase
    {
        public XmlNodeName()
        {
        }
    }

    //
    // 注：生成的源代码可能需要至少 .NET Framework 2.0 版。
    //     
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class XmlNodeAttr : XmlNodeAttrBase
    {
        public XmlNodeAttr()
        {
        }
    }

    //
    // 注：生成的源代码可能需要至少 .NET Framework 2.0 版。
    //     
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public abstract class UserCollectionBase : System.Collections.Generic.List<User>
    {
        protected UserCollectionBase()
        {
        }
    }

    /// <summary>
    /// When a UserCollection is serialised as the top-level object its element is named users, and
    /// IsNullable false means no nil root element is written.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("users", IsNullable = false)]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class UserCollection : UserCollectionBase
    {
        public UserCollection()
        {
        }
    }
}
