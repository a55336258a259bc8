/*
 * Concrete serializable ShowBase subclass whose three constructors forward an optional document
 * and parent node to the base, adding nothing.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.CustomSetting
{
    [Serializable] public class Show: ShowBase
    {
        // Constructors
            public Show()
            {
            }

            public Show(IXmlDocument document)
             :  base(document)
            {
            }
            
            public Show(IXmlDocument document, IXmlNode parent)
             :  base(document, parent)
            {
            }
        
    }
}
