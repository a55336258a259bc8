using System;
using Kumaraji.Xml.Stxd;


namespace SolsaVio.Xml
{
    /// <summary>
    /// UI elewment instance.
    /// </summary>
    [Serializable]
    public class UiObject : UiObjectBase
    {
        #region 构造函数

        /// <summary>
        /// 初始化 UiObject 类。
        /// </summary>
        public UiObject() { }

        /// <summary>
        /// 初始化 UiObject 类。
        /// </summary>
        public UiObject(IXmlDocument document) : base(document) { }

        /// <summary>
        /// 初始化 UiObject 类。
        /// </summary>
        public UiObject(IXmlDocument document, IXmlNode parent) : base(document, parent) { }

        #endregion
    }

}
