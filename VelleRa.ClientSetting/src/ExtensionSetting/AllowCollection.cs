/*
 * Instantiable form of AllowCollectionBase, a list of Allow items; it adds only a public
 * parameterless constructor.
 */
#pragma warning disable 1591

namespace VelleRa.ExtensionSetting {
	using System;
	using Kumaraji.Xml.Stxd;
	
	
	[System.SerializableAttribute()]
	public class AllowCollection : AllowCollectionBase {
		
		/// <summary>
		/// AllowCollection Constructor
		/// </summary>
		public AllowCollection() {
		}
	}
}

#pragma warning restore 1591
