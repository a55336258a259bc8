/*
 * Serializable list of BrowserKey items; the concrete BrowserKeyCollection and its abstract base
 * only call the List<BrowserKey> constructor and add no members.
 */
using System;
using System.Collections.Generic;

namespace VelleRa.ConfigReader.ApplySetting
{
	[Serializable]
	public class BrowserKeyCollection : BrowserKeyCollectionBase
	{
		public BrowserKeyCollection()
			: base()
		{ }
	}

	[Serializable]
	public abstract class BrowserKeyCollectionBase : List<BrowserKey>
	{
		protected BrowserKeyCollectionBase()
			: base()
		{ }
	}
}
