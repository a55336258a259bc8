using System;
using System.Collections.Generic;
using Kumaraji.Xml.Stxd;
using System.Xml;

namespace SolsaVio.Xml
{
    /// <summary>
    /// Map のコレクションクラスです．
    /// </summary>
    [Serializable]
    public abstract class MapCollectionBase : List<Map>
    {
        /// <summary>
        /// Protected, so instances come only from derived classes such as MapCollection, which
        /// ThemeSchemaBase.Maps uses.
        /// </summary>
        protected MapCollectionBase() {}
    }
//-----------------------------------------------
//	End of generated class.
//-----------------------------------------------
}
