/*
 * Serializable class that adds no members to ResourceCollectionBase and so gives it a concrete,
 * instantiable type.
 */
using System;

namespace VelleRa.InformationReceiver.ResourceData
{
    [Serializable]
    public class ResourceCollection : ResourceCollectionBase
    {

    }
}
