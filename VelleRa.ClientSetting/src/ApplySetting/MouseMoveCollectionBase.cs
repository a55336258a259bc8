using System;
using System.Collections.Generic;

namespace VelleRa.ApplySetting
{
    /// <summary>
    /// Represents a strong-typed collection of MouseMove objects that can be individually accessed by index
    /// </summary>
#if WITH_XSD || WITH_XSD_BASE_ONLY
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Stxd", "3.0")]
#endif
    [Serializable()]
    public abstract class MouseMoveCollectionBase : List<MouseMove>
    {
        /// <summary>
        /// Initializes a new instance of the MouseMoveCollectionBase class
        /// </summary>
        protected MouseMoveCollectionBase()
        {
        }
    }
}
