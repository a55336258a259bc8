using System;
using System.Collections.Generic;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
    /// <summary>
    /// <see cref="Res"/>的强类型集合。
    /// </summary>
    [Serializable]
    public abstract class ResCollectionBase : List<Res>
    {
        #region 构造函数。
        /// <summary>
        /// 初始化<see cref="ResCollectionBase"/>类（或其派生类）的一个新实例。
        /// </summary>
        protected ResCollectionBase()
        {
        }
        #endregion
    }
}
