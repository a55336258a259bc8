/*
 * A list of Res items that adds nothing to its base list.
 */
using System;

namespace SolsaVio.Xml
{
    /// <summary>
    /// <see cref="Res"/>的强类型集合。
    /// </summary>
    [Serializable]
    public class ResCollection : ResCollectionBase
    {
        public ResCollection()
        {
        }
    }
}
