using System;
using System.Collections.Generic;

namespace VelleRa.ConfigReader.ExtensionSetting {
    /// <summary>
    /// Adds nothing to List&lt;Pake&gt;, so null entries and duplicates are accepted.
    /// </summary>
    [Serializable]
    public abstract class PakeCollectionBase : List<Pake> {
        protected PakeCollectionBase() {
        }
    }

} // namespace VelleRa.ConfigReader.ExtensionSetting
