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
		/// The flag says whether an undo entry exists.
		/// </summary>
		public UndoListEventArgs(bool flag)
		{
			_haveUndoItem = flag;
		}
	}
}
