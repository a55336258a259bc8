/*
 * Paints a ToolStrip and its drop-downs from theme data that a ThemeAdapter resolves. UpdateTheme
 * picks the image scaling sizes and then calls UpdateSchema. UpdateSchema reloads colors, images,
 * pens and tiled texture brushes, either merged from an object-level and a base element or taken
 * from one element, and then calls RefreshResource. RefreshResource pushes these onto the strip
 * and gives each themed item a four-image state array. The OnRender overrides read those fields
 * and arrays at paint time and fall back to the base renderer when images are missing. Each
 * override traces exceptions instead of letting them reach the paint loop, so a theme must be
 * applied before the custom drawing can take effect.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx {
	/// <summary>
	/// FcuiToolStripRenderer
	/// </summary>
	public class FcuiToolStripRenderer : ToolStripRenderer, IThemedControl {
		// render using ToolStip so that we can resolve state by object

		private ToolStrip _toolStrip;
		/// <summary>
		/// Adapter keyed by "tool-strip"; it holds the current theme, the base Element and the
		/// object-level ObjElement, and resolves image and color ids.
		/// </summary>
		private ThemeAdapter<ToolStripTheme> _theme;

		#region custom arrow images
		/// <summary>
		/// Filled by the UpdateSchemaFrom methods; each stays null when the theme resolves no image
		/// for it. The drop-down images are assigned only on the merged path, so on the
		/// single-element path they keep whatever they held before.
		/// </summary>
		private Image _bgImage;
		private Image _seperatorImage;
		private Image _dropDownImage;
		private Image _dropDownImageH;
		private Image _dropDownImageP;
		private Image _wrapImage;
		private Image _wrapImageH;
		private Image _wrapImageP;
		private Image _bgImageT;
		private Image _bgImageB;
		private Image _bgFillImageT;
		private Image _bgFillImageB;
		private Pen _lineColor;
		#endregion

		/// <summary>
		/// Color.Empty means no background color; every use checks for it before filling or
		/// assigning BackColor.
		/// </summary>
		private Color _bgColor = Color.Empty;

		private Image _itemBgImage;
		private Pen _itemBgLineColor;

		/// <summary>
		/// Set by UpdateTheme; _dropdownImageScalingSize is the target size for menu item images
		/// drawn in OnRenderItemImage.
		/// </summary>
		private Size _imgScalingSize = Size.Empty;
		private Size _dropdownImageScalingSize = Size.Empty;

		/// <summary>
		/// Tiled brushes built from the background images, used by RenderDropdown; a brush is only
		/// created when its image is non-null.
		/// </summary>
		private TextureBrush textureTop;
		private TextureBrush textureFillImageT;
		private TextureBrush textureB;
		private TextureBrush textureFillImageB;

		/// <summary>
		/// Cached size of the top-left background image, which RenderDropdown uses to split the
		/// drop-down into regions; it stays 0x0 until a top image has been loaded.
		/// </summary>
		private Size _bgImageTSize = Size.Empty;

		/// <summary>
		/// Initializes a new instance of the FcuiToolStripRenderer class
		/// </summary>
		/// <param name="toolStrip">toolStrip</param>
		public FcuiToolStripRenderer( ToolStrip toolStrip ) {
			// Only stores the strip and creates the adapter; nothing is loaded until UpdateTheme
			// or UpdateSchema runs.
			_toolStrip = toolStrip;
			_theme = new ThemeAdapter<ToolStripTheme>( "tool-strip" );
		}

		/// <summary>
		/// LayoutPath
		/// </summary>
		public string LayoutPath {
			get {
				return _theme.LayoutPath;
			}
		} // public string LayoutPath {

		/// <summary>
		/// UpdateTheme
		/// </summary>
		public void UpdateTheme( Theme theme, ThemeObject parent) {
			// The theme is set first so that ObjElement and Element already reflect the new theme
			// when the sizes are read below.
			_theme.SetTheme( theme, parent, _toolStrip );
			// The object-level size wins only when merging and when it is non-empty; for example,
			// an object size of 0x0 with a base size of 16x16 gives 16x16.
			if( _theme.ShouldMergeTheme && _theme.ObjElement.ImageScalingSize != System.Drawing.Size.Empty) {
				_imgScalingSize = _theme.ObjElement.ImageScalingSize;
			} else {
				_imgScalingSize = _theme.Element.ImageScalingSize;
			}
			if( _theme.ShouldMergeTheme && _theme.ObjElement.DropdownImageScalingSize != System.Drawing.Size.Empty) {
				_dropdownImageScalingSize = _theme.ObjElement.DropdownImageScalingSize;
			} else {
				_dropdownImageScalingSize = _theme.Element.DropdownImageScalingSize;
			}
			// Images and colors depend on the new theme, so they are reloaded last.
			UpdateSchema();
		} // public void UpdateTheme( Theme theme, ThemeObject parent) {
		
		/// <summary>
		/// UpdateSchema
		/// </summary>
		public void UpdateSchema() {
			// The adapter refreshes its schema for this strip before ShouldMergeTheme and
			// AvailableElement are read.
			_theme.UpdateSchema( _toolStrip );
			if( _theme.ShouldMergeTheme) {
				UpdateSchemaFromBoth();
			} else {
				UpdateSchemaFromTheme( _theme.AvailableElement );
			}
			// The size is cached only when a top image exists; otherwise the previous size is
			// kept.
			if (_bgImageT != null) {
				_bgImageTSize = _bgImageT.Size;
			}
			// Pushes the freshly loaded resources onto the strip and its items.
			RefreshResource();
		} // public void UpdateSchema() {

		/// <summary>
		/// Initialize
		/// </summary>
		protected override void Initialize( ToolStrip toolStrip) {
			base.Initialize (toolStrip);
			// ToolStrip calls this when the renderer is assigned; it hides the grip and applies
			// whatever scaling size has been resolved at that moment.
			toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip.ImageScalingSize = this._imgScalingSize;
		}//protected override void Initialize( ToolStrip toolStrip) {

		/// <summary>
		/// InitializeItem
		/// </summary>
		protected override void InitializeItem( ToolStripItem item) {
			base.InitializeItem(item);
		}//protected override void InitializeItem( ToolStripItem item) {

		/// <summary>
		/// InitializePanel
		/// </summary>
		protected override void InitializePanel( ToolStripPanel toolStripPanel) {
			base.InitializePanel (toolStripPanel);
		}//protected override void InitializePanel( ToolStripPanel toolStripPanel) {

		/// <summary>
		/// OnRenderArrow
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e) {
			try {
				// Custom arrow images are used only for items whose DisplayStyle is None; every
				// other item gets the default arrow.
				if( e.Item.DisplayStyle != ToolStripItemDisplayStyle.None ) {
					base.OnRenderArrow (e);
					return;
				}
				// The array is the one RefreshResource stores: ImgTag on IToolStripItem items, Tag
				// on the rest.
				Image[] img = null;
				if( e.Item is IToolStripItem ) {
					img = ((IToolStripItem)e.Item).ImgTag as Image[];
				} else {
					img = e.Item.Tag as Image[];
				}
				// All four slots must be present. An array shorter than four throws here, and the
				// exception is traced below.
				if( img == null
					|| img[0] == null || img[1] == null
					|| img[2] == null || img[3] == null ) {
					base.OnRenderArrow (e);
					return;
				}
				// Disabled is tested first, so a disabled item never shows the hover or pressed
				// image. Slot 1 is disabled, 3 pressed, 2 hover and 0 normal.
				if( !e.Item.Enabled) {
					// Drawn at the origin at the image's own size, without scaling.
					e.Graphics.DrawImage( img [1], 0, 0);
					return;
				} 
				if( e.Item.Pressed) {
					e.Graphics.DrawImage( img [3], 0, 0);
				} else if( e.Item.Selected) {
					e.Graphics.DrawImage( img [2], 0, 0);
				} else {
					e.Graphics.DrawImage( img [0], 0, 0);
				}
			} catch( System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine( ex.StackTrace );
			}
		}//protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e) {

		/// <summary>
		/// OnRenderButtonBackground
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnRenderButtonBackground(  ToolStripItemRenderEventArgs e) {
			try {
				// On the strip named "fav-bar" and on overflow strips, a selected button is
				// painted with _itemBgImage stretched over the whole item; everything else uses
				// the default look.
				if (e.ToolStrip.Name == "fav-bar" ||
					e.ToolStrip is ToolStripOverflow) {
					if ( e.Item.Selected ) {
						Rectangle rc = new Rectangle(0, 0, e.Item.Width, e.Item.Height);
						e.Graphics.DrawImage( this._itemBgImage , rc);
						return;
					}
				}
				base.OnRenderButtonBackground (e);
			}
			catch (Exception ex) {
				System.Diagnostics.Trace.WriteLine (ex.ToString ());
			}
		}//protected override void OnRenderButtonBackground(  ToolStripItemRenderEventArgs e) {

		/// <summary>
		/// OnRenderDropDownButtonBackground
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnRenderDropDownButtonBackground(
			ToolStripItemRenderEventArgs e) {
			try
			{
				// Same rule as OnRenderButtonBackground, applied to drop-down buttons.
				if (e.ToolStrip.Name == "fav-bar" || e.ToolStrip is ToolStripOverflow)
				{
					if (e.Item.Selected)
					{
						Rectangle rc = new Rectangle(0, 0, e.Item.Width, e.Item.Height);
						e.Graphics.DrawImage(this._itemBgImage, rc);
						return;
					}
				}
				base.OnRenderDropDownButtonBackground(e);
			}
			catch (Exception ex) {
				System.Diagnostics.Trace.WriteLine (ex.ToString ());
			}
		}//protected override void OnRenderDropDownButtonBackground(  ToolStripItemRenderEventArgs e) {

		/// <summary>
		/// OnRenderItemCheck
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnRenderItemCheck(  ToolStripItemImageRenderEventArgs e) {
			try
			{
				// The check image is centered and clamped inside the image rectangle, then
				// outlined with a 1 px black border.
				Rectangle rect = GetCheckBoxRectangle(e.ImageRectangle, e.Image.Size);
				e.Graphics.DrawImage(e.Image, rect);
				e.Graphics.DrawRectangle(new Pen(Color.Black), rect);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Centers a box of the given size inside imageRectangle, clamping each dimension. For
		/// example, rectangle (4,2,20,20) with size 16x16 gives margins of 2 and the result
		/// (6,4,16,16). A size of 24x24 gives no margins and (4,2,20,20). A difference of 5 gives a
		/// margin of 2 because of integer division.
		/// </summary>
		private Rectangle GetCheckBoxRectangle(Rectangle imageRectangle, Size size)
		{
			Rectangle rect = Rectangle.Empty;
			int x, y, yMargin, xMargin;

			x = imageRectangle.Location.X;
			y = imageRectangle.Location.Y;
			yMargin = 0;
			xMargin = 0;
			if (imageRectangle.Height > size.Height)
			{
				yMargin = (imageRectangle.Height - size.Height) / 2;
			}
			if (imageRectangle.Width > size.Width)
			{
				xMargin = (imageRectangle.Width - size.Width) / 2;
			}
			rect.Location = new Point(x + xMargin, y + yMargin);
			rect.Size = new Size(Math.Min(size.Width, imageRectangle.Width), Math.Min(size.Height, imageRectangle.Height));
			return rect;
		}

		/// <summary>
		/// OnRenderItemImage
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnRenderItemImage(  ToolStripItemImageRenderEventArgs e) {
			try {
				Image[] img = null;
				if( e.Item is IToolStripItem ) {
					img = ((IToolStripItem)e.Item).ImgTag as Image[];
				} else {
					img = e.Item.Tag as Image[];
				}
				// do not use custom image 
				if( img == null
					|| img[0] == null || img[1] == null
					|| img[2] == null || img[3] == null ) {
					try
					{
						if (e.Item is ToolStripMenuItem && e.Image != null)
						{
							Rectangle rect = e.ImageRectangle;
							rect = GetCheckBoxRectangle(e.ImageRectangle, _dropdownImageScalingSize);
							e.Graphics.DrawImage(e.Image, rect);
						}
						else
						{
							base.OnRenderItemImage(e);
						}
					}
					catch(Exception ex)
					{
						System.Diagnostics.Trace.WriteLine(ex.ToString());
					}
				} else {
					Image drawImg = null;
					// Same state priority as the arrow: disabled, then pressed, then selected,
					// then normal.
					if( !e.Item.Enabled) {
						drawImg = img[1];
					} else if( e.Item.Pressed) {
						drawImg = img[3];
					} else if( e.Item.Selected) {
						drawImg = img[2];
					} else {
						drawImg = img[0];
					}
					if( drawImg == null ) {
						base.OnRenderItemImage(e);
					} else {
						// Unlike the arrow, the state image is stretched to the item's
						// ImageRectangle.
						e.Graphics.DrawImage( drawImg, e.ImageRectangle);
					}
				}
			} catch ( Exception ex ) {
				System.Diagnostics.Trace.WriteLine( ex.ToString());
			}
		}//protected override void OnRenderItemImage(  ToolStripItemImageRenderEventArgs e) {

		/// <summary>
		/// OnRenderItemText
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnRenderItemText(  ToolStripItemTextRenderEventArgs e) {
			try {
				// Text always takes the strip's ForeColor, whatever color the item or its state
				// would give.
				e.TextColor = e.ToolStrip.ForeColor;
				base.OnRenderItemText(e);
			} catch( Exception ex) {
				System.Diagnostics.Trace.WriteLine( ex.ToString());
			}
		}//protected override void OnRenderItemText(  ToolStripItemTextRenderEventArgs e) {

		/// <summary>
		/// OnRenderMenuItemBackground
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnRenderMenuItemBackground(
			ToolStripItemRenderEventArgs e) {
			try {
				// Disabled menu items get no background at all, even when hovered.
				if (!e.Item.Enabled)
				{
					return;
				}
				// The rectangle is inset 2 px on each side and made 1 px shorter so the border
				// stays inside the item; a 100x22 item gives (2,0,96,21).
				Rectangle rc = new Rectangle( 2, 0, e.Item.Width - 4, e.Item.Height - 1 );
				if (e.Item.Selected || e.Item.Pressed)
				{
					e.Graphics.DrawImage(this._itemBgImage, rc);
					e.Graphics.DrawRectangle(_itemBgLineColor, rc);
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}//protected override void OnRenderMenuItemBackground(  ToolStripItemRenderEventArgs e) {

		/// <summary>
		/// OnRenderOverflowButtonBackground
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnRenderOverflowButtonBackground(
			ToolStripItemRenderEventArgs e) {
			try
			{
				// The overflow glyph is centered in the item using the normal image's size, so the
				// hover and pressed images are drawn at that same size. Pressed is tested before
				// selected.
				Rectangle rc = new Rectangle( 0, 0, e.Item.Width, e.Item.Height );
				rc = GetCheckBoxRectangle(rc, _dropDownImage.Size);
				if (e.Item.Pressed)
				{
					e.Graphics.DrawImage(this._dropDownImageP, rc);
				}
				else if (e.Item.Selected)
				{
					e.Graphics.DrawImage(this._dropDownImageH, rc);
				}
				else {
					e.Graphics.DrawImage(this._dropDownImage, rc);
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}//protected override void OnRenderOverflowButtonBackground(  ToolStripItemRenderEventArgs e) {

		/// <summary>
		/// OnRenderSeparator
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnRenderSeparator(  ToolStripSeparatorRenderEventArgs e) {
			try {
				// The separator image is stretched to the item's width but keeps its own height,
				// drawn from the item's top-left.
				if( this._seperatorImage == null) {
					base.OnRenderSeparator(e);
				} else {
					e.Graphics.DrawImage( this._seperatorImage, 0, 0, e.Item.Width, this._seperatorImage.Height);
				}
			} catch ( Exception ex ) {
				System.Diagnostics.Trace.WriteLine( ex.ToString());
			}
		}//protected override void OnRenderSeparator(  ToolStripSeparatorRenderEventArgs e) {

		/// <summary>
		/// Splits the client area by the top image size and fills the parts in order. For a 200x300
		/// client and a 40x30 top image: the top-left (0,0,40,30) gets textureTop, then the
		/// top-right (40,0,160,30), then everything below (0,30,200,270), and last (40,30,160,270).
		/// The last fill paints over the right part of the previous one. A region whose brush is
		/// null gets the solid _bgColor, or stays unpainted when that color is empty.
		/// </summary>
		private void RenderDropdown( ToolStripRenderEventArgs e ) {
			Rectangle rc = e.ToolStrip.ClientRectangle;
			Rectangle rcTmp = rc;

			rcTmp.Width = _bgImageT.Width;
			rcTmp.Height = _bgImageT.Height;
			e.Graphics.FillRectangle( textureTop, rcTmp );
			if( rc.Width > _bgImageTSize.Width) {
				rcTmp = rc;
				rcTmp.X += _bgImageTSize.Width;
				rcTmp.Width -= _bgImageTSize.Width;
				rcTmp.Height = _bgImageT.Height;
				if( textureFillImageT != null ) {
					e.Graphics.FillRectangle( textureFillImageT, rcTmp );
				} else {
					if( _bgColor != Color.Empty ) {
						using( SolidBrush br = new SolidBrush( this._bgColor )) {
							e.Graphics.FillRectangle( br, rcTmp );
						}
					}
				}
			}

			if( rc.Height > _bgImageTSize.Height) {
				rcTmp = rc;
				rcTmp.Y += _bgImageTSize.Height;
				rcTmp.Height -= _bgImageTSize.Height;

				if( textureB != null ) {
					e.Graphics.FillRectangle( textureB, rcTmp );
				} else {
					if( _bgColor != Color.Empty ) {
						using( SolidBrush br = new SolidBrush( this._bgColor )) {
							e.Graphics.FillRectangle( br, rcTmp );
						}
					}
				}
			}

			if( rc.Width > _bgImageTSize.Width && rc.Height > _bgImageTSize.Height) {
				rcTmp = rc;
				rcTmp.X += _bgImageTSize.Width;
				rcTmp.Width -= _bgImageTSize.Width;
				rcTmp.Y += _bgImageTSize.Height;
				rcTmp.Height -= _bgImageTSize.Height;

				if( textureFillImageB != null ) {
					e.Graphics.FillRectangle( textureFillImageB, rcTmp );
				} else {
					if( _bgColor != Color.Empty ) {
						using( SolidBrush br = new SolidBrush( this._bgColor )) {
							e.Graphics.FillRectangle( br, rcTmp );
						}
					} // if( _bgColor != Color.Empty ) {
				} // if( textureFillImageB != null ) {
			} // if( rc.Width > _bgImageTSize.Width && rc.Height > _bgImageTSize.Height) {

			// A 1 px DrawRectangle covers width+1 by height+1, so shrinking by one keeps the
			// border inside the client area.
			rc.Width -= 1;
			rc.Height -= 1;

			e.Graphics.DrawRectangle( this._lineColor, rc );
			int lineY;
			// Each visible separator also gets a line across its vertical middle, from 30 px in
			// from its left edge to 2 px before its right edge.
			foreach( ToolStripItem tsim in e.ToolStrip.Items) {
				if( tsim is ToolStripSeparator && tsim.Visible ) {
					lineY = ((tsim.Bounds.Top + tsim.Bounds.Bottom) / 2);
					e.Graphics.DrawLine( this._lineColor,
						new Point( tsim.Bounds.Left + 30, lineY),
						new Point( tsim.Bounds.Right - 2, lineY));
				}
			}
		}//private void RenderDropdown( ToolStripRenderEventArgs e ) {

		/// <summary>
		/// OnRenderToolStripBackground
		/// </summary>
		/// <param name="e">e</param>
		protected override void OnRenderToolStripBackground(  ToolStripRenderEventArgs e) {
			try {
				// "fav-bar" and "main-toolbar" keep the default background, and drop-downs other
				// than overflows are custom painted. Any other strip, overflows included, gets no
				// background painted here.
				if ( e.ToolStrip.Name == "fav-bar" 
					|| e.ToolStrip.Name == "main-toolbar"
				) {
					base.OnRenderToolStripBackground(e);
				} else if( e.ToolStrip is ToolStripDropDown && !(e.ToolStrip is ToolStripOverflow) ) {
					RenderDropdown( e );
				}
			} catch( Exception ex) {
				System.Diagnostics.Trace.WriteLine( ex.ToString());
			}
		}//protected override void OnRenderToolStripBackground(  ToolStripRenderEventArgs e) {

		/// <summary>
		/// UpdateSchemaFromBoth
		/// </summary>
		private void UpdateSchemaFromBoth() {
			// Each value comes from the object-level element when it is non-zero and otherwise
			// from the base element; zero counts as unset.
			ToolStripTheme objElement = _theme.ObjElement;
			ToolStripTheme elem = _theme.Element;
			_bgColor = _theme.GetColor((objElement.BgColor != 0 ? objElement.BgColor : elem.BgColor));
			_bgImage = _theme.GetImage(
				objElement.BgImage != 0 ? objElement.BgImage : elem.BgImage );
			_seperatorImage = _theme.GetImage(
				objElement.SeperatorImage != 0 ? objElement.SeperatorImage : elem.SeperatorImage );
			_dropDownImage = _theme.GetImage(
				objElement.DropDownImage != 0 ? objElement.DropDownImage : elem.DropDownImage );
			_dropDownImageH = _theme.GetImage(
				objElement.DropDownImageH != 0 ? objElement.DropDownImageH : elem.DropDownImageH );
			_dropDownImageP = _theme.GetImage(
				objElement.DropDownImageP != 0 ? objElement.DropDownImageP : elem.DropDownImageP );
			_wrapImage = _theme.GetImage(
				objElement.WrapImage != 0 ? objElement.WrapImage : elem.WrapImage );
			_wrapImageH = _theme.GetImage(
				objElement.WrapImageH != 0 ? objElement.WrapImageH : elem.WrapImageH );
			_wrapImageP = _theme.GetImage(
				objElement.WrapImageP != 0 ? objElement.WrapImageP : elem.WrapImageP );
			_bgImageT =  _theme.GetImage(
				objElement.BgImageT != 0 ? objElement.BgImageT : elem.BgImageT );
			_bgImageB =  _theme.GetImage(
				objElement.BgImageB != 0 ? objElement.BgImageB : elem.BgImageB );
			_bgFillImageT =  _theme.GetImage(
				objElement.BgFillImageT != 0 ? objElement.BgFillImageT : elem.BgFillImageT );
			_bgFillImageB =  _theme.GetImage(
				objElement.BgFillImageB != 0 ? objElement.BgFillImageB : elem.BgFillImageB );

			// Brushes are only rebuilt for non-null images; when an image resolves to null, the
			// brush field keeps the brush it already held.
			if( _bgImageT != null ) {
				this.textureTop = new TextureBrush( _bgImageT );
				this.textureTop.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
			}
			if( _bgFillImageT != null ) {
				this.textureFillImageT = new TextureBrush( _bgFillImageT );
				this.textureFillImageT.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
			}

			if( _bgImageB != null) { 
				this.textureB = new TextureBrush( this._bgImageB );
				this.textureB.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
			}
			if( _bgFillImageB != null) { 
				this.textureFillImageB = new TextureBrush( this._bgFillImageB );
				this.textureFillImageB.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
			}
			
			// The line and item-border pens are recreated on every schema update.
			Color clr = _theme.GetColor(
				objElement.LineColor != 0 ? objElement.LineColor : elem.LineColor );
			_lineColor = new Pen( clr, 1.0f );

			_itemBgImage =_theme.GetImage(
				objElement.ItemBgImage != 0 ? objElement.ItemBgImage : elem.ItemBgImage );
			clr = _theme.GetColor(
				objElement.ItemBgLineColor != 0 ? objElement.ItemBgLineColor : elem.ItemBgLineColor );
			_itemBgLineColor = new Pen( clr, 1.0f );
		}//private void UpdateSchemaFromBoth() {

		/// <summary>
		/// UpdateSchemaFromTheme
		/// </summary>
		/// <param name="toolStripTheme">toolStripTheme</param>
		private void UpdateSchemaFromTheme( ToolStripTheme toolStripTheme) {
			// Reads the same keys from a single element, except the drop-down and wrap images,
			// which this path never assigns.
			_bgColor = _theme.GetColor(toolStripTheme.BgColor);
			_bgImage = _theme.GetImage(
				toolStripTheme.BgImage );
			_seperatorImage = _theme.GetImage(
				toolStripTheme.SeperatorImage );
			
			_bgImageT =  _theme.GetImage( toolStripTheme.BgImageT );
			_bgImageB =  _theme.GetImage( toolStripTheme.BgImageB );
			_bgFillImageT =  _theme.GetImage( toolStripTheme.BgFillImageT );
			_bgFillImageB =  _theme.GetImage( toolStripTheme.BgFillImageB );

			if( this._bgImageT != null ) {
				this.textureTop = new TextureBrush( this._bgImageT );
				this.textureTop.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
			}
			if( this._bgFillImageT != null ) {
				this.textureFillImageT = new TextureBrush( this._bgFillImageT );
				this.textureFillImageT.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
			}

			if( this._bgImageB != null) { 
				this.textureB = new TextureBrush( this._bgImageB );
				this.textureB.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
			}
			if( this._bgFillImageB != null) { 
				this.textureFillImageB = new TextureBrush( this._bgFillImageB );
				this.textureFillImageB.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
			}
			
			Color clr = _theme.GetColor( toolStripTheme.LineColor );
			_lineColor = new Pen( clr, 1.0f );

			_itemBgImage = _theme.GetImage( toolStripTheme.ItemBgImage );
			clr = _theme.GetColor( toolStripTheme.ItemBgLineColor );
			_itemBgLineColor = new Pen( clr, 1.0f );
		}//private void UpdateSchemaFromTheme( ToolStripTheme toolStripTheme) {

		/// <summary>
		/// RefreshResource
		/// </summary>
		public void RefreshResource() {
			// BackColor is only replaced when a color was resolved, so an empty color leaves the
			// current one in place.
			_toolStrip.ImageScalingSize = this._imgScalingSize;
			_toolStrip.BackgroundImage = _bgImage;
			if( _bgColor != System.Drawing.Color.Empty) {
				_toolStrip.BackColor = _bgColor;
			}

			IToolStripItem itsim = null;
			Image[] imgs;

			foreach( ToolStripItem tsi in _toolStrip.Items ) {
				if( tsi is IToolStripItem) {
					itsim = (IToolStripItem)tsi;
				
					// Only named items that report IsNeedByTheme get state images. The name is the
					// lookup key, and the suffixes "-d", "-h" and "-p" give the disabled, hover
					// and pressed images in slots 1 to 3, which the render methods read. The
					// item's current Image is passed along with each lookup.
					if( !string.IsNullOrEmpty( tsi.Name )
						&& itsim.IsNeedByTheme ) {
						imgs = new Image[4];
						imgs[0] = _theme.GetAppImage( tsi.Name, tsi.Image );
						imgs[1] = _theme.GetAppImage( tsi.Name + "-d", tsi.Image );
						imgs[2] = _theme.GetAppImage( tsi.Name + "-h", tsi.Image );
						imgs[3] = _theme.GetAppImage( tsi.Name + "-p", tsi.Image );

						if( tsi is IToolStripItem ) {
							((IToolStripItem)tsi).ImgTag = imgs;
						} else {
							tsi.Tag = imgs;
						}
						// An item with no image takes the normal-state image.
						if( tsi.Image == null ) {
							tsi.Image = imgs[0];
						}
						// IndexOf is a substring test on the whole "search,addrbox" string, so any
						// name contained in it (for example "sea") is cast to IThemedControl and
						// re-themed with the adapter's current theme and object.
						if( !string.IsNullOrEmpty( tsi.Name )
							&& "search,addrbox".IndexOf( tsi.Name) > -1 ) {
							((IThemedControl)tsi).UpdateTheme( _theme.Theme, _theme.Object );
						}
						// Nested items are loaded only when the drop-down has children.
						if( tsi is ToolStripDropDownItem
							&& ((ToolStripDropDownItem)tsi).DropDownItems.Count > 0 ) {
							LoadDropdownResource( (ToolStripDropDownItem)tsi );
						}
					} // if( !string.IsNullOrEmpty( tsi.Name ) && itsim.IsNeedByTheme ) {
				} // if( tsi is IToolStripItem) {
			}// foreach( ToolStripItem tsi in _toolStrip.Items ) {
		}//public void RefreshResource() {

		/// <summary>
		/// Walks the drop-down tree depth-first and replaces each named item's Image with a single
		/// looked-up image, with no state array. Unnamed items are skipped together with their
		/// children.
		/// </summary>
		private void LoadDropdownResource( ToolStripDropDownItem ddbtn ) {
			foreach( ToolStripItem tsi in ddbtn.DropDownItems ) {
				if( !string.IsNullOrEmpty( tsi.Name )) {
					tsi.Image = _theme.GetAppImage( tsi.Name, tsi.Image );
					if( tsi is ToolStripDropDownItem
						&& ((ToolStripDropDownItem)tsi).DropDownItems.Count > 0 ) {
						LoadDropdownResource( (ToolStripDropDownItem)tsi );
					}
				}
			}
		}//private void LoadDropdownResource( ToolStripDropDownItem ddbtn ) {
	}//public class FcuiToolStripRenderer:ToolStripRenderer {
}//namespace SolsaVio.DefaultEx {
