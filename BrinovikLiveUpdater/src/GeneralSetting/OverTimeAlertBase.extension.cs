using System.Collections;
using System.Xml;

namespace Brinovik.LiveUpdater.GeneralSetting // OverTimeAlert:over-time-alert
{
	/// <summary>
	/// A base class of <see cref="Brinovik.LiveUpdater.GeneralSetting.OverTimeAlert" />.
	/// </summary>
	/// <remarks>
	/// This class has a constructor having some parameters for serializing with <see cref="Kumaraji.Xml.Stxd.StxdSerializer" /> class, but the class didn't derive from <see cref="Kumaraji.Xml.Stxd.StxdSerializableObject" /> class.
	/// And this class implements <see cref="Kumaraji.Xml.Stxd.IXmlNode" /> interface more than <see cref="Kumaraji.Xml.Stxd.StxdSerializableObject" /> class.
	/// </remarks>
	public abstract partial class OverTimeAlertBase
	{
		#region I/O Callback Members

		/// <summary>
		/// Performs processing before each data parsed from some XML form.
		/// </summary>
		/// <param name="context">A dictionary of context.</param>
		protected virtual void OnBeforeParse(Hashtable context)
			{}

		/// <summary>
		/// Performs processing to read each value in attribute nodes.
		/// </summary>
		/// <param name="name">The name of XML attribute node.</param>
		/// <param name="value">The value of XML attribute node.</param>
		/// <param name="context">A dictionary of context.</param>
		/// <remarks>
		/// The method is called by <see cref="ReadFrom(XmlReader)" /> method at
		/// each time the reader reads each attribute nodes in XML stream. You can
		/// get a specified value from only one attribute node of current XML element
		/// because <see cref="XmlTextReader.GetAttribute(int)" /> method(indexer)
		/// lookups only current element node.
		/// </remarks>
		protected virtual void OnReadAttribute(string name, string value, Hashtable context)
			{ }

		/// <summary>
		/// Performs processing to read and parse each node(a child of root xml element).
		/// </summary>
		/// <param name="node">A child node to process. A proper instance.</param>
		/// <param name="context">A dictionary of context.</param>
		protected virtual void OnReadChildNode(XmlNode node, Hashtable context)
			{ }

		/// <summary>
		/// Performs processing to read and parse each node(a child of root xml element).
		/// </summary>
		/// <param name="reader">A node having a Direct-Child relationship. <c>IsEmptyElement</c> property and <see cref="XmlReader.Skip" /> method help the processing.</param>
		/// <param name="context">A dictionary of context.</param>
		protected virtual void OnReadChildNode(XmlReader reader, Hashtable context)
			{
				// The default drops each child element whole, end tag included, leaving the reader
				// on the next node. over-time-alert defines no children, so every child element
				// arrives here. ReadFrom does not call Read after this hook, so an override must
				// advance past the child as well. Leaving the reader on the start tag makes the
				// loop see the same element forever.
				reader.Skip();
			}

		/// <summary>
		/// Performs processing after each data parsed from some XML form.
		/// </summary>
		/// <param name="context">A dictionary of context.</param>
		/// <remarks>
		/// The parent method, which calls <see cref="OnAfterParse(Hashtable)" /> method, is <see cref="ReadFrom(XmlReader)" /> method.
		/// </remarks>
		protected virtual void OnAfterParse(Hashtable context)
			{ }

		/// <summary>
		/// Performs processing to retrieve each value to attribute of root node.
		/// </summary>
		/// <param name="writer">A target for the processing.</param>
		protected virtual void OnAppendAttributes(XmlWriter writer)
			{ }

		/// <summary>
		/// Performs processing to retrieve each node to child of root node.
		/// </summary>
		/// <param name="writer">A target for the processing.</param>
		protected virtual void OnAppendChildNodes(XmlWriter writer)
			{ }

		#endregion
	}
}
