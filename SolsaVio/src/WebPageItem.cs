/*
 * Holds the display data for one web page entry: its title, address, tooltip texts and three
 * images, each behind a property whose setter stores the value without checks.
 */
using System;
using System.Drawing;

namespace SolsaVio
{
	/// <summary>
	/// A class to store the informations of WebPage.
	/// </summary>
	public class WebPageItem
	{
		#region Constructor

		public WebPageItem()
		{
		}

		#endregion

		#region Public Properties

		public string TitleToolTip
		{
			get { return _titleToolTip; }
			set { _titleToolTip = value; }
		}
		public string CloseToolTip
		{
			get { return _closeToolTip; }
			set { _closeToolTip = value; }
		}
		public string Url
		{
			get { return _url; }
			set { _url = value; }
		}
		public Image CloseImg
		{
			get { return _webPageCloseImg; }
			set { _webPageCloseImg = value; }
		}
		public Image WebPageIcon
		{
			get { return _webPageIcon; }
			set { _webPageIcon = value; }
		}
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}
		public Image WebPageImage
		{
			get { return _webPageImage; }
			set { _webPageImage = value; }
		}

		#endregion

		#region Private Members

		/// <summary>
		/// The three image fields stay null until assigned, so readers of these properties must
		/// allow for null.
		/// </summary>
		Image _webPageIcon;
		Image _webPageCloseImg;
		Image _webPageImage;
		/// <summary>
		/// The string fields start empty rather than null, though a setter can still store null.
		/// </summary>
		string _title = String.Empty;
		string _url = String.Empty;
		string _closeToolTip = String.Empty;
		string _titleToolTip = String.Empty;

		#endregion
	}
}
