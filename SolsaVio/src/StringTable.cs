/*
 * Maps strings to numeric ids, giving each distinct non-empty string a stable id. Null or empty
 * input gets 0, which no stored string ever receives.
 */
using System;
using System.Collections.Generic;

namespace SolsaVio
{
	[Serializable()]
	public class StringTable
	{
		private Dictionary<string,ushort> _table = new Dictionary<string,ushort>();

		public ushort Translate(string str)
		{
			if(string.IsNullOrEmpty(str))
				return 0;

			ushort result;

			if(this._table.TryGetValue(str, out result))
			{
				return result;
			}
			else
			{
				// New ids follow first-seen order as Count plus 1, so the inputs "a", "b", "a" get
				// 1, 2, 1.
				result = (ushort)(this._table.Count + 1);
				this._table[str] = result;
				return result;
			}
		}
	}
}
