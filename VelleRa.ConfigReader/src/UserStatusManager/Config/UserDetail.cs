/*
 * Concrete, serializable UserDetail whose three constructors only forward the optional host
 * document and parent node to UserDetailBase, adding no members of its own.
 */
using System;
using System.Xml.Serialization;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ConfigReader.UserStatusManager.Config
{
    #region User
    /// <summary>
    /// 用户信息
    /// </summary>
    [Serializable]
    public class UserDetail : UserDetailBase
    {
        public UserDetail() { }

        public UserDetail(IXmlDocument document) : base(document) { }

        public UserDetail(IXmlDocument document, IXmlNode parent)
            : base(document, parent)
        { }
    }
    #endregion
}
