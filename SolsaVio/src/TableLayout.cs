/*
 * Table layout settings read from a layout element. The rows and columns attributes are each
 * parsed into a list of cell styles, kept in declared order for internal callers.
 */
using System;
using System.Collections.Generic;

namespace SolsaVio
{
	using System.Windows.Forms;

	using SolsaVio.Xml;

	[Serializable()]
	public class TableLayout : BaseLayout
	{
		private List<TableCellStyle> _rows = new List<TableCellStyle>();
		private List<TableCellStyle> _columns = new List<TableCellStyle>();

		public TableLayout(ElementLayout e, StringTable st) : base(e, st)
		{
			TableLayout.ParseCellStyles(this._rows, e["rows"]);
			TableLayout.ParseCellStyles(this._columns, e["columns"]);
		}

		private static void ParseCellStyles(List<TableCellStyle> list, string value)
		{
			if(string.IsNullOrEmpty(value))
				return;

			// The expected form is SizeType,size entries joined by semicolons:
			// "Absolute,40;Percent,100" gives Absolute 40 then Percent 100. An entry with no
			// comma, including the empty one after a trailing semicolon, makes Substring throw.
			string[] ns = value.Split(new char[]{';'});
			foreach(string n in ns)
			{
				int s = n.IndexOf(",");
				SizeType t = (SizeType)Enum.Parse(typeof(SizeType), n.Substring(0, s));
				float v = float.Parse(n.Substring(s + 1));

				list.Add(new TableCellStyle(t, v));
			}
		}

		internal List<TableCellStyle> Rows
		{
			get{return this._rows;}
		}

		internal List<TableCellStyle> Columns
		{
			get{return this._columns;}
		}
	}
}
