/*
 * Turns the property's text Value into a key/value dictionary after XML parsing and exposes it
 * through a string indexer.
 */
using System;
using Kumaraji.Xml.Stxd;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace SolsaVio.Xml
{
    [Serializable]
    public class ElementProperty : SolsaVio.Xml.ElementPropertyBase
    {
        private Dictionary<string, string> _values = new Dictionary<string, string>();

        /// <summary>
        /// Returns null for a missing key, while a null key makes TryGetValue throw.
        /// </summary>
        public string this[string key]
        {
            get
            {
                string val = null;
                if (_values.TryGetValue(key, out val))
                    return val;
                return null;
            }
        }
        public ElementProperty() { }

        public ElementProperty(IXmlDocument document) : base(document) {}

        public ElementProperty(IXmlDocument document, IXmlNode parent) : base(document, parent) { }

        #region Members

        /// <summary>
        /// Splits Value on ';' and splits each part at its first '=', so "a=1;b=x=y;c" gives a →
        /// "1" and b → "x=y", while c, having no '=', is dropped. A repeated key keeps its last
        /// value, and keys and values are not trimmed. Any exception, such as one from a null
        /// Value, is written to Trace, and the pairs stored so far are kept.
        /// </summary>
        protected override void OnAfterParse(System.Collections.Hashtable context)
        {
            base.OnAfterParse (context);

            try
            {
                string val = Value;

                string[] values = val.Split(';');
                foreach (string s in values)
                {
                    int index = s.IndexOf("=");
                    if (index >= 0)
                    {
                        string key = s.Substring(0, index);
                        string value = s.Substring(index + 1);

                        this._values[key] = value;
                    }
                }
            }
            catch(Exception e)
            {
                Trace.WriteLine(e.StackTrace);
            }
        }
        #endregion
    }
}
