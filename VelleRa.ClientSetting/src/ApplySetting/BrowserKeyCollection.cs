/*
 * Concrete, serializable subclass of BrowserKeyCollectionBase that adds only a parameterless
 * constructor.
 */
using System;

using Kumaraji.Xml.Stxd;


namespace VelleRa.ApplySetting {
	[Serializable]
	public class BrowserKeyCollection : BrowserKeyCollectionBase
	{
		public BrowserKeyCollection()
		{
		}
	}
}
