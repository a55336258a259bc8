namespace VelleRa.ExtensionSetting
{
 #region Using Directives

using System;
using Kumaraji.Xml.Stxd;
#endregion

/// <summary>
/// Represents an &lt;allow-url&gt; element.
/// </summary>
[Serializable]
public class AllowUrl : AllowUrlBase
{

    #region Public Methods

    /// <summary>Initializes a new instance of the AllowUrl class.</summary>
    public AllowUrl()
    {
    }

    /// <summary>Initializes a new instance of the AllowUrl class.</summary>
    /// <param name="document">The document that contains this.</param>
    public AllowUrl(IXmlDocument document) : base(document)
    {
    }

    /// <summary>Initializes a new instance of the AllowUrl class.</summary>
    /// <param name="document">The document that contains this.</param>
    /// <param name="parent">The direct parent node.</param>
    public AllowUrl(IXmlDocument document, IXmlNode parent) : base(document, parent)
    {
    }
    #endregion

}
}
