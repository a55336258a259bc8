/*
 * Abstract serializable List of OutSideTool entries adding no members of its own.
 */
using System;
using System.Collections.Generic;

namespace VelleRa.ExtensionSetting
{
    [Serializable] public abstract class OutSideToolCollectionBase: List<OutSideTool>
    {
        protected OutSideToolCollectionBase()
        {
        }
    }
}
