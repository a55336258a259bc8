/*
 * Event data naming the tool strip item that was clicked; the item is set in the constructor and
 * cannot be changed afterwards.
 */
namespace SolsaVio
{
	using System;
	using System.Windows.Forms;


	/// <summary>
	/// System.Windows.Forms.ToolStripItemClickedEventArgs 的引用样本。
	/// </summary>
	[Serializable()]
	public class UIToolStripItemClickedEventArgs : System.EventArgs
	{
		private IToolStripItem _clickedItem;

		public IToolStripItem ClickedItem
		{
			get{return this._clickedItem;}
		}

		public UIToolStripItemClickedEventArgs(IToolStripItem clickedItem)
		{
			this._clickedItem = clickedItem;
		}
	}
}
