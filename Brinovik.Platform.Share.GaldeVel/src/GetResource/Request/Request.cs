using System;
using System.Xml;

using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetResource.Request {
   #region Request

   /// <summary>
   /// Request 节点对象
   /// </summary>
   [Serializable]
   public class Request : RequestBase {

      #region Constructors and Destructor

      /// <summary>
      /// Parameterless Constructor
      /// </summary>
      public Request() { }

      /// <summary>
      /// 构建 Request
      /// </summary>
      /// <param name="document">节点所属的 XmlDocument 实例</param>
      public Request(IXmlDocument document) : base(document) { }

      /// <summary>
      /// 构建 Request
      /// </summary>
      /// <param name="document">节点所属的 XmlDocument 实例</param>
      /// <param name="parent">节点的父节点</param>
      public Request(IXmlDocument document, IXmlNode parent) : base(document, parent) { }
      #endregion // Constructors and Destructor
   }
   #endregion // Request
}
