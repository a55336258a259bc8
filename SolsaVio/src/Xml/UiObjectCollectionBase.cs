using System;
using System.Collections.Generic;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
    /// <summary>
    /// <see cref="UiObject"/>的强类型集合。
    /// </summary>
    [Serializable]
    public abstract class UiObjectCollectionBase : List<UiObject>
    {
        #region 构造函数。
        /// <summary>
        /// 初始化<see cref="UiObjectCollectionBase"/>类（或其派生类）的一个新实例。
        /// </summary>
        protected UiObjectCollectionBase()
        {
        }
        #endregion
    }
}
