/*
 * Concrete UserBasic node type whose three constructors pass the optional document and parent to
 * UserBasicBase and add no behavior of their own.
 */
using System;
using Kumaraji.Xml.Stxd;
namespace VelleRa.ConfigReader.UserStatusManager.Config
{
    [Serializable]
    public class UserBasic : UserBasicBase
    {
        public UserBasic()
        {
        }

        public UserBasic(IXmlDocument document) : base(document)
        {
        }

        public UserBasic(IXmlDocument document, IXmlNode parent) : base(document, parent)
        {
        }

    }

}
