/*
 * Instantiable LastPagesCollectionBase with only a parameterless constructor and no added members.
 */
using System;
using Kumaraji.Xml.Stxd;

#pragma warning disable 1591

namespace	VelleRa.ConfigReader.GeneralSetting
{
	[Serializable]
	public class LastPagesCollection : LastPagesCollectionBase
    {
        public LastPagesCollection()
		{
		}
    }
}
