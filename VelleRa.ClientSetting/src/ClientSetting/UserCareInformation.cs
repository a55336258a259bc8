/*
 * Declares UserCareInformation, whose three constructors only hand the Stxd document and parent
 * node, when given, to UserCareInformationBase.
 */
using System;
using System.Xml;
using System.Windows.Forms;

using VelleRa.Base;
using VelleRa.Common;

namespace VelleRa.ClientSetting 
{
    #region ClientSettingMgr

    [Serializable]
    public class UserCareInformation : UserCareInformationBase 
    {
        public UserCareInformation() { }

        public UserCareInformation(Kumaraji.Xml.Stxd.IXmlDocument document) : base(document) { }

        public UserCareInformation(Kumaraji.Xml.Stxd.IXmlDocument document, Kumaraji.Xml.Stxd.IXmlNode parent) : base(document, parent) { }

    }
    #endregion
}
