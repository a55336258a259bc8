/*
 * Event data carrying a single IToolStripItem, stored by the constructor and exposed read-only
 * through Item.
 */
using System;
using System.Windows.Forms;

namespace SolsaVio
{
	[Serializable]
	public class UIToolStripItemEventArgs : EventArgs
	{
		private IToolStripItem _item;
		public IToolStripItem Item { get { return _item; } }

		public UIToolStripItemEventArgs( IToolStripItem item )
		{
			_item = item;
		}
	}
}
