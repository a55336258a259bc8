/*
 * Layout element that, once parsed, offers its properties by name through a string indexer backed
 * by a lookup table.
 */
namespace SolsaVio.Xml
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;

    using Kumaraji.Xml.Stxd;

    [Serializable()]	
	public class ElementLayout : ElementLayoutBase
	{
        #region Fields

		/// <summary>
		/// Filled in OnAfterParse, so the indexer finds nothing before parsing completes.
		/// </summary>
		private Dictionary<string, ElementProperty> _props = new Dictionary<string, ElementProperty>();

        #endregion // Fields

        #region Properties

		/// <summary>
		/// Returns the named property's value, or null when no property has that name. A null name
		/// throws, as Dictionary lookups do.
		/// </summary>
		public string this[string name]
		{
			get
			{
				ElementProperty p = null;
				if(_props.TryGetValue(name, out p))
				{
					return p.Value;
				}
				else
				{
					return null;
				}
			}
		}

        #endregion // Properties

        #region Methods

		public ElementLayout() : base()
		{
		}

		public ElementLayout(IXmlDocument document) : base(document)
		{
		}
		
		public ElementLayout(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}

		protected override void OnAfterParse(Hashtable context)
		{
			base.OnAfterParse(context);

			// 填充属性的查找表
			foreach(ElementProperty p in this.Properties)
			{
				// If two properties share a name, the later one wins.
				_props[p.Name] = p;
			}
		}

        #endregion // Methods
	}
}
