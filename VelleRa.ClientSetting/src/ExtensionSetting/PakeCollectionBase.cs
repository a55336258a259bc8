/*
 * Abstract, serializable base for a list of Pake items that adds nothing beyond List<Pake> itself.
 */
using System;
using System.Collections.Generic;

namespace VelleRa.ExtensionSetting {
    [Serializable]
    public abstract class PakeCollectionBase : List<Pake> {
        protected PakeCollectionBase() {
        }
    }

} // namespace VelleRa.ExtensionSetting
