using System;
using VelleRa.Common;

namespace VelleRa.ApplySetting
{
    /// <summary>
    /// Represents a strong-typed collection of Key objects that can be individually accessed by index
    /// </summary>
    [Serializable()]
    public class KeyCollection : KeyCollectionBase
    {
        /// <summary>
        /// Initializes a new instance of the KeyCollection class
        /// </summary>
		public KeyCollection()
        {
        }
    }
}
