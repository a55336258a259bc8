/*
 * A list of UiObject items that adds nothing to its base list.
 */
using System;

namespace SolsaVio.Xml
{
    /// <summary>
    /// <see cref="UiObject"/>的强类型集合。
    /// </summary>
    [Serializable]
    public class UiObjectCollection : UiObjectCollectionBase
    {
        public UiObjectCollection()
        {
        }
    }
}
