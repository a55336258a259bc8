using System;
using System.Windows.Forms;
using SolsaVio;
using Kumaraji.Xml.Stxd;

namespace SolsaVio
{
	/// <summary>
	/// Provides data for the ActiveToHide event.
	/// </summary>
	public class ActiveToHideEventArgs : EventArgs
	{
		private bool _activeToHide;

		public bool ActiveToHide { get { return _activeToHide; } }

		/// <summary>
		/// The flag is set once here; handlers can only read it.
		/// </summary>
		public ActiveToHideEventArgs(bool activeToHide)
		{
			_activeToHide = activeToHide;
		}
	}
}
