using System;
using System.Collections.Generic;

namespace SolsaVio.Xml
{
    /// <summary>
    /// <see cref="UiElement"/>的强类型集合。
    /// </summary>
    [Serializable]
    public abstract class UiElementCollectionBase : List<UiElement>
    {
        protected UiElementCollectionBase()
        {
        }
    }

    /// <summary>
    /// <see cref="UiElement"/>的强类型集合。
    /// </summary>
    [Serializable]
    public class UiElementCollection : UiElementCollectionBase
    {
        public UiElementCollection()
        {
        }
    }
}
