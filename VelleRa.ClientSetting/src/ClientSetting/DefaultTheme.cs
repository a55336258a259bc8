/*
 * Concrete serializable DefaultThemeBase whose three constructors pass an optional document and
 * parent node straight to the base, adding nothing.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ClientSetting
{
    [Serializable]
    public class DefaultTheme: DefaultThemeBase
    {
        // Constructors
            public DefaultTheme()
            {
            }

            public DefaultTheme(IXmlDocument document)
             :  base(document)
            {
            }
            
            public DefaultTheme(IXmlDocument document, IXmlNode parent)
             :  base(document, parent)
            {
            }
        
    }
}
