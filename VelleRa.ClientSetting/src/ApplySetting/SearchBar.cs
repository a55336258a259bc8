using System;
using System.Drawing.Design;

using Kumaraji.Xml.Expression;
using Kumaraji.Xml.Stxd;

namespace VelleRa.ApplySetting {
	// <summary>
	/// Represents the SearchBar XML element.
	/// </summary>
	[Serializable]
	public class SearchBar : SearchBarBase {
		/// <summary>
		/// Initializes a new instance of the 'SearchBar' class.
		/// </summary>
		public SearchBar() : base() {}
	
		/// <summary>
		/// Initializes a new instance of the 'SearchBar' class.
		/// </summary>
		public SearchBar(IXmlDocument document) : base(document) {}
		
		/// <summary>
		/// Initializes a new instance of the 'SearchBar' class.
		/// </summary>
		public SearchBar(IXmlDocument document, IXmlNode parent) : base(document, parent) {}
	}
}
