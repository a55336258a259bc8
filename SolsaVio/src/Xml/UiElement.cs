/*
 * XML UI element that, after base parsing, indexes its Props by name; the string indexer returns a
 * property's Value, or null when no property has that name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Kumaraji.Xml.Stxd;

namespace SolsaVio.Xml
{
	[Serializable]
	public class UiElement : UiElementBase
	{
		private Dictionary<string, ElementProperty> _props = new Dictionary<string, ElementProperty>();

		public string this[string name]
		{
			get
			{
				ElementProperty p = null;
				if (_props.TryGetValue(name, out p))
				{
					return p.Value;
				}
				return null;
			}
		}

		public UiElement() : base() { }
		public UiElement(IXmlDocument document) : base(document) { }
		public UiElement(IXmlDocument document, IXmlNode parent) : base(document, parent) { }

		protected override void OnAfterParse(Hashtable context)
		{
			base.OnAfterParse(context);
			foreach (ElementProperty ep in this.Props)
			{
				// A later property with a repeated name replaces the earlier one, so the indexer
				// returns the last value.
				_props[ep.Name] = ep;
			}
		}
	}
}
