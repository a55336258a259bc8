/*
 * Holds the sizes, rectangles and image or color identifiers for a tab header area, all read once
 * from a UiElement when the theme is built. The constructor passes the element and StringTable to
 * ThemeElement first, then fills each field from a named attribute. Sizes go through ParseInt and
 * rectangles through ParseRectangle. Image and color values are stored as the ushort that
 * st.Translate returns for the attribute text. Each field is then exposed through a plain get/set
 * property with no range or consistency checks, and the class is marked Serializable so all these
 * fields travel with it.
 */
using System;
using System.Drawing;
using Kumaraji.Xml.Stxd;
using SolsaVio.Xml;

namespace SolsaVio
{
	/// <summary>
	/// Represents the theme element of main tab area.
	/// </summary>
	[Serializable]
	public class MainTabTheme : ThemeElement
	{
		#region Fields
		// Header Height
		private int _headerHeight = 35;
		/// <summary>
		/// Starts as Rectangle.Empty, with all four components zero, until the constructor stores
		/// the parsed hdr-padding value.
		/// </summary>
		private Rectangle _headerPadding = Rectangle.Empty;
		// background
		private ushort _headerBgColor;
		/// <summary>
		/// The L, M and R header images are kept as ushort values from st.Translate, not as loaded
		/// images; this class never turns them into images.
		/// </summary>
		private ushort _headerBgImageL;
		private ushort _headerBgImageM;
		private ushort _headerBgImageR;
		// image-holder
		private int _imageHolderWidth = 42;
		// page-list-holder
		private int _pageListHolderWidth = 16;
		/// <summary>
		/// Idle, hover and push images for the page-list holder; the same three-state pattern
		/// repeats for the nav, new-page, close and app holder images below.
		/// </summary>
		private ushort _pageListHodlerImage;
		private ushort _pageListHodlerImageHover;
		private ushort _pageListHodlerImagePush;
		// nav-holder
		private int _navHolderWidth = 16;
		private ushort _navHolderImageLeft;
		private ushort _navHolderImageLeftHover;
		private ushort _navHolderImageLeftPush;
		private ushort _navHolderImageRight;
		private ushort _navHolderImageRightHover;
		private ushort _navHolderImageRightPush;
		// new-page-holder
		private int _newPageHolderWidth = 36;
		private ushort _newPageHolderImage;
		private ushort _newPageHolderImageHover;
		private ushort _newPageHolderImagePush;
		// pages
		private int _pageHolderMinWidth = 80;
		private int _pageHolderMaxWidth = 240;
		/// <summary>
		/// The default image and text rectangles differ only in Y (10 for normal, 8 for selected).
		/// The constructor always overwrites them with the pg-hldr-*-rect-* values.
		/// </summary>
		private Rectangle _pageHolderImageRectNormal = new Rectangle(4, 10, 16, 16);
		private ushort _pageHolderImageL;
		private ushort _pageHolderImageLH;
		private ushort _pageHolderImageM;
		private ushort _pageHolderImageMH;
		private ushort _pageHolderImageR;
		private ushort _pageHolderImageRH;
		private Rectangle _pageHolderImageRectSelected = new Rectangle(4, 8, 16, 16);
		private ushort _pageHolderImageLP;
		private ushort _pageHolderImageMP;
		private ushort _pageHolderImageRP;
		private ushort _pageHolderImageLPD;
		private ushort _pageHolderImageMPD;
		private ushort _pageHolderImageRPD;
		/// <summary>
		/// Rectangle accepts a negative Width such as -36 here, or a negative X such as -20 in the
		/// close box, without any check. Nothing in this class interprets the sign.
		/// </summary>
		private Rectangle _pageHolderTextRectNormal = new Rectangle(22, 10, -36, 16);
		private Rectangle _pageHolderTextRectSelected = new Rectangle(22, 8, -36, 16);
		private Rectangle _pageHolderCloseBoxRect = new Rectangle(-20, 8, 16, 16);
		private ushort _pageHolderCloseImage;
		private ushort _pageHolderCloseImageHover;
		private ushort _pageHolderCloseImagePush;
		/// <summary>
		/// Among the page holder images, only the lock image has no hover or push variant.
		/// </summary>
		private ushort _pageHolderLockImage;
		// app-pages
		private int _appImageHolderWidth = 21;
		/// <summary>
		/// Left and right padding around the app image holder, each 4 by default, read from
		/// app-pg-hldr-left and app-pg-hldr-right.
		/// </summary>
		private int _appImageHolderLeftPadding = 4;
		private int _appImageHolderRightPadding = 4;
		private ushort _apartHodlerImage;
		private ushort _apartHodlerImageHover;
		private ushort _apartHodlerImagePush;
		private ushort _fullHodlerImage;
		private ushort _fullHodlerImageHover;
		private ushort _fullHodlerImagePush;
		private ushort _appListHodlerImage;
		private ushort _appListHodlerImageHover;
		private ushort _appListHodlerImagePush;
		private ushort _mergeHodlerImage;
		private ushort _mergeHodlerImageHover;
		private ushort _mergeHodlerImagePush;
		private ushort _xFullHodlerImage;
		private ushort _xFullHodlerImageHover;
		private ushort _xFullHodlerImagePush;
		// menu item background
		private ushort _menuItemBg;
		/// <summary>
		/// Held as a ushort from st.Translate like the images, although its attribute name ends in
		/// -color.
		/// </summary>
		private ushort _menuItemBgLineColor;
		#endregion

