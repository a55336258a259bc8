using System;
using System.Collections.Generic;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
    /// <summary>
    /// <see cref="ThemeSchema"/>的强类型集合。
    /// </summary>
    [Serializable]
    public abstract class ThemeSchemaCollectionBase : List<ThemeSchema>
    {
        #region 构造函数。
        /// <summary>
        /// 初始化<see cref="ThemeSchemaCollectionBase"/>类（或其派生类）的一个新实例。
        /// </summary>
        protected ThemeSchemaCollectionBase()
        {
        }
        #endregion
    }

    /// <summary>
    /// <see cref="ThemeSchema"/>的强类型集合。
    /// </summary>
    [Serializable]
    public class ThemeSchemaCollection : ThemeSchemaCollectionBase
    {
        #region 构造函数。
        /// <summary>
        /// 初始化<see cref="ThemeSchemaCollection"/>类（或其派生类）的一个新实例。
        /// </summary>
        public ThemeSchemaCollection()
        {
        }
        #endregion
    }
}
