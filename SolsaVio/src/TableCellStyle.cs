/*
 * Immutable sizing entry for a row or column: a Windows Forms SizeType stored as an int, plus a
 * size. The parameterless form gives AutoSize with size 0.
 */
using System;

namespace SolsaVio
{
	using System.Windows.Forms;

	[Serializable()]
	public class TableCellStyle
	{
		private int _sizeStyle;
		private float _size;

		public TableCellStyle()
		{
		}

		public TableCellStyle(SizeType type, float size)
		{
			this._sizeStyle = (int)type;
			this._size = size;
		}

		public SizeType SizeStyle
		{
			get{return (SizeType)this._sizeStyle;}
		}

		public float Size
		{
			get{return this._size;}
		}
	}
}
