using System;
using VelleRa.Common;

namespace VelleRa.ExtensionSetting
{
    /// <summary>
    /// Represents a strong-typed collection of Pake objects that can be individually accessed by index
    /// </summary>
    [Serializable()]
    public class PakeCollection : PakeCollectionBase
    {
        /// <summary>
        /// Initializes a new instance of the PakeCollection class
        /// </summary>
		public PakeCollection()
        {
        }
    }
}
