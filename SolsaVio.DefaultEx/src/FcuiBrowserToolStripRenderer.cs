/*
 * Paints a Windows Forms tool strip and its drop-downs from theme resources instead of the stock
 * look. UpdateTheme resolves the image scaling sizes, forwards the theme to the search and address
 * items and calls UpdateSchema. UpdateSchema loads images, tiled texture brushes and pens from the
 * theme, then runs RefreshResource to push images onto the strip and its items. RefreshResource
 * stores a four-image state array on each named item, and the arrow and item-image overrides later
 * read it to pick the disabled, pressed, hover or normal picture. Every render override catches
 * and traces its exceptions, so an exception leaves that part undrawn instead of breaking the
 * paint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Holds one strip's resolved theme state, which the render overrides read. UpdateTheme or
    /// UpdateSchema must run before the first paint for the themed drawing to apply. Until then,
    /// overrides that draw theme images either fall back to stock drawing or throw and trace.
    /// </summary>
    public class FcuiBrowserToolStripRenderer : ToolStripRenderer, IThemedControl
    
    {
        /// <summary>
        /// Strip whose Items are themed by UpdateTheme and RefreshResource; it is the one passed to
        /// the constructor, independent of the strip handed to Initialize.
        /// </summary>
        private ToolStrip _toolStrip;
        private ThemeAdapter<ToolStripTheme> _theme;
        /// <summary>
        /// Applied as the strip's BackgroundImage in RefreshResource; this renderer never paints it
        /// itself.
        /// </summary>
        private Image _bgImage;
        private Image _seperatorImage;
        /// <summary>
        /// Normal, hover (H) and pressed (P) pictures of the overflow button; the normal one also
        /// fixes the drawn size for all three states.
        /// </summary>
        private Image _dropDownImage;
        private Image _dropDownImageH;
        private Image _dropDownImageP;
        private Image _wrapImage;
        private Image _wrapImageH;
        private Image _wrapImageP;
        /// <summary>
        /// The four background tiles for drop-downs; RenderDropdown shows which region each one
        /// fills.
        /// </summary>
        private Image _bgImageT;
        private Image _bgImageB;
        private Image _bgFillImageT;
        private Image _bgFillImageB;
        /// <summary>
        /// Pen for the drop-down border and the separator lines; a new pen is built on every schema
        /// update.
        /// </summary>
        private Pen _lineColor;
        /// <summary>
        /// Highlight picture behind a selected or pressed menu item and a selected overflow button;
        /// _itemBgLineColor outlines it in menu items.
        /// </summary>
        private Image _itemBgImage;
        private Pen _itemBgLineColor;

        /// <summary>
        /// Size.Empty until UpdateTheme resolves the theme's values; Initialize and RefreshResource
        /// copy _imgScalingSize to the strip.
        /// </summary>
        private Size _imgScalingSize = Size.Empty;
        /// <summary>
        /// Box size for images of menu items without a complete state set, centred in the image
        /// rectangle by OnRenderItemImage.
        /// </summary>
        private Size _dropdownImageScalingSize = Size.Empty;
        /// <summary>
        /// Copied from _bgImageT in UpdateSchema; RenderDropdown uses it to split a drop-down into
        /// corner and fill regions.
        /// </summary>
        private Size _bgImageSize = Size.Empty;

        /// <summary>
        /// Tiled brushes over the background images; each is built only when its image resolves, so
        /// a later update without that image keeps the earlier brush.
        /// </summary>
        private TextureBrush textureTop = null;
        private TextureBrush textureFillImageT = null;
        private TextureBrush textureB = null;
        private TextureBrush textureFillImageB = null;

        /// <summary>
        /// Text layout for OnRenderItemText; the constructor replaces the NoClip flag given here.
        /// </summary>
        private StringFormat _format1 = new StringFormat(StringFormatFlags.NoClip);

        
        /// <summary>
        /// The ThemeAdapter is created here but holds no theme until UpdateTheme calls SetTheme.
        /// </summary>
        public FcuiBrowserToolStripRenderer(ToolStrip toolStrip)
        {
            this._toolStrip = toolStrip;

            _theme = new ThemeAdapter<ToolStripTheme>("tool-strip");

            _format1.Alignment = StringAlignment.Near;
            _format1.LineAlignment = StringAlignment.Center;
            // Assigning FormatFlags overwrites the NoClip flag from the field initializer, so text
            // is clipped to its rectangle and trimmed instead of spilling past it.
            _format1.FormatFlags = StringFormatFlags.NoWrap;//not set can display '...'
            _format1.Trimming = StringTrimming.EllipsisCharacter;
        }

        public string LayoutPath
        {
            get
            {
                return this._theme.LayoutPath;
            }
        }

        #region IThemedControl Members

        /// <summary>
        /// Steps run in order: SetTheme, scaling sizes, child items, then UpdateSchema. The sizes
        /// must come first because RefreshResource, reached through UpdateSchema, copies
        /// _imgScalingSize onto the strip. Any exception is traced and skips the remaining steps.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            try
            {
                this._theme.SetTheme(theme, parent, _toolStrip);

                //size
                if (this._theme.ShouldMergeTheme && this._theme.ObjElement.ImageScalingSize != Size.Empty)
                {
                    // A non-empty object size wins only when merging is on; Size.Empty counts as
                    // unset, so an object size of 0x0 with an element size of 24x24 resolves to
                    // 24x24 in the else branch.
                    _imgScalingSize = this._theme.ObjElement.ImageScalingSize;
                }
                else
                {
                    _imgScalingSize = this._theme.Element.ImageScalingSize;
                }

                if (this._theme.ShouldMergeTheme && this._theme.ObjElement.DropdownImageScalingSize != Size.Empty)
                {
                    _dropdownImageScalingSize = this._theme.ObjElement.DropdownImageScalingSize;
                }
                else
                {
                    _dropdownImageScalingSize = this._theme.Element.DropdownImageScalingSize;
                }
                

     
                foreach (ToolStripItem item in this._toolStrip.Items)
                {
                    int z;
                    bool r = int.TryParse(item.Name, out z);//ignore number named items
                    // Only named, non-numeric items whose name occurs inside the literal list get
                    // the theme forwarded. The test is IndexOf on the joined string, so both
                    // "search" and "addrbox" pass. Such an item must implement IThemedControl, or
                    // the cast throws and the catch ends the update.
                    if (!string.IsNullOrEmpty(item.Name) && !r && "search,addrbox".IndexOf(item.Name) > -1)
                    {
                        ((IThemedControl)item).UpdateTheme(this._theme.Theme, this._theme.Object);
                    }
                    
                }

                this.UpdateSchema();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }




        /// <summary>
        /// Re-reads resources without calling SetTheme again. It refreshes the adapter, loads
        /// merged or single-element resources, caches the top background size and then runs
        /// RefreshResource, which depends on the fields filled just before it.
        /// </summary>
        public void UpdateSchema()
        {
            this._theme.UpdateSchema(this._toolStrip);


            if (this._theme.ShouldMergeTheme)
            {
                this.UpdateSchemaFromBoth();
            }
            else
            {
                this.UpdateSchemaFromTheme(this._theme.AvailableElement);
            }

            // With no top background image, _bgImageSize keeps its previous value, which is
            // Size.Empty at first.
            if (this._bgImageT != null)
            {
                _bgImageSize = this._bgImageT.Size;
            }

            RefreshResource();
        }


        #endregion

        #region override-method


        /// <summary>
        /// Runs when the renderer is attached to a strip; the scaling size is whatever UpdateTheme
        /// last resolved, or Size.Empty if it has not run yet.
        /// </summary>
        protected override void Initialize(ToolStrip toolStrip)
        {
            base.Initialize(toolStrip);
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip.ImageScalingSize = this._imgScalingSize;
        }

        protected override void InitializeItem(ToolStripItem item)
        {
            base.InitializeItem(item);
        }


        protected override void InitializePanel(ToolStripPanel toolStripPanel)
        {
            base.InitializePanel(toolStripPanel);
        }


        /// <summary>
        /// Only items with DisplayStyle None get a themed arrow. Other items, and items without a
        /// full four-image set from RefreshResource, fall back to the stock arrow.
        /// </summary>
        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            try
            {
                if (e.Item.DisplayStyle != ToolStripItemDisplayStyle.None)
                {
                    base.OnRenderArrow(e);
                    return;
                }

                Image[] imgs = null;
                Image img = null;

                if (e.Item is IToolStripItem)
                {
                    imgs = ((IToolStripItem)e.Item).ImgTag as Image[];
                }
                else
                {
                    imgs = e.Item.Tag as Image[];
                }

                // All four slots must be present; a single missing state image means the stock
                // arrow is used for every state.
                if (imgs == null || imgs[0] == null || imgs[1] == null || imgs[2] == null || imgs[3] == null)
                {
                    base.OnRenderArrow(e);
                    return;
                }

                // State priority is disabled, pressed, hover, normal. This matches slots 1, 3, 2
                // and 0, which RefreshResource fills from the -d, -p, -h and plain names.
                if (!e.Item.Enabled)
                {
                    img = imgs[1];
                }
                else if (e.Item.Pressed)
                {
                    img = imgs[3];
                }
                else if (e.Item.Selected)
                {
                    img = imgs[2];
                }
                else
                {
                    img = imgs[0];
                }

                // The arrow is placed at x = 0 of the item and centred vertically; only the
                // vertical extent of the stock arrow rectangle is used.
                Rectangle rect = this.GetArrowImageRectangle(e.ArrowRectangle, img.Size);
                e.Graphics.DrawImage(img, rect);

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }



        /// <summary>
        /// In the overflow drop-down, a selected button gets the item background picture stretched
        /// over the whole item instead of the stock highlight; every other case uses the stock
        /// background.
        /// </summary>
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {

            try
            {
                if (e.ToolStrip is ToolStripOverflow)
                {
                    if (e.Item.Selected)
		            {
			            Rectangle rect = new Rectangle(0,0,e.Item.Width,e.Item.Height);
			            e.Graphics.DrawImage(this._itemBgImage, rect);

                        return;
		            }	
                }          

                base.OnRenderButtonBackground(e);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

        }

        /// <summary>
        /// Draws the check image centred in the image rectangle and clipped to it, then frames that
        /// rectangle with a one-pixel black outline.
        /// </summary>
        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {

            try
            {
                Rectangle rect = this.GetImageRectangle(e.ImageRectangle, e.Image.Size);
                e.Graphics.DrawImage(e.Image, rect);
                e.Graphics.DrawRectangle(new Pen(Color.Black), rect);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Places an image of the given size at x = 0, centred vertically in imageRectangle and no
        /// taller than it. For Y 4, height 20 and a 16x16 image: dy = 2, giving (0,6,16,16). A
        /// 16x24 image gets dy 0 and height 20.
        /// </summary>
        private Rectangle GetArrowImageRectangle(Rectangle imageRectangle, Size size)
        {
            Rectangle rect = Rectangle.Empty;
            int y = imageRectangle.Location.Y;
            int dy = 0;
            if (imageRectangle.Height > size.Height)
            {
                dy = (imageRectangle.Height - size.Height) / 2;
            }

            rect.Location = new Point(0, y + dy);
            rect.Size = new Size(size.Width, Math.Min(size.Height, imageRectangle.Height));

            return rect;
        }

        /// <summary>
        /// Centres size inside imageRectangle on both axes and clamps it to that rectangle, so
        /// DrawImage scales larger images down. (10,4,24,24) with 16x16 gives dx = dy = 4 and
        /// (14,8,16,16). With 32x32 there is no offset and the result is (10,4,24,24).
        /// </summary>
        private Rectangle GetImageRectangle(Rectangle imageRectangle, Size size)
        {
            Rectangle rect = Rectangle.Empty; 

            int x = imageRectangle.Location.X;
            int y = imageRectangle.Location.Y;
            int dy = 0;
            int dx = 0;
            if (imageRectangle.Height > size.Height)
            {
                dy = (imageRectangle.Height - size.Height) / 2;
            }
            if (imageRectangle.Width > size.Width)
            {
                dx = (imageRectangle.Width - size.Width) / 2;
            }

            rect.Location = new Point(x + dx, y + dy);
            rect.Size = new Size(Math.Min(size.Width, imageRectangle.Width), Math.Min(size.Height, imageRectangle.Height));

            return rect;
        }

        /// <summary>
        /// Prefers the item's four-state array from RefreshResource. Without a full set, menu items
        /// that have an image are drawn in a box of _dropdownImageScalingSize, and everything else
        /// uses the stock drawing.
        /// </summary>
        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            try
            {
                Image[] imgs = null;

                if (e.Item is IToolStripItem)
                {
                    imgs = ((IToolStripItem)e.Item).ImgTag as Image[];
                }
                else
                {
                    imgs = e.Item.Tag as Image[];
                }

                if (imgs == null || imgs[0] == null || imgs[1] == null || imgs[2] == null || imgs[3] == null)
                {
                    if (e.Item is ToolStripMenuItem && e.Image != null)
                    {
                        Rectangle rect = e.ImageRectangle;
                        // The picture is centred in e.ImageRectangle at the drop-down scaling
                        // size; a 16x16 size in a 20x20 rectangle is inset by 2 px on each side.
                        rect = this.GetImageRectangle(e.ImageRectangle, this._dropdownImageScalingSize);
                        e.Graphics.DrawImage(e.Image, rect);
                    }
                    else
                    {
                        base.OnRenderItemImage(e);
                    }
                    
                    return;
                }

                Image img = null;

                if (!e.Item.Enabled)
                {
                    img = imgs[1];
                }
                else if (e.Item.Pressed)
                {
                    img = imgs[3];
                }
                else if (e.Item.Selected)
                {
                    img = imgs[2];
                }
                else
                {
                    img = imgs[0];
                }


                // The item name picks the placement: "forward" is pinned to the left edge and
                // "backword" to the right edge, each drawn at the image's own size.
                if (e.Item.Name.Equals("forward"))
                {
                    if (img == null)
                    {
                        base.OnRenderItemImage(e);
                    }
                    else
                    { 
                        Rectangle rect = new Rectangle(0,e.ImageRectangle.Location.Y,img.Width, img.Height);
                        e.Graphics.DrawImage(img, rect);
                    }
                }
                else if (e.Item.Name.Equals("backword"))
                {
                    if (img == null)
                    {
                        base.OnRenderItemImage(e);
                    }
                    else
                    {
                        // Right-aligned: x is the item width minus the image width, so a 40 px
                        // item with a 28 px image starts at 12.
                        Rectangle rect = new Rectangle(e.Item.Width - img.Width, e.ImageRectangle.Location.Y, img.Width, img.Height);
                        e.Graphics.DrawImage(img, rect);
                    }
                }
                else
                {
                    if (img == null)
                    {
                        base.OnRenderItemImage(e);
                    }
                    else
                    {
                        Point p = e.ImageRectangle.Location;//move to left
                        // The rectangle keeps the stock image rectangle's size, so the picture is
                        // scaled to it after the 4 px shift.
                        p.Offset(-4, 0);
                        Rectangle rect = new Rectangle(p, e.ImageRectangle.Size);
                        e.Graphics.DrawImage(img, rect);
                    }
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

        }

        /// <summary>
        /// Uses the stock text colour, font and horizontal range, but spans the full item height.
        /// The centred line alignment in _format1 therefore centres the text on the item, not on
        /// the text rectangle.
        /// </summary>
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            try
            {
                using (SolidBrush br = new SolidBrush(e.TextColor))
                {
                    Rectangle rect = new Rectangle(e.TextRectangle.X, 0, e.TextRectangle.Width, e.Item.Height);
                    e.Graphics.DrawString(e.Text, e.TextFont, br, rect, this._format1);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }



        /// <summary>
        /// Disabled items get no background at all. Menu items are widened to the drop-down's width
        /// here, during painting, so the highlight spans the whole row.
        /// </summary>
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            try
            {
                if (!e.Item.Enabled)
                {
                    return;
                }

                if (e.Item is ToolStripMenuItem)
                {
                    e.Item.Width = e.ToolStrip.Width;
                }

                // Insets 2 px on each side. Width - 4 and height - 1 keep the outline inside the
                // item, because DrawRectangle covers one pixel beyond the given size. A 200x22
                // item gives (2,0,196,21).
                Rectangle rect = new Rectangle(2, 0, e.Item.Width - 4, e.Item.Height - 1);
                if (e.Item.Selected || e.Item.Pressed)
                {
                    e.Graphics.DrawImage(this._itemBgImage, rect);
                    e.Graphics.DrawRectangle(this._itemBgLineColor, rect);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

        }

        protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e)
        {

            try
            {
                Rectangle rect = new Rectangle(0, 0, e.Item.Width, e.Item.Height);
                // All three states are centred using the normal image's size, so the hover and
                // pressed pictures are drawn at that size.
                rect = this.GetImageRectangle(rect, this._dropDownImage.Size);
                // Exactly one image is drawn: pressed, else hover, else normal.
                if (e.Item.Pressed)
                {
                    e.Graphics.DrawImage(this._dropDownImageP, rect);
                }
                else if (e.Item.Selected)
                {
                    e.Graphics.DrawImage(this._dropDownImageH, rect);
                }
                else
                {
                    e.Graphics.DrawImage(this._dropDownImage, rect);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            
        }

        /// <summary>
        /// A themed separator picture is stretched to the item's width at y = 1 and keeps its own
        /// height; without one, the stock separator is drawn.
        /// </summary>
        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            try
            {
                if (this._seperatorImage == null)
                {
                    base.OnRenderSeparator(e);
                }
                else
                {
                    e.Graphics.DrawImage(this._seperatorImage, 0, 1, e.Item.Width, this._seperatorImage.Height);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }


        }

        /// <summary>
        /// Paints a drop-down from four tiled textures split at _bgImageSize: a top-left block, a
        /// top strip to its right, a full-width band below, and then the lower-right part painted
        /// over. The lower band therefore keeps textureB only in its left column. For a 200x100
        /// client and a 30x40 top image: (0,0,30,40) top, (30,0,170,40) top fill, (0,40,200,60)
        /// bottom, (30,40,170,60) bottom fill. It needs UpdateSchema to have built the brushes and
        /// pen.
        /// </summary>
        private void RenderDropdown(ToolStripRenderEventArgs e) {

	        Rectangle rect = e.ToolStrip.ClientRectangle;

	        Rectangle fixrect = rect;
	        fixrect.Width = this._bgImageT.Width;
	        fixrect.Height = _bgImageT.Height;
            // Texture brushes tile from the graphics origin, not from the corner of each filled
            // rectangle.
            e.Graphics.FillRectangle(this.textureTop, fixrect);

	        if (rect.Width > this._bgImageSize.Width)
	        {
		        fixrect = rect;
		        fixrect.X = fixrect.X + this._bgImageSize.Width;
		        fixrect.Width = fixrect.Width - this._bgImageSize.Width;
                fixrect.Height = _bgImageT.Height;
                e.Graphics.FillRectangle(this.textureFillImageT, fixrect);
	        }

            if (rect.Height > this._bgImageSize.Height)
	        {
		        fixrect = rect;
		        fixrect.Y = fixrect.Y + this._bgImageSize.Height;
		        fixrect.Height = fixrect.Height - this._bgImageSize.Height;
                e.Graphics.FillRectangle(this.textureB, fixrect);
	        }

	        if (rect.Width > this._bgImageSize.Width && rect.Height > this._bgImageSize.Height)
	        {
		        fixrect = rect;
		        fixrect.X = fixrect.X + this._bgImageSize.Width;
		        fixrect.Width = fixrect.Width - this._bgImageSize.Width;

		        fixrect.Y = fixrect.Y + this._bgImageSize.Height;
		        fixrect.Height = fixrect.Height - this._bgImageSize.Height;
                e.Graphics.FillRectangle(this.textureFillImageB, fixrect);
	        }

	        // Shrinking by one keeps the 1 px border inside the client area, since DrawRectangle
	        // covers width + 1 pixels.
	        rect.Width = rect.Width - 1;
	        rect.Height = rect.Height -1;
	        e.Graphics.DrawRectangle(this._lineColor, rect);

	       
            int middle = 0;//分隔线
	        foreach (ToolStripItem item in e.ToolStrip.Items)
	        {
		        if (item is ToolStripSeparator && item.Visible)// 可见则画分隔线
		        {   Rectangle r = item.Bounds;
			         // Each visible separator becomes a horizontal line at the vertical middle of
			         // its bounds, running from 30 px right of its left edge to 2 px short of its
			         // right edge. Bounds with top 50 and bottom 58 give y = 54.
			         middle = (r.Top + item.Bounds.Bottom) / 2;
			        e.Graphics.DrawLine(this._lineColor, new Point(item.Bounds.Left + 30, middle), new Point(item.Bounds .Right - 2 , middle));
		        }
	        }       
        }

        /// <summary>
        /// Strips with non-empty Text get the stock background, and drop-downs other than the
        /// overflow go to RenderDropdown. An overflow, or a non-drop-down strip with empty Text,
        /// gets nothing from this method.
        /// </summary>
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {

            try
            {
                if (e.ToolStrip.Text.Length > 0)
                {
                    base.OnRenderToolStripBackground(e);
                }
                else if (e.ToolStrip is ToolStripDropDown && (!(e.ToolStrip is ToolStripOverflow)))
                {
                    RenderDropdown(e);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        #endregion

        /// <summary>
        /// A resource id of 0 on the object element counts as unset, and the element's id is used
        /// instead; an object BgImage of 0 with an element BgImage of 7 loads image 7. This path
        /// also loads the overflow and wrap images.
        /// </summary>
        private void UpdateSchemaFromBoth()
        {
            ToolStripTheme objToolstrip = this._theme.ObjElement;
            ToolStripTheme elementToolstrip = this._theme.Element;

            //bgImage          
            this._bgImage = this._theme.GetImage(objToolstrip.BgImage != 0 ? objToolstrip.BgImage : elementToolstrip.BgImage);

            this._seperatorImage = this._theme.GetImage(objToolstrip.SeperatorImage != 0 ? objToolstrip.SeperatorImage : elementToolstrip.SeperatorImage);

            this._dropDownImage = this._theme.GetImage(objToolstrip.DropDownImage != 0 ? objToolstrip.DropDownImage : elementToolstrip.DropDownImage);
            this._dropDownImageH = this._theme.GetImage(objToolstrip.DropDownImageH != 0 ? objToolstrip.DropDownImageH : elementToolstrip.DropDownImageH);
            this._dropDownImageP = this._theme.GetImage(objToolstrip.DropDownImageP != 0 ? objToolstrip.DropDownImageP : elementToolstrip.DropDownImageP);

            this._wrapImage = this._theme.GetImage(objToolstrip.WrapImage != 0 ? objToolstrip.WrapImage : elementToolstrip.WrapImage);
            this._wrapImageH = this._theme.GetImage(objToolstrip.WrapImageH != 0 ? objToolstrip.WrapImageH : elementToolstrip.WrapImageH);
            this._wrapImageP = this._theme.GetImage(objToolstrip.WrapImageP != 0 ? objToolstrip.WrapImageP : elementToolstrip.WrapImageP);

            this._bgImageT = this._theme.GetImage(objToolstrip.BgImageT != 0 ? objToolstrip.BgImageT : elementToolstrip.BgImageT);

            this._bgImageB = this._theme.GetImage(objToolstrip.BgImageB != 0 ? objToolstrip.BgImageB : elementToolstrip.BgImageB);

            this._bgFillImageT = this._theme.GetImage(objToolstrip.BgFillImageT != 0 ? objToolstrip.BgFillImageT : elementToolstrip.BgFillImageT);

            this._bgFillImageB = this._theme.GetImage(objToolstrip.BgFillImageB != 0 ? objToolstrip.BgFillImageB : elementToolstrip.BgFillImageB);


            // Brushes are rebuilt only for images that resolved; a missing image leaves the brush
            // from an earlier update in place.
            if (this._bgImageT != null)
            {                
                this.textureTop = new TextureBrush(this._bgImageT);
                this.textureTop.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;            
            }

            if (this._bgFillImageT != null)
            {                
                this.textureFillImageT = new TextureBrush(this._bgFillImageT);
                this.textureFillImageT.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;            
            }

            if (this._bgImageB != null)
            {                
                this.textureB = new TextureBrush(this._bgImageB);
                this.textureB.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;            
            }

            if (this._bgFillImageB != null)
            {                
                this.textureFillImageB = new TextureBrush(this._bgFillImageB);
                this.textureFillImageB.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;            
            }


            // Line and item-outline colours use the same rule as the images, where 0 means unset.
            Color color = this._theme.GetColor(objToolstrip.LineColor != 0 ? objToolstrip.LineColor : elementToolstrip.LineColor);
            this._lineColor = new Pen(color, 1.0f);

            this._itemBgImage = this._theme.GetImage(objToolstrip.ItemBgImage != 0 ? objToolstrip.ItemBgImage : elementToolstrip.ItemBgImage);
            
            color = this._theme.GetColor(objToolstrip.ItemBgLineColor != 0 ? objToolstrip.ItemBgLineColor : elementToolstrip.ItemBgLineColor);
            this._itemBgLineColor = new Pen(color, 1.0f);


        }

        /// <summary>
        /// Loads from the single element passed in, with no fallback between elements. The
        /// drop-down and wrap image fields are not assigned here, so they keep whatever an earlier
        /// merged update loaded, or null.
        /// </summary>
        private void UpdateSchemaFromTheme(ToolStripTheme toolStripTheme)
        {
            this._bgImage = this._theme.GetImage(toolStripTheme.BgImage);

            this._seperatorImage = this._theme.GetImage(toolStripTheme.SeperatorImage);

            this._bgImageT = this._theme.GetImage(toolStripTheme.BgImageT);

            this._bgImageB = this._theme.GetImage(toolStripTheme.BgImageB);

            this._bgFillImageT = this._theme.GetImage(toolStripTheme.BgFillImageT);

            this._bgFillImageB = this._theme.GetImage(toolStripTheme.BgFillImageB);

            if (this._bgImageT != null)
            {
                this.textureTop = new TextureBrush(this._bgImageT);
                this.textureTop.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
            }

            if (this._bgFillImageT != null)
            {
                this.textureFillImageT = new TextureBrush(this._bgFillImageT);
                this.textureFillImageT.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
            }

            if (this._bgImageB != null)
            {
                this.textureB = new TextureBrush(this._bgImageB);
                this.textureB.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
            }

            if (this._bgFillImageB != null)
            {
                this.textureFillImageB = new TextureBrush(this._bgFillImageB);
                this.textureFillImageB.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
            }


            //line color
            Color color = this._theme.GetColor(toolStripTheme.LineColor);
            this._lineColor = new Pen(color, 1.0f);

            this._itemBgImage = this._theme.GetImage(toolStripTheme.ItemBgImage);

            color = this._theme.GetColor(toolStripTheme.ItemBgLineColor);
            this._itemBgLineColor = new Pen(color, 1.0f);

            

        }

        /// <summary>
        /// Pushes the resolved resources onto the strip. For each named, non-numeric item it then
        /// builds the four-state array that OnRenderArrow and OnRenderItemImage read: slot 0 from
        /// the plain name, 1 from name-d, 2 from name-h and 3 from name-p. An item named home looks
        /// up home, home-d, home-h and home-p, passing the item's current Image with each.
        /// </summary>
        public void RefreshResource()
        {
            this._toolStrip.ImageScalingSize = this._imgScalingSize;
            this._toolStrip.BackgroundImage = this._bgImage;

            foreach (ToolStripItem item in this._toolStrip.Items)
            {                
                int z;
                bool r = int.TryParse(item.Name, out z);//ignore number named items

                if (!string.IsNullOrEmpty(item.Name) && !r)
                {
                    Image[] imgs = new Image[4];
                    imgs[0] = this._theme.GetAppImage(item.Name, item.Image );
                    imgs[1] = this._theme.GetAppImage(item.Name + "-d", item.Image);
                    imgs[2] = this._theme.GetAppImage(item.Name + "-h", item.Image);
                    imgs[3] = this._theme.GetAppImage(item.Name + "-p", item.Image);

                    // IToolStripItem items keep the array in ImgTag; any other item has its Tag
                    // replaced by the array.
                    if (item is IToolStripItem)
                    {
                        ((IToolStripItem)item).ImgTag = imgs;
                    }
                    else
                    {
                       item.Tag  = imgs;
                    }


                    // An image already set on the item is kept; only an item without one takes the
                    // normal-state picture.
                    if (item.Image == null ) 
                    {
                        item.Image = imgs[0];
                    }

                    // Uses the same substring test as UpdateTheme; the search and address items
                    // reload their own schema after the theme was forwarded to them.
                    if (!string.IsNullOrEmpty(item.Name) && "search,addrbox".IndexOf(item.Name) > -1)
                    {
                        ((IThemedControl)item).UpdateSchema();
                    }

                    // Only items that have children go through LoadDropdownResource; their
                    // sub-items get a single image, not a state array.
                    if (item is ToolStripDropDownItem && ((ToolStripDropDownItem)item).DropDownItems.Count > 0)
                    {
                        this.LoadDropdownResource(((ToolStripDropDownItem)item) );
                    }
                }
            }
        }

        /// <summary>
        /// Walks the drop-down tree depth-first, replacing each named sub-item's Image with the
        /// theme picture for its name. Unlike the top level, numeric names are not skipped here.
        /// Unnamed sub-items are skipped together with their children.
        /// </summary>
        private void LoadDropdownResource(ToolStripDropDownItem ddbtn)
        {
            foreach (ToolStripItem subitem in ddbtn.DropDownItems)
            {
                if (!string.IsNullOrEmpty(subitem.Name))
                {
                    subitem.Image = this._theme.GetAppImage(subitem.Name, subitem.Image);

                    if (subitem is ToolStripDropDownItem && ((ToolStripDropDownItem)subitem).DropDownItems.Count > 0)
                    {
                        this.LoadDropdownResource(((ToolStripDropDownItem)subitem));
                    }
                }
            }

        }
    }
}