		/// <summary>
		/// Comes from the bg-color attribute, not from an hdr- prefixed one like the other header
		/// values.
		/// </summary>
		public ushort HeaderBgColor
		{
			get { return _headerBgColor; }
			set { _headerBgColor = value; }
		}
		/// <summary>
		/// Unlike the other header values, the height has a non-zero default of 35, but the
		/// constructor always replaces it with ParseInt of hdr-height.
		/// </summary>
		public int HeaderHeight
		{
			get { return _headerHeight; }
			set { _headerHeight = value; }
		}
		public Rectangle HeaderPadding
		{
			get { return _headerPadding; }
			set { _headerPadding = value; }
		}
		public ushort HeaderBgImageL
		{
			get { return _headerBgImageL; }
			set { _headerBgImageL = value; }
		}
		public ushort HeaderBgImageM
		{
			get { return _headerBgImageM; }
			set { _headerBgImageM = value; }
		}
		public ushort HeaderBgImageR
		{
			get { return _headerBgImageR; }
			set { _headerBgImageR = value; }
		}
		public ushort MenuItemBgLineColor
		{
			get { return _menuItemBgLineColor; }
			set { _menuItemBgLineColor = value; }
		}
		public ushort MenuItemBg
		{
			get { return _menuItemBg; }
			set { _menuItemBg = value; }
		}

