using System;
using System.Collections.Generic;

namespace VelleRa.CustomSetting
{
    /// <summary>
    /// Represents a strong-typed collection of SideBarHideToolItem objects that can be individually accessed by index
    /// </summary>
#if WITH_XSD || WITH_XSD_BASE_ONLY
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Stxd", "3.0")]
#endif
    [Serializable()]
    public abstract class SideBarHideToolItemCollectionBase : List<SideBarHideToolItem>
    {
        /// <summary>
        /// Initializes a new instance of the SideBarHideToolItemCollectionBase class
        /// </summary>
        protected SideBarHideToolItemCollectionBase()
        {
        }
    }
}
