/*
 * Holds the skin settings for an address box built on the combo box theme: layout rectangles for
 * the refresh button, text box, stop button and separator, image ids for each button's normal,
 * hover and pushed looks, and a drop-down row height. The constructor reads every value once from
 * a UI element's named attributes. After that, each property lets code read or replace one value.
 */
using System;

namespace SolsaVio
{
	using System.Drawing;

	using SolsaVio.Xml;

	[Serializable()]
	public class AddressBoxTheme : ComboBoxTheme
	{
		/// <summary>
		/// Image fields hold numeric ids from the StringTable, not images. Within one table the
		/// same name always maps to the same id, and a null or empty name gives 0.
		/// </summary>
		private ushort _refreshImage;
		private ushort _refreshImageHover;
		private ushort _refreshImagePush;
		private ushort _navigateImage;
		private ushort _navigateImageHover;
		private ushort _navigateImagePush;
		private int _dropdownItemHeight;
		private ushort _stopImage;
		private ushort _stopImageHover;
		private ushort _stopImagePush;
		private ushort _sepImg;

		/// <summary>
		/// Empty is only the starting value. Field initializers run before the base constructor,
		/// and this class's constructor then overwrites each rectangle from the element.
		/// </summary>
		private Rectangle _refreshRect = Rectangle.Empty;
		private Rectangle _textboxRect = Rectangle.Empty;
		private Rectangle _stopRect = Rectangle.Empty;
		private Rectangle _sepRect = Rectangle.Empty;

		public AddressBoxTheme(UiElement e, StringTable st) : base(e, st)
		{
			this._refreshRect = ParseRectangle(e["refresh-rect"]);
			this._textboxRect = ParseRectangle(e["textbox-rect"]);
			// Translate hands out ids in first-seen order, so using one StringTable for every
			// theme keeps an image name's id the same across all of them.
			this._refreshImage = st.Translate(e["refresh-img"]);
			this._refreshImageHover = st.Translate(e["refresh-img-hover"]);
			this._refreshImagePush = st.Translate(e["refresh-img-push"]);
			this._navigateImage = st.Translate(e["navigate-img"]);
			this._navigateImagePush = st.Translate(e["navigate-img-push"]);
			this._navigateImageHover = st.Translate(e["navigate-img-hover"]);
			this._stopRect = ParseRectangle(e["stop-rect"]);
			this._stopImage = st.Translate(e["stop-img"]);
			this._stopImageHover = st.Translate(e["stop-img-hover"]);
			this._stopImagePush = st.Translate(e["stop-img-push"]);
			this._sepImg = st.Translate(e["sep-img"]);
			// Row height for drop-down entries, parsed by the base class helper from the
			// dropdown-item-height attribute.
			this._dropdownItemHeight = ParseInt(e["dropdown-item-height"]);
			this._sepRect = ParseRectangle(e["sep-rect"]);
		}

		public Rectangle SepRect
		{
			get{return this._sepRect;}
			set{this._sepRect = value;}
		}

		public ushort SepImg
		{
			get{return this._sepImg;}
			set{this._sepImg = value;}
		}

		public int DropdownItemHeight
		{
			get{return this._dropdownItemHeight;}
			set{this._dropdownItemHeight = value;}
		}

		public Rectangle RefreshRect
		{
			get{return this._refreshRect;}
			set{this._refreshRect = value;}
		}

		public Rectangle TextboxRect
		{
			get{return this._textboxRect;}
			set{this._textboxRect = value;}
		}

		public ushort RefreshImage
		{
			get{return this._refreshImage;}
			set{this._refreshImage = value;}
		}
		
		public ushort RefreshImageHover
		{
			get{return this._refreshImageHover;}
			set{this._refreshImageHover = value;}
		}
		
		public ushort RefreshImagePush
		{
			get{return this._refreshImagePush;}
			set{this._refreshImagePush = value;}
		}

		public ushort NavigateImagePush
		{
			get{return this._navigateImagePush;}
			set{this._navigateImagePush = value;}
		}

		public ushort NavigateImage
		{
			get{return this._navigateImage;}
			set{this._navigateImage = value;}
		}

		public ushort NavigateImageHover
		{
			get{return this._navigateImageHover;}
			set{this._navigateImageHover = value;}
		}

		public Rectangle StopRect
		{
			get{return this._stopRect;}
			set{this._stopRect = value;}
		}

		public ushort StopImage
		{
			get{return this._stopImage;}
			set{this._stopImage = value;}
		}

		public ushort StopImageHover
		{
			get{return this._stopImageHover;}
			set{this._stopImageHover = value;}
		}

		public ushort StopImagePush
		{
			get{return this._stopImagePush;}
			set{this._stopImagePush = value;}
		}
	}
}
