namespace SyneVex
{
	using System;
	using System.Web;

	/// <summary>
	/// Previous operation list update event args
	/// </summary>
	public class UndoListEventArgs : EventArgs
	{
		private bool _haveUndoItem;

		public bool HaveUndoItem
		{
			get { return _haveUndoItem; }
			set { _haveUndoItem = value; }
		}

		/// <summary>
		/// haveUndoItem says whether an undo entry exists.
		/// </summary>
		public UndoListEventArgs(bool haveUndoItem)
		{
			_haveUndoItem = haveUndoItem;
		}
	}
}