		public int ImageHolderWidth
		{
			get { return _imageHolderWidth; }
			set { _imageHolderWidth = value; }
		}
		public int PageListHolderWidth
		{
			get { return _pageListHolderWidth; }
			set { _pageListHolderWidth = value; }
		}
		public ushort PageListHodlerImage
		{
			get { return _pageListHodlerImage; }
			set { _pageListHodlerImage = value; }
		}
		public ushort PageListHodlerImageHover
		{
			get { return _pageListHodlerImageHover; }
			set { _pageListHodlerImageHover = value; }
		}
		public ushort PageListHodlerImagePush
		{
			get { return _pageListHodlerImagePush; }
			set { _pageListHodlerImagePush = value; }
		}
		public int NavHolderWidth
		{
			get { return _navHolderWidth; }
			set { _navHolderWidth = value; }
		}
		public ushort NavHolderImageLeft
		{
			get { return _navHolderImageLeft; }
			set { _navHolderImageLeft = value; }
		}
		public ushort NavHolderImageLeftHover
		{
			get { return _navHolderImageLeftHover; }
			set { _navHolderImageLeftHover = value; }
		}
		public ushort NavHolderImageLeftPush
		{
			get { return _navHolderImageLeftPush; }
			set { _navHolderImageLeftPush = value; }
		}
		public ushort NavHolderImageRight
		{
			get { return _navHolderImageRight; }
			set { _navHolderImageRight = value; }
		}
		public ushort NavHolderImageRightHover
		{
			get { return _navHolderImageRightHover; }
			set { _navHolderImageRightHover = value; }
		}
		public ushort NavHolderImageRightPush
		{
			get { return _navHolderImageRightPush; }
			set { _navHolderImageRightPush = value; }
		}
		public int NewPageHolderWidth
		{
			get { return _newPageHolderWidth; }
			set { _newPageHolderWidth = value; }
		}
		public ushort NewPageHolderImage
		{
			get { return _newPageHolderImage; }
			set { _newPageHolderImage = value; }
		}
		public ushort NewPageHolderImageHover
		{
			get { return _newPageHolderImageHover; }
			set { _newPageHolderImageHover = value; }
		}
		public ushort NewPageHolderImagePush
		{
			get { return _newPageHolderImagePush; }
			set { _newPageHolderImagePush = value; }
		}
		/// <summary>
		/// PageHolderMinWidth1 and PageHolderMinWidth read and write the same _pageHolderMinWidth
		/// field, so setting either one changes what both return.
		/// </summary>
		public int PageHolderMinWidth1
		{
			get { return _pageHolderMinWidth; }
			set { _pageHolderMinWidth = value; }
		}
		public int PageHolderMinWidth
		{
			get { return _pageHolderMinWidth; }
			set { _pageHolderMinWidth = value; }
		}
		public int PageHolderMaxWidth
		{
			get { return _pageHolderMaxWidth; }
			set { _pageHolderMaxWidth = value; }
		}
		/// <summary>
		/// Rectangle properties return the stored struct by value. Mutating a returned rectangle
		/// leaves the theme unchanged; a new value must be assigned through the setter.
		/// </summary>
		public Rectangle PageHolderImageRectNormal
		{
			get { return _pageHolderImageRectNormal; }
			set { _pageHolderImageRectNormal = value; }
		}
		public ushort PageHolderImageL
		{
			get { return _pageHolderImageL; }
			set { _pageHolderImageL = value; }
		}
		public ushort PageHolderImageLH
		{
			get { return _pageHolderImageLH; }
			set { _pageHolderImageLH = value; }
		}
		public ushort PageHolderImageM
		{
			get { return _pageHolderImageM; }
			set { _pageHolderImageM = value; }
		}
		public ushort PageHolderImageMH
		{
			get { return _pageHolderImageMH; }
			set { _pageHolderImageMH = value; }
		}
		public ushort PageHolderImageR
		{
			get { return _pageHolderImageR; }
			set { _pageHolderImageR = value; }
		}
		public ushort PageHolderImageRH
		{
			get { return _pageHolderImageRH; }
			set { _pageHolderImageRH = value; }
		}
		public Rectangle PageHolderImageRectSelected
		{
			get { return _pageHolderImageRectSelected; }
			set { _pageHolderImageRectSelected = value; }
		}
		public ushort PageHolderImageLP
		{
			get { return _pageHolderImageLP; }
			set { _pageHolderImageLP = value; }
		}
		public ushort PageHolderImageMP
		{
			get { return _pageHolderImageMP; }
			set { _pageHolderImageMP = value; }
		}
		public ushort PageHolderImageRP
		{
			get { return _pageHolderImageRP; }
			set { _pageHolderImageRP = value; }
		}
		public ushort PageHolderImageLPD
		{
			get { return _pageHolderImageLPD; }
			set { _pageHolderImageLPD = value; }
		}
		public ushort PageHolderImageMPD
		{
			get { return _pageHolderImageMPD; }
			set { _pageHolderImageMPD = value; }
		}
		public ushort PageHolderImageRPD
		{
			get { return _pageHolderImageRPD; }
			set { _pageHolderImageRPD = value; }
		}
		public Rectangle PageHolderTextRectNormal
		{
			get { return _pageHolderTextRectNormal; }
			set { _pageHolderTextRectNormal = value; }
		}
		public Rectangle PageHolderTextRectSelected
		{
			get { return _pageHolderTextRectSelected; }
			set { _pageHolderTextRectSelected = value; }
		}
		public Rectangle PageHolderCloseBoxRect
		{
			get { return _pageHolderCloseBoxRect; }
			set { _pageHolderCloseBoxRect = value; }
		}
		public ushort PageHolderCloseImage
		{
			get { return _pageHolderCloseImage; }
			set { _pageHolderCloseImage = value; }
		}
		public ushort PageHolderCloseImageHover
		{
			get { return _pageHolderCloseImageHover; }
			set { _pageHolderCloseImageHover = value; }
		}
		public ushort PageHolderCloseImagePush
		{
			get { return _pageHolderCloseImagePush; }
			set { _pageHolderCloseImagePush = value; }
		}
		public ushort PageHolderLockImage
		{
			get { return _pageHolderLockImage; }
			set { _pageHolderLockImage = value; }
		}
		public int AppImageHolderWidth
		{
			get { return _appImageHolderWidth; }
			set { _appImageHolderWidth = value; }
		}
		public int AppImageHolderLeftPadding
		{
			get { return _appImageHolderLeftPadding; }
			set { _appImageHolderLeftPadding = value; }
		}
		public int AppImageHolderRightPadding
		{
			get { return _appImageHolderRightPadding; }
			set { _appImageHolderRightPadding = value; }
		}
		public ushort ApartHodlerImage
		{
			get { return _apartHodlerImage; }
			set { _apartHodlerImage = value; }
		}
		public ushort ApartHodlerImageHover
		{
			get { return _apartHodlerImageHover; }
			set { _apartHodlerImageHover = value; }
		}
		public ushort ApartHodlerImagePush
		{
			get { return _apartHodlerImagePush; }
			set { _apartHodlerImagePush = value; }
		}
		public ushort FullHodlerImage
		{
			get { return _fullHodlerImage; }
			set { _fullHodlerImage = value; }
		}
		public ushort FullHodlerImageHover
		{
			get { return _fullHodlerImageHover; }
			set { _fullHodlerImageHover = value; }
		}
		public ushort FullHodlerImagePush
		{
			get { return _fullHodlerImagePush; }
			set { _fullHodlerImagePush = value; }
		}
		public ushort AppListHodlerImage
		{
			get { return _appListHodlerImage; }
			set { _appListHodlerImage = value; }
		}
		public ushort AppListHodlerImageHover
		{
			get { return _appListHodlerImageHover; }
			set { _appListHodlerImageHover = value; }
		}
		public ushort AppListHodlerImagePush
		{
			get { return _appListHodlerImagePush; }
			set { _appListHodlerImagePush = value; }
		}
		public ushort MergeHodlerImage
		{
			get { return _mergeHodlerImage; }
			set { _mergeHodlerImage = value; }
		}
		public ushort MergeHodlerImageHover
		{
			get { return _mergeHodlerImageHover; }
			set { _mergeHodlerImageHover = value; }
		}
		public ushort MergeHodlerImagePush
		{
			get { return _mergeHodlerImagePush; }
			set { _mergeHodlerImagePush = value; }
		}
		public ushort XFullHodlerImage
		{
			get { return _xFullHodlerImage; }
			set { _xFullHodlerImage = value; }
		}
		public ushort XFullHodlerImageHover
		{
			get { return _xFullHodlerImageHover; }
			set { _xFullHodlerImageHover = value; }
		}
		public ushort XFullHodlerImagePush
		{
			get { return _xFullHodlerImagePush; }
			set { _xFullHodlerImagePush = value; }
		}

