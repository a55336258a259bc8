using System;
using System.Drawing.Design;

using Kumaraji.Xml.Expression;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ApplySetting {
	// <summary>
	/// Represents the BrowserHistroyCollection XML element.
	/// </summary>
	[Serializable]
	public class BrowserHistroyCollection : BrowserHistroyCollectionBase {
	
		/// <summary>
		/// Initializes a new instance of the 'BrowserHistroyCollection' class.
		/// </summary>
		public BrowserHistroyCollection() : base() {}
	}
}
