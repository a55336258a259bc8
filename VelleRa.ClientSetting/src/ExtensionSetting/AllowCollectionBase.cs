/*
 * Abstract List of Allow that adds no members, so ordering, indexing and duplicate entries behave
 * exactly as in List<T>.
 */
#pragma warning disable 1591

namespace VelleRa.ExtensionSetting {
	using System;
	using Kumaraji.Xml.Stxd;
	using System.Collections.Generic;
	
	
	[System.SerializableAttribute()]
	public abstract class AllowCollectionBase : System.Collections.Generic.List<Allow> {
		
		/// <summary>
		/// AllowCollectionBase Constructor
		/// </summary>
		protected AllowCollectionBase() {
		}
	}
}

#pragma warning restore 1591
