/*
 * A plain List of Resource items; the protected constructor means only a derived collection can be
 * instantiated.
 */
using System;
using System.Collections.Generic;
using Support = Kumaraji.Xml.Stxd;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.GetResource.Request {
    [Serializable]
    
    public abstract class ResourceCollectionBase : List<Resource> {
        protected ResourceCollectionBase() {
        }
    }
}
