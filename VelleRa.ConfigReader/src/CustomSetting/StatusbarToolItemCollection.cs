/*
 * Instantiable form of StatusbarToolItemCollectionBase; it adds nothing but a public parameterless
 * constructor, so all collection behaviour comes from the base.
 */
#pragma warning disable 1591

namespace VelleRa.ConfigReader.CustomSetting {
	using System;
	using Kumaraji.Xml.Stxd;
	
	
	[System.SerializableAttribute()]
	public class StatusbarToolItemCollection : StatusbarToolItemCollectionBase {
		
		/// <summary>
		/// StatusbarToolItemCollection Constructor
		/// </summary>
		public StatusbarToolItemCollection() {
		}
	}
}

#pragma warning restore 1591
