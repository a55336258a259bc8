using System;
using VelleRa.Common;

namespace VelleRa.ApplySetting
{
    /// <summary>
    /// Represents a strong-typed collection of MouseMove objects that can be individually accessed by index
    /// </summary>
    [Serializable()]
    public class MouseMoveCollection : MouseMoveCollectionBase
    {
        /// <summary>
        /// Initializes a new instance of the MouseMoveCollection class
        /// </summary>
		public MouseMoveCollection()
        {
        }
    }
}
