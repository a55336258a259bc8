using System;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.SendUserInfo.Request {
   #region XmlNodeName

   /// <summary>
   /// XmlNodeName 节点对象
   /// </summary>
   [Serializable]
   public class XmlNodeName : XmlNodeNameBase {
       #region Constructors and Destructor

      /// <summary>
      /// Parameterless Constructor
      /// </summary>
      public XmlNodeName() { }
      #endregion // Constructors and Destructor
   }
   #endregion // XmlNodeName

   #region XmlNodeAttr

   /// <summary>
   /// XmlNodeAttr 节点对象
   /// </summary>
   [Serializable]
   public class XmlNodeAttr : XmlNodeAttrBase {
       #region Constructors and Destructor

      /// <summary>
      /// Parameterless Constructor
      /// </summary>
      public XmlNodeAttr() { }
      #endregion // Constructors and Destructor
   }
   #endregion // XmlNodeAttr

   #region UserAccount

   /// <summary>
   /// UserAccount 节点对象
   /// </summary>
   [Serializable]
   public class UserAccount : UserAccountBase {

      #region Constructors and Destructor

      /// <summary>
      /// Parameterless Constructor
      /// </summary>
      public UserAccount() { }

      /// <summary>
      /// 构建 UserAccount
      /// </summary>
      /// <param name="document">节点所属的 XmlDocument 实例</param>
      public UserAccount(IXmlDocument document) : base(document) { }

      /// <summary>
      /// 构建 UserAccount
      /// </summary>
      /// <param name="document">节点所属的 XmlDocument 实例</param>
      /// <param name="parent">节点的父节点</param>
      public UserAccount(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
      #endregion // Constructors and Destructor
   }
   #endregion // UserAccount
}
