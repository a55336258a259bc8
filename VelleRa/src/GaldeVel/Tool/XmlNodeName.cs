/*
 * Serializable class that adds no members to XmlNodeNameBase and so gives it a concrete,
 * instantiable type.
 */
using System;

namespace VelleRa.GaldeVel.Tool
{
    [Serializable]
    public class XmlNodeName : XmlNodeNameBase
    {
    }
}
