/*
 * Concrete serializable list of OutSideTool items; behavior is all inherited.
 */
using System;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ExtensionSetting
{
    [Serializable] public class OutSideToolCollection: OutSideToolCollectionBase
    {
        public OutSideToolCollection()
        {
        }
    }
}