		/// <summary>
		/// The base ThemeElement constructor runs first with the same element and table, then every
		/// field is reassigned in order. The element indexer yields null for an attribute it does
		/// not hold, and that null is what ParseInt, ParseRectangle or Translate then receives.
		/// </summary>
		public MainTabTheme(UiElement e, StringTable st)
			: base(e, st)
		{
			// header Height
			_headerHeight = ParseInt(e["hdr-height"]);
			_headerPadding = ParseRectangle(e["hdr-padding"]);
			// background
			_headerBgColor = st.Translate(e["bg-color"]);
			// Each image lookup passes the raw attribute text to the StringTable given to the
			// constructor, and the same table instance serves every lookup here.
			_headerBgImageL = st.Translate(e["hdr-bg-img-l"]);
			_headerBgImageM = st.Translate(e["hdr-bg-img-m"]);
			_headerBgImageR = st.Translate(e["hdr-bg-img-r"]);
			// image holder
			_imageHolderWidth = ParseInt(e["img-hldr-width"]);
			// page list holder
			_pageListHolderWidth = ParseInt(e["pl-hldr-width"]);
			_pageListHodlerImage = st.Translate(e["pl-hldr-img"]);
			_pageListHodlerImageHover = st.Translate(e["pl-hldr-img-hover"]);
			_pageListHodlerImagePush = st.Translate(e["pl-hldr-img-push"]);
			// nav holder
			_navHolderWidth = ParseInt(e["nav-hldr-width"]);
			_navHolderImageLeft = st.Translate(e["nav-hldr-img-l"]);
			// Nav image keys use the l, lh, lp, r, rh and rp suffixes, while the new-page keys
			// below use -h and -p, so the key names follow no single scheme.
			_navHolderImageLeftHover = st.Translate(e["nav-hldr-img-lh"]);
			_navHolderImageLeftPush = st.Translate(e["nav-hldr-img-lp"]);
			_navHolderImageRight = st.Translate(e["nav-hldr-img-r"]);
			_navHolderImageRightHover = st.Translate(e["nav-hldr-img-rh"]);
			_navHolderImageRightPush = st.Translate(e["nav-hldr-img-rp"]);
			// new page holder
			_newPageHolderWidth = ParseInt(e["new-pg-hldr-width"]);
			_newPageHolderImage = st.Translate(e["new-pg-hldr-img"]);
			_newPageHolderImageHover = st.Translate(e["new-pg-hldr-img-h"]);
			_newPageHolderImagePush = st.Translate(e["new-pg-hldr-img-p"]);
			// page
			_pageHolderMinWidth = ParseInt(e["pg-hldr-min-width"]);
			// Min and max widths are parsed independently; nothing checks that the minimum does
			// not exceed the maximum.
			_pageHolderMaxWidth = ParseInt(e["pg-hldr-max-width"]);
			_pageHolderImageRectNormal = ParseRectangle(e["pg-hldr-img-rect-n"]);
			// Page holder image keys pair with properties by suffix; for example, pg-hldr-img-lh
			// fills PageHolderImageLH and pg-hldr-img-rpd fills PageHolderImageRPD.
			_pageHolderImageL = st.Translate(e["pg-hldr-img-l"]);
			_pageHolderImageLH = st.Translate(e["pg-hldr-img-lh"]);
			_pageHolderImageM = st.Translate(e["pg-hldr-img-m"]);
			_pageHolderImageMH = st.Translate(e["pg-hldr-img-mh"]);
			_pageHolderImageR = st.Translate(e["pg-hldr-img-r"]);
			_pageHolderImageRH = st.Translate(e["pg-hldr-img-rh"]);
			_pageHolderImageRectSelected = ParseRectangle(e["pg-hldr-img-rect-s"]);
			_pageHolderImageLP = st.Translate(e["pg-hldr-img-lp"]);
			_pageHolderImageMP = st.Translate(e["pg-hldr-img-mp"]);
			_pageHolderImageRP = st.Translate(e["pg-hldr-img-rp"]);
			_pageHolderImageLPD = st.Translate(e["pg-hldr-img-lpd"]);
			_pageHolderImageMPD = st.Translate(e["pg-hldr-img-mpd"]);
			_pageHolderImageRPD = st.Translate(e["pg-hldr-img-rpd"]);
			_pageHolderTextRectNormal = ParseRectangle(e["pg-hldr-txt-rect-n"]);
			_pageHolderTextRectSelected = ParseRectangle(e["pg-hldr-txt-rect-s"]);
			// The close box rectangle comes from pg-hldr-close-rect, and its default X of -20 is
			// replaced like the other defaults.
			_pageHolderCloseBoxRect = ParseRectangle(e["pg-hldr-close-rect"]);
			_pageHolderCloseImage = st.Translate(e["pg-hldr-close-img"]);
			_pageHolderCloseImageHover = st.Translate(e["pg-hldr-close-img-h"]);
			_pageHolderCloseImagePush = st.Translate(e["pg-hldr-close-img-p"]);
			_pageHolderLockImage = st.Translate(e["pg-hldr-lock-img"]);
			// app-pages
			_appImageHolderWidth = ParseInt(e["app-pg-hldr-width"]);
			_appImageHolderLeftPadding = ParseInt(e["app-pg-hldr-left"]);
			_appImageHolderRightPadding = ParseInt(e["app-pg-hldr-right"]);
			// App-page holder images follow the base, -h and -p key pattern for apart, full,
			// applist, merge and xfull. Each fills the Hodler properties with the matching prefix.
			_apartHodlerImage = st.Translate(e["apart-pg-hldr-img"]);
			_apartHodlerImageHover = st.Translate(e["apart-pg-hldr-img-h"]);
			_apartHodlerImagePush = st.Translate(e["apart-pg-hldr-img-p"]);
			_fullHodlerImage = st.Translate(e["full-pg-hldr-img"]);
			_fullHodlerImageHover = st.Translate(e["full-pg-hldr-img-h"]);
			_fullHodlerImagePush = st.Translate(e["full-pg-hldr-img-p"]);
			_appListHodlerImage = st.Translate(e["applist-pg-hldr-img"]);
			_appListHodlerImageHover = st.Translate(e["applist-pg-hldr-img-h"]);
			_appListHodlerImagePush = st.Translate(e["applist-pg-hldr-img-p"]);
			_mergeHodlerImage = st.Translate(e["merge-pg-hldr-img"]);
			_mergeHodlerImageHover = st.Translate(e["merge-pg-hldr-img-h"]);
			_mergeHodlerImagePush = st.Translate(e["merge-pg-hldr-img-p"]);
			_xFullHodlerImage = st.Translate(e["xfull-pg-hldr-img"]);
			_xFullHodlerImageHover = st.Translate(e["xfull-pg-hldr-img-h"]);
			_xFullHodlerImagePush = st.Translate(e["xfull-pg-hldr-img-p"]);

			// The menu item background image and line color use menuitem- keys and go through
			// Translate like the images.
			_menuItemBg = st.Translate(e["menuitem-bg-img"]);
			_menuItemBgLineColor = st.Translate(e["menuitem-bg-line-color"]);
		}
	}
}
