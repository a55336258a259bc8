/*
 * Draws and handles one tab header for an IMainTabPage on a TabHeaderCanvas. The constructor sizes
 * the holder from the theme and subscribes to the page, so that title, image, lock and activation
 * changes repaint the canvas. OnPaint picks a set of left/middle/right images from the press,
 * front, deactivated and hover state, then draws either a close box or a lock box. The shortened
 * title is cached in _validTitle and cleared on resize or title change, so that the next paint
 * measures it again. Mouse enter, move and down track whether the pointer is over the close box,
 * and OnMouseClick uses that to raise either Closed or Clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx {
	/// <summary>
	/// Header item for one main tab page, owned by a TabHeaderCanvas, whose Invalidate and Update
	/// calls drive repainting.
	/// </summary>
	internal class PageHolder : UIObject {
		IMainTabPage _page;
		bool _isFrontPage;
		bool _isInCloseBox;
		/// <summary>
		/// When set on the front page, it is drawn with the deactivated image set; page activation
		/// and a click outside the close box clear it.
		/// </summary>
		bool _isDeactived;
		/// <summary>
		/// Gate for the Closed event; when false, clicking the close box does nothing.
		/// </summary>
		bool _canClosed;
		ThemeAdapter<MainTabTheme> _tabTheme;

		public event EventHandler Clicked;
		public event EventHandler Closed;
		public event EventHandler DoubleClicked;
		public event EventHandler PageActived;

		public IMainTabPage Page { get { return _page; } }

		/// <summary>
		/// Unlike IsFrontPage, a change here does not invalidate the canvas, so the new look
		/// appears only at the next repaint.
		/// </summary>
		public bool IsDeactived {
			get { return _isDeactived; }
			set {
				if(_isDeactived==value)
					return;
				_isDeactived = value;
			}
		}

		public bool IsFrontPage {
			get { return _isFrontPage; }
			set {
				if(_isFrontPage==value)
					return;
				_isFrontPage = value;
				// Front state changes both the images and the title font, so the canvas is asked
				// to redraw this holder.
				Canvas.Invalidate(this);
			}
		}

		public bool CanClosed {
			get { return _canClosed; }
			set { _canClosed = value; }
		}

		/// <summary>
		/// One bold font shared by all holders, used both to measure and to draw the front page's
		/// title.
		/// </summary>
		static Font selectFont = new Font(Control.DefaultFont, FontStyle.Bold);

		/// <summary>
		/// Cached title as drawn, possibly shortened; empty means it is recomputed at the next
		/// paint.
		/// </summary>
		string _validTitle = string.Empty;

		public PageHolder(TabHeaderCanvas canvas,IMainTabPage page, ThemeAdapter<MainTabTheme> theme)
			: base(canvas) {
			// Without a theme element the holder keeps the size set by the base class.
			if(theme!=null&&theme.AvailableElement!=null){
				this.Width	= theme.AvailableElement.PageHolderMaxWidth;
				this.Height = theme.AvailableElement.HeaderHeight;
			}
			_page = page;
			this.Text  = page.Title;
			this.Image = page.Image;
			if(page!=null){
				// These subscriptions turn page changes into canvas repaints and into this
				// holder's PageActived event.
				_page.ImageChanged		+= new EventHandler(OnPageImageChanged);
				_page.TitleChanged		+= new EventHandler<AxWebBrowserStringValueChangedEventArgs>(OnPageTitleChanged);
				_page.ProgressChanged	+= new EventHandler<ProgressChangedEventArgs>(OnPageProgressChanged);
				_page.Actived			+= new EventHandler(OnPageActived);
				_page.LockChanged		+= new EventHandler(OnLockChanged);
			}
			_tabTheme = theme;
		}

		/// <summary>
		/// Replaces the theme and, when an element is available, resizes to its maximum width and
		/// header height.
		/// </summary>
		internal override void UpdateSchema(ThemeAdapter<MainTabTheme> _theme) {
			_tabTheme=_theme;
			if(_tabTheme!=null&&_tabTheme.AvailableElement!=null){
				this.Width	= _tabTheme.AvailableElement.PageHolderMaxWidth;
				this.Height	= _tabTheme.AvailableElement.HeaderHeight;
			}
		}
		protected override void OnPaint(PaintEventArgs e) {
			if(!IsVisible)
				return;

			// Runs before any drawing because the text drawing methods only read _validTitle.
			UdpateDisplayTitle(e.Graphics);

			// The checks run in order: pressed, front, hover, normal. A front page that is being
			// pressed is drawn as selected even when it is deactivated.
			if (IsLeftButtonDown) {
				DrawSelected(e.Graphics,e.ClipRectangle);
				if(_page.IsLocked){
					DrawLockBox(e.Graphics, e.ClipRectangle);
				}else{
					DrawCloseBox(e.Graphics, e.ClipRectangle);
				}
				return;
			}else if (_isFrontPage) {
				if(_isDeactived)
					DrawDeactive(e.Graphics,e.ClipRectangle);
				else
					DrawSelected(e.Graphics,e.ClipRectangle);
				if(_page.IsLocked){
					DrawLockBox(e.Graphics, e.ClipRectangle);
				}else{
					DrawCloseBox(e.Graphics, e.ClipRectangle);
				}
				return;
			} else if (IsTracking) {
				DrawHover(e.Graphics,e.ClipRectangle);
			} else {
				DrawNormal(e.Graphics,e.ClipRectangle);
			}
			// Hover and normal tabs never show a close box; a lock box is drawn only when the page
			// is locked.
			if(_page.IsLocked){
				DrawLockBox(e.Graphics,e.ClipRectangle);
			}
		}

		protected override void OnDoubleClick() {
			if(DoubleClicked!=null)
				DoubleClicked(this, EventArgs.Empty);
		}
		protected override void OnMouseEnter() {
			CheckMousePosition(Control.MousePosition);
		}
		protected override void OnMouseLeave() {
		}

		/// <summary>
		/// A click inside the close box counts as a close only on the front page; on any other tab
		/// it selects the tab through Clicked.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e) {
			if(_isInCloseBox&&_isFrontPage){
				if(_canClosed&&(e.Button&MouseButtons.Left)==MouseButtons.Left&&Closed!=null){
					Closed(this, EventArgs.Empty);
					// Inside this branch the flag is always true, so this clears it.
					_isInCloseBox = !_isInCloseBox;
				}
			}else{
				IsDeactived=false;
				if(Clicked!=null)
					Clicked(this, EventArgs.Empty);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			CheckMousePosition(e.Location);
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			CheckMousePosition(e.Location);
		}

		protected override void OnResize() {
			// A new width changes the space for text, so the cached title is dropped.
			_validTitle = string.Empty;
			Canvas.Invalidate();
		}

		void OnPageProgressChanged(object sender, EventArgs e) {
		}

		void OnPageActived(object sender, EventArgs e) {
			IsDeactived = false;
			// Update forces the repaint at once instead of waiting for the message queue.
			Canvas.Invalidate();
			Canvas.Update();
			if(PageActived!=null)
				PageActived(this, e);
		}

		void OnLockChanged(object sender, EventArgs e){
			Canvas.Invalidate();
			Canvas.Update();
		}
		void OnPageTitleChanged(object sender, AxWebBrowserStringValueChangedEventArgs e) {
			// The shown text comes from the event value, but the shortened title is built from
			// _page.Title.
			Text = e.Value;
			_validTitle = string.Empty;
			Canvas.Invalidate();
			Canvas.Update();
		}

		void OnPageImageChanged(object sender, EventArgs e) {
			Image = _page.Image;
			Canvas.Invalidate();
			Canvas.Update();
		}

		/// <summary>
		/// Builds the shortened title. The room is the theme's text width plus the holder width,
		/// minus 2. When the whole title does not fit, the prefix grows one character at a time
		/// while prefix plus "..." fits. For "ABCDEFG", where "ABC..." fits and "ABCD..." does not,
		/// the result is "ABC...". When even "AB..." is too wide, the result is the first two
		/// characters plus "..".
		/// </summary>
		void UdpateDisplayTitle(Graphics g) {
			if(_validTitle.Length>0){
				return;
			}
			if(_page==null||string.IsNullOrEmpty(_page.Title))
				return;
			
			Rectangle rect = _tabTheme.AvailableElement.PageHolderTextRectNormal;
			rect.Offset(this.Location);
			rect.Width += this.Width;

			float rectWidth = rect.Width - 2;

			_validTitle = _page.Title;
			SizeF siz = SizeF.Empty;
			// Measures with the font that the matching draw method will use: bold for the front
			// page, the default font otherwise.
			if(_isFrontPage){
				siz = g.MeasureString(_validTitle, selectFont);
			}else{
				siz = g.MeasureString(_validTitle, Control.DefaultFont);
			}
			if (siz.Width < rectWidth)
				return;

			string temp = _validTitle.Substring(0, 2) + "..";
			for (int i = 2; i < _validTitle.Length; i++) {
				string wk = _validTitle.Substring(0, i) + "...";
				if(_isFrontPage){
					siz = g.MeasureString(wk, selectFont);
				}else{
					siz = g.MeasureString(wk, Control.DefaultFont);
				}
				if (siz.Width > rectWidth)
					break;
				temp = wk;
			}
			_validTitle = temp;
		}

		/// <summary>
		/// The theme rectangle's X is measured from the holder's right edge and its Y from the
		/// holder's top.
		/// </summary>
		Rectangle GetCloseBoxRect() {
			Rectangle rect = _tabTheme.AvailableElement.PageHolderCloseBoxRect;
			rect.Offset(this.Rectangle.Right, this.Y);
			return rect;
		}

		/// <summary>
		/// Entering or leaving the close box repaints only that box; any other move repaints the
		/// whole canvas.
		/// </summary>
		void CheckMousePosition(Point pos) {
			Rectangle rect = GetCloseBoxRect();
			if(rect.Contains(pos)){
				if(_isInCloseBox)
					return;
				_isInCloseBox = true;
				Canvas.Invalidate(this, rect);
			}else{
				if(_isInCloseBox){
					_isInCloseBox = false;
					Canvas.Invalidate(this, rect);
				}else{
					Canvas.Invalidate();
				}
			}
		}

		void DrawCloseBox(Graphics g, Rectangle clip) {
			Rectangle rect = GetCloseBoxRect();

			if (_isInCloseBox) {
				if (this.IsLeftButtonDown) {
					Image imgPush = _tabTheme.GetImage(_tabTheme.AvailableElement.PageHolderCloseImagePush);
					// The close images are drawn 6 pixels right of the box origin, while the lock
					// image uses the origin itself.
					g.DrawImage(imgPush, rect.Location.X + 6,rect.Location.Y, imgPush.Width, imgPush.Height);
				} else {
					Image imgHover = _tabTheme.GetImage(_tabTheme.AvailableElement.PageHolderCloseImageHover);
					g.DrawImage(imgHover, rect.Location.X + 6,rect.Location.Y, imgHover.Width, imgHover.Height);
				}
			} else {
				Image img = _tabTheme.GetImage(_tabTheme.AvailableElement.PageHolderCloseImage);
				g.DrawImage(img, rect.Location.X + 6,rect.Location.Y, img.Width, img.Height);
			}
		}

		void DrawNormal(Graphics g, Rectangle clip) {
			Rectangle rect = this.Rectangle;

			// The left and right images form the tab ends, and UIPaintHelper.DrawRect fills
			// between them with the middle image, limited by the clip rectangle.
			UIPaintHelper.DrawRect(g, rect, clip,
								   _tabTheme.GetImage(_tabTheme.AvailableElement.PageHolderImageL),
								   _tabTheme.GetImage(_tabTheme.AvailableElement.PageHolderImageM),
								   _tabTheme.GetImage(_tabTheme.AvailableElement.PageHolderImageR));

			DrawTitleImageNormal(g);
			DrawTitleTextNormal(g);
		}

		void DrawDeactive(Graphics g,Rectangle clip) {
			Rectangle rect = this.Rectangle;

			UIPaintHelper.DrawRect(g, rect, clip,
								   _tabTheme.GetImage(_tabTheme.AvailableElement.PageHolderImageLPD),
								   _tabTheme.GetImage(_tabTheme.AvailableElement.PageHolderImageMPD),
								   _tabTheme.GetImage(_tabTheme.AvailableElement.PageHolderImageRPD));

			DrawTitleImageNormal(g);
			DrawTitleTextNormal(g);
		}

		void DrawHover(Graphics g, Rectangle clip) {
			Rectangle rect = this.Rectangle;

			UIPaintHelper.DrawRect(g, rect, clip,
								   _tabTheme.GetImage(_tabTheme.AvailableElement.PageHolderImageLH),
								   _tabTheme.GetImage(_tabTheme.AvailableElement.PageHolderImageMH),
								   _tabTheme.GetImage(_tabTheme.AvailableElement.PageHolderImageRH));
			DrawTitleImageNormal(g);
			DrawTitleTextNormal(g);
		}
		void DrawSelected(Graphics g, Rectangle clip) {
			Rectangle rect = this.Rectangle;

			UIPaintHelper.DrawRect(g, rect, clip,
								   _tabTheme.GetImage(_tabTheme.AvailableElement.PageHolderImageLP),
								   _tabTheme.GetImage(_tabTheme.AvailableElement.PageHolderImageMP),
								   _tabTheme.GetImage(_tabTheme.AvailableElement.PageHolderImageRP));
			DrawTitleImageSelected(g);
			DrawTitleTextSelected(g);
		}

		void DrawTitleImageNormal(Graphics g) {
			if (_page!=null&&_page.Image!=null) {
				Rectangle rect = _tabTheme.AvailableElement.PageHolderImageRectNormal;
				rect.Offset(this.Location);
				// In the unselected states the icon sits one pixel higher than the theme
				// rectangle.
				rect.Y-=1;
				g.DrawImage(_page.Image, rect);
			}
		}

		void DrawTitleImageSelected(Graphics g) {
			if (_page!=null&&_page.Image!=null) {
				Rectangle rect = _tabTheme.AvailableElement.PageHolderImageRectSelected;
				rect.Offset(this.Location);
				g.DrawImage(_page.Image, rect);
			}
		}

		void DrawTitleTextNormal(Graphics g) {
			if(string.IsNullOrEmpty(_validTitle))
				return;

			Rectangle rect = _tabTheme.AvailableElement.PageHolderTextRectNormal;
			rect.Offset(this.Location);
			rect.Width += this.Width;

			// GenericDefault gives a new StringFormat on each call, so clearing NoWrap does not
			// change the shared default; the title may wrap within the rectangle.
			StringFormat fmt = StringFormat.GenericDefault;
			fmt.FormatFlags &= ~(StringFormatFlags.NoWrap);
			g.DrawString(_validTitle, Control.DefaultFont, SystemBrushes.ControlText,rect, fmt);
		}

		void DrawTitleTextSelected(Graphics g) {
			if(string.IsNullOrEmpty(_validTitle))
				return;

			Rectangle rect = _tabTheme.AvailableElement.PageHolderTextRectSelected;
			rect.Offset(this.Location);
			rect.Width += this.Width;

			StringFormat fmt = StringFormat.GenericDefault;
			fmt.FormatFlags &= ~(StringFormatFlags.NoWrap);
			g.DrawString(_validTitle, selectFont, SystemBrushes.ControlText, rect, fmt);
		}
		/// <summary>
		/// Drawn where the close box would be, so a locked page offers no close target in any
		/// state.
		/// </summary>
		void DrawLockBox(Graphics g,Rectangle clip) {
			Rectangle rect = GetCloseBoxRect();
			Image img = _tabTheme.GetImage(_tabTheme.AvailableElement.PageHolderLockImage);
			g.DrawImage(img, rect.Location.X, rect.Location.Y, img.Width, img.Height);
		}
	}
}
