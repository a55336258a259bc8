/*
 * Mutable holder pairing a URL, a title and an Image for one undo history entry; all three start
 * null and are set through their properties.
 */
using System.Drawing;

namespace SolsaVio
{
	/// <summary>
	/// Represents an item in the undo history.
	/// </summary>
	public class UndoHistoryItem
	{
		#region Fields
		private string _url;
		private string _title;
		private Image _image;
		#endregion

		public string Url { get { return _url; } set { _url = value; } }
		public string Title { get { return _title; } set { _title = value; } }
		public Image Image { get { return _image; } set { _image = value; } }

		public UndoHistoryItem() { }
	}
}
