/*
 * Paints a ToolStrip and its drop-downs with images, colours and pens taken from the "tool-strip"
 * section of a theme. UpdateTheme picks the image scaling sizes and then calls UpdateSchema, which
 * loads every resource, builds the tiling brushes and pens, and ends in RefreshResource.
 * RefreshResource pushes the background onto the strip and stores a four-state image set on each
 * named item. The OnRender overrides read those fields and item tags at paint time, so a theme
 * must be applied before the strip is drawn. Any exception raised while painting is caught and
 * written to Trace instead of propagating.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Diagnostics;
using SolsaVio;

namespace SolsaVio.DefaultEx
{
    public class FcuiSideTabToolStripRender : ToolStripRenderer, IThemedControl
    {
        /// <summary>
        /// Strip that receives the scaling size, background and per-item images in RefreshResource
        /// and Initialize; it is set once in the constructor.
        /// </summary>
        ToolStrip _toolStrip;
        /// <summary>
        /// Element is the parent theme and ObjElement the object-level one; ShouldMergeTheme
        /// decides whether values are merged from both.
        /// </summary>
        ThemeAdapter<ToolStripTheme> _theme;
        private Color _bgColor = Color.Empty;
        private Image _bgImage;
        private Image _seperatorImage;
        /// <summary>
        /// Starts as None, but both schema methods replace None with Image. After an update it is
        /// Image, Color or another theme style, and RefreshResource acts only on Image or Color.
        /// </summary>
        private ThemeDrawStyle _bg_themeDrawStyle = ThemeDrawStyle.None;
        /// <summary>
        /// The H arrow image is drawn for selected items; the P image is drawn for pressed and also
        /// for disabled items.
        /// </summary>
        Image _dropDownImage, _dropDownImageH, _dropDownImageP, _wrapImage, _wrapImageH, _wrapImageP;
        /// <summary>
        /// Drop-down background pieces for RenderDropdown: T is the top-left tile, FillT the rest
        /// of the top band, B the area below, and FillB the lower right part.
        /// </summary>
        Image _bgImageT, _bgImageB, _bgFillImageT, _bgFillImageB;
        /// <summary>
        /// Pen for the drop-down border and for separator lines drawn inside drop-downs.
        /// </summary>
        Pen _lineColor;
        /// <summary>
        /// Highlight image and outline pen for selected or pressed menu items and for selected
        /// overflow buttons.
        /// </summary>
        Image _itemBgImage;
        Pen _itemBgLineColor;

        /// <summary>
        /// Only stores the strip and creates the adapter. All images, brushes and pens stay null
        /// until UpdateTheme or UpdateSchema runs.
        /// </summary>
        public FcuiSideTabToolStripRender(ToolStrip toolStrip)
        {
            _toolStrip = toolStrip;
            _theme = new ThemeAdapter<ToolStripTheme>("tool-strip");
        }

        public string LayoutPath
        {
            get
            {
                return _theme.LayoutPath;
            }
        }

        /// <summary>
        /// The object-level scaling size wins only when merging and non-empty, otherwise the parent
        /// element's value is used. The drop-down size is chosen the same way.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            _theme.SetTheme(theme, parent, _toolStrip);
            if (_theme.ShouldMergeTheme && _theme.ObjElement.ImageScalingSize != Size.Empty)
                _imgScalingSize = _theme.ObjElement.ImageScalingSize;
            else
                _imgScalingSize = _theme.Element.ImageScalingSize;
            if (_theme.ShouldMergeTheme && _theme.ObjElement.DropdownImageScalingSize != Size.Empty)
                _dropdownImageScalingSize = _theme.ObjElement.DropdownImageScalingSize;
            else
                _dropdownImageScalingSize = _theme.Element.DropdownImageScalingSize;
            UpdateSchema();
        }

        /// <summary>
        /// Resolves all resources from a single theme or from object-over-parent, then reapplies
        /// them to the strip and its items.
        /// </summary>
        public void UpdateSchema()
        {
            _theme.UpdateSchema(_toolStrip);
            if (_theme.ShouldMergeTheme)
                UpdateSchemaFromBoth();
            else
                UpdateSchemaFromTheme(_theme.AvailableElement);
            // Records the corner tile size that RenderDropdown uses to split the background.
            // Without a T image, the previous size, or Size.Empty, is kept.
            if (_bgImageT != null)
                _bgImageSize = _bgImageT.Size;
            RefreshResource();
        }

        /// <summary>
        /// Hides the grip and applies the themed scaling size. The size is Size.Empty if no theme
        /// has been applied yet.
        /// </summary>
        protected override void Initialize(ToolStrip toolStrip)
        {
            base.Initialize(toolStrip);
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip.ImageScalingSize = _imgScalingSize;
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
        /// Chooses the arrow image by state in this order: disabled, pressed, selected, normal. A
        /// missing image throws here and is logged by the catch.
        /// </summary>
        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            try
            {
                Image _sysImage = null;
                if (!e.Item.Enabled)
                    _sysImage = _dropDownImageP;
                else if (e.Item.Pressed)
                    _sysImage = _dropDownImageP;
                else if (e.Item.Selected)
                    _sysImage = _dropDownImageH;
                else
                    _sysImage = _dropDownImage;
                Rectangle rectangle = GetArrowImageRectangle(e.ArrowRectangle, _sysImage.Size);
                e.Graphics.DrawImage(_sysImage, rectangle);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Only selected items on an overflow strip get the highlight image, stretched over the
        /// whole item. Every other case uses the default background.
        /// </summary>
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            try
            {
                if ((e.ToolStrip != null) && (e.ToolStrip is ToolStripOverflow) && (e.Item.Selected))
                {
                    Rectangle rectangle = new Rectangle(0, 0, e.Item.Width, e.Item.Height);
                    e.Graphics.DrawImage(_itemBgImage, rectangle);
                }
                else
                {
                    base.OnRenderButtonBackground(e);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderDropDownButtonBackground(e);
        }

        /// <summary>
        /// Draws the check image centred in the image area and frames it with a one-pixel black
        /// rectangle.
        /// </summary>
        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            try
            {
                Rectangle imageRectangle = GetCheckBoxRectangle(e.ImageRectangle, e.Image.Size);
                e.Graphics.DrawImage(e.Image, imageRectangle);
                e.Graphics.DrawRectangle(new Pen(Color.Black), imageRectangle);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Centres an image of the given size in the rectangle and clamps it to fit. Example: a
        /// (0,0,24,20) area with a 16x16 image gives offsets 4 and 2, so the result is (4,2,16,16).
        /// If the image is larger, the offset is 0 and the size is cut to the area.
        /// </summary>
        private Rectangle GetCheckBoxRectangle(Rectangle imageRectangle, Size size)
        {
            Rectangle result = Rectangle.Empty;
            int x, y, offsetY, offsetX;
            x = imageRectangle.Location.X;
            y = imageRectangle.Location.Y;
            offsetY = 0;
            offsetX = 0;
            if (imageRectangle.Height > size.Height)
                offsetY = (imageRectangle.Height - size.Height) / 2;
            if (imageRectangle.Width > size.Width)
                offsetX = (imageRectangle.Width - size.Width) / 2;
            result.Location = new Point(x + offsetX, y + offsetY);
            result.Size = new Size(Math.Min(size.Width, imageRectangle.Width), Math.Min(size.Height, imageRectangle.Height));
            return result;
        }

        /// <summary>
        /// Draws a state-specific image from the Image[] that RefreshResource stored in ImgTag or
        /// Tag. Index 0 is normal, 1 disabled, 2 selected and 3 pressed.
        /// </summary>
        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            try
            {
                Image[] _images = null;
                if (e.Item is IToolStripItem)
                {
                    _images = ((IToolStripItem)e.Item).ImgTag as Image[];
                }
                else
                {
                    _images = e.Item.Tag as Image[];
                }

                // An incomplete or absent set falls back. A menu item with an image is drawn
                // centred in a box of the drop-down scaling size, clamped to its image area. Any
                // other item gets default drawing.
                if (_images == null || _images[0] == null || _images[1] == null || _images[2] == null || _images[3] == null)
                {
                    try
                    {
                        if (e.Item is ToolStripMenuItem && e.Image != null)
                        {
                            var rectangle = GetCheckBoxRectangle(e.ImageRectangle, this._dropdownImageScalingSize);
                            e.Graphics.DrawImage(e.Image, rectangle);
                        }
                        else
                            base.OnRenderItemImage(e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.ToString());
                    }
                    return;
                }
                Image _sysImage = null;
                // The state order is disabled, pressed, selected, normal, so a disabled item that
                // is also selected shows image 1.
                if (!e.Item.Enabled)
                    _sysImage = _images[1];
                else if (e.Item.Pressed)
                    _sysImage = _images[3];
                else if (e.Item.Selected)
                    _sysImage = _images[2];
                else
                    _sysImage = _images[0];
                // The earlier check already rejects sets with null entries, so this default branch
                // only serves as a guard.
                if (_sysImage == null)
                    base.OnRenderItemImage(e);
                else
                {
                    // Centred and clamped the same way as GetCheckBoxRectangle, at the image's own
                    // size.
                    Rectangle rectangle = GetImageRectangle(e.ImageRectangle, _sysImage.Size);
                    e.Graphics.DrawImage(_sysImage, rectangle);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            try
            {
                // Text in every state uses the strip's ForeColor, overriding the colour the
                // framework chose.
                e.TextColor = e.ToolStrip.ForeColor;
                base.OnRenderItemText(e);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Disabled items get no background at all. Menu items are widened to the strip width so
        /// the highlight spans the drop-down. Example: a 200x22 item gets the rectangle
        /// (2,0,196,21).
        /// </summary>
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            try
            {
                if (!e.Item.Enabled) return;
                if (e.Item is ToolStripMenuItem)
                    e.Item.Width = e.ToolStrip.Width;
                Rectangle rectangle = new Rectangle(2, 0, e.Item.Width - 4, e.Item.Height - 1);
                if (e.Item.Selected || e.Item.Pressed)
                {
                    e.Graphics.DrawImage(_itemBgImage, rectangle);
                    e.Graphics.DrawRectangle(_itemBgLineColor, rectangle);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Every state is centred using the normal arrow image's size, so the H and P images are
        /// drawn at that size.
        /// </summary>
        protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e)
        {
            try
            {
                Rectangle rectangle = new Rectangle(0, 0, e.Item.Width, e.Item.Height);
                rectangle = GetCheckBoxRectangle(rectangle, _dropDownImage.Size);
                if (e.Item.Pressed)
                    e.Graphics.DrawImage(_dropDownImageP, rectangle);
                else if (e.Item.Selected)
                    e.Graphics.DrawImage(_dropDownImageH, rectangle);
                else
                    e.Graphics.DrawImage(_dropDownImage, rectangle);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// With a theme image, the separator is stretched to the item width at the image's own
        /// height, starting at the item's top.
        /// </summary>
        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            try
            {
                if (_seperatorImage == null)
                {
                    base.OnRenderSeparator(e);
                }
                else
                {
                    e.Graphics.DrawImage(_seperatorImage, 0, 0, e.Item.Width, _seperatorImage.Height);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Fills the drop-down in four regions. Example: a 150x300 client with a 40x30 corner gives
        /// textureTop at (0,0,40,30), textureFillImageT at (40,0,110,30) and textureB at
        /// (0,30,150,270). Then textureFillImageB at (40,30,110,270) covers the right part of B,
        /// leaving B visible only in the left 40 columns.
        /// </summary>
        void RenderDropdown(ToolStripRenderEventArgs e)
        {
            Rectangle rect = e.ToolStrip.ClientRectangle;
            Rectangle rectbg = rect;
            // The first region uses the T image's size directly. After UpdateSchema this equals
            // _bgImageSize whenever a T image exists.
            rectbg.Width = _bgImageT.Width;
            rectbg.Height = _bgImageT.Height;
            e.Graphics.FillRectangle(textureTop, rectbg);
            if (rect.Width > _bgImageSize.Width)
            {
                rectbg = rect;
                rectbg.X = rectbg.X + _bgImageSize.Width;
                rectbg.Width = rectbg.Width - _bgImageSize.Width;
                rectbg.Height = _bgImageT.Height;
                e.Graphics.FillRectangle(textureFillImageT, rectbg);
            }

            if (rect.Height > _bgImageSize.Height)
            {
                rectbg = rect;
                rectbg.Y = rectbg.Y + _bgImageSize.Height;
                rectbg.Height = rectbg.Height - _bgImageSize.Height;
                e.Graphics.FillRectangle(textureB, rectbg);
            }

            if (rect.Width > _bgImageSize.Width && rect.Height > _bgImageSize.Height)
            {
                rectbg = rect;
                rectbg.X = rectbg.X + _bgImageSize.Width;
                rectbg.Width = rectbg.Width - _bgImageSize.Width;
                rectbg.Y = rectbg.Y + _bgImageSize.Height;
                rectbg.Height = rectbg.Height - _bgImageSize.Height;
                e.Graphics.FillRectangle(textureFillImageB, rectbg);
            }
            // Shrinks by one pixel because DrawRectangle covers width+1 by height+1 pixels, which
            // keeps the border inside the client area.
            rect.Width -= 1;
            rect.Height -= 1;
            e.Graphics.DrawRectangle(_lineColor, rect);

            int v;
            // Separators are drawn here on top of the background as a line at their vertical
            // middle, from 30 px in to 2 px short of the right edge. Example: top 50 and bottom 57
            // give y 53. Hidden separators are skipped.
            foreach (ToolStripItem item in e.ToolStrip.Items)
            {
                if (item is ToolStripSeparator)
                {
                    if (item.Visible == false) continue;
                    Rectangle p = item.Bounds;
                    v = (p.Top + item.Bounds.Bottom) / 2;
                    e.Graphics.DrawLine(_lineColor, new Point(item.Bounds.Left + 30, v), new Point(item.Bounds.Right - 2, v));
                }
            }
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            try
            {
                // A strip with non-empty Text gets the default background. A non-overflow
                // drop-down gets the themed one. Any other strip gets nothing painted by this
                // method.
                if (e.ToolStrip.Text.Length > 0)
                {
                    base.OnRenderToolStripBackground(e);
                }
                else if (e.ToolStrip is ToolStripDropDown && !(e.ToolStrip is ToolStripOverflow))
                {
                    RenderDropdown(e);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Panels get no background painting from this renderer.
        /// </summary>
        protected override void OnRenderToolStripPanelBackground(ToolStripPanelRenderEventArgs e)
        {
        }

        /// <summary>
        /// Same centre-and-clamp rule as GetCheckBoxRectangle. Example: a 32x32 image in a
        /// (0,0,16,16) area gets offsets 0 and is scaled into (0,0,16,16).
        /// </summary>
        private Rectangle GetImageRectangle(Rectangle imageRectangle, Size size)
        {
            Rectangle result = Rectangle.Empty;
            int x, y, offsetY, offsetX;
            x = imageRectangle.Location.X;
            y = imageRectangle.Location.Y;
            offsetY = 0;
            offsetX = 0;
            if (imageRectangle.Height > size.Height)
                offsetY = (imageRectangle.Height - size.Height) / 2;
            if (imageRectangle.Width > size.Width)
                offsetX = (imageRectangle.Width - size.Width) / 2;
            result.Location = new Point(x + offsetX, y + offsetY);
            result.Size = new Size(Math.Min(size.Width, imageRectangle.Width), Math.Min(size.Height, imageRectangle.Height));
            return result;
        }

        #region schema
        /// <summary>
        /// Each value comes from the object-level theme when it is non-zero and from the parent
        /// otherwise, so 0 means "not set". A brush is rebuilt only when its image loaded;
        /// otherwise the previous brush stays. Both pens are recreated on every call.
        /// </summary>
        void UpdateSchemaFromBoth()
        {

            ToolStripTheme _selfTheme = _theme.ObjElement;
            ToolStripTheme _parentTheme = _theme.Element;

            // Fallback chain: object style, then parent style, then Image.
            _bg_themeDrawStyle = (_selfTheme.BgDrawStyle == ThemeDrawStyle.None) ? _parentTheme.BgDrawStyle : _selfTheme.BgDrawStyle;
            if (_bg_themeDrawStyle == ThemeDrawStyle.None)
                _bg_themeDrawStyle = ThemeDrawStyle.Image;
            _bgColor = _theme.GetColor((_selfTheme.BgColor != 0) ? _selfTheme.BgColor : _parentTheme.BgColor);
            _bgImage = _theme.GetImage((_selfTheme.BgImage != 0) ? _selfTheme.BgImage : _parentTheme.BgImage);
            _seperatorImage = _theme.GetImage((_selfTheme.SeperatorImage != 0) ? _selfTheme.SeperatorImage : _parentTheme.SeperatorImage);

            _dropDownImage = _theme.GetImage((_selfTheme.DropDownImage != 0) ? _selfTheme.DropDownImage : _parentTheme.DropDownImage);
            _dropDownImageH = _theme.GetImage((_selfTheme.DropDownImageH != 0) ? _selfTheme.DropDownImageH : _parentTheme.DropDownImageH);
            _dropDownImageP = _theme.GetImage((_selfTheme.DropDownImageP != 0) ? _selfTheme.DropDownImageP : _parentTheme.DropDownImageP);

            _wrapImage = _theme.GetImage((_selfTheme.WrapImage != 0) ? _selfTheme.WrapImage : _parentTheme.WrapImage);
            _wrapImageH = _theme.GetImage((_selfTheme.WrapImageH != 0) ? _selfTheme.WrapImageH : _parentTheme.WrapImageH);
            _wrapImageP = _theme.GetImage((_selfTheme.WrapImageP != 0) ? _selfTheme.WrapImageP : _parentTheme.WrapImageP);
            
            _bgImageT = _theme.GetImage((_selfTheme.BgImageT != 0) ? _selfTheme.BgImageT : _parentTheme.BgImageT);
            _bgImageB = _theme.GetImage((_selfTheme.BgImageB != 0) ? _selfTheme.BgImageB : _parentTheme.BgImageB);
            _bgFillImageT = _theme.GetImage((_selfTheme.BgFillImageT != 0) ? _selfTheme.BgFillImageT : _parentTheme.BgFillImageT);
            _bgFillImageB = _theme.GetImage((_selfTheme.BgFillImageB != 0) ? _selfTheme.BgFillImageB : _parentTheme.BgFillImageB);

            // The brushes tile their images so regions larger than one image are filled by
            // repetition.
            if (_bgImageT != null)
            {
                textureTop = new TextureBrush(this._bgImageT);
                textureTop.WrapMode = WrapMode.Tile;
            }
            if (_bgFillImageT != null)
            {
                textureFillImageT = new TextureBrush(this._bgFillImageT);
                textureFillImageT.WrapMode = WrapMode.Tile;
            }
            if (_bgImageB != null)
            {
                textureB = new TextureBrush(this._bgImageB);
                textureB.WrapMode = WrapMode.Tile;
            }
            if (_bgFillImageB != null)
            {
                textureFillImageB = new TextureBrush(this._bgFillImageB);
                textureFillImageB.WrapMode = WrapMode.Tile;
            }

            Color c = _theme.GetColor((_selfTheme.LineColor != 0) ? _selfTheme.LineColor : _parentTheme.LineColor);
            _lineColor = new Pen(c, 1f);

            _itemBgImage = _theme.GetImage(_selfTheme.ItemBgImage != 0 ? _selfTheme.ItemBgImage : _parentTheme.ItemBgImage);
            c = _theme.GetColor((_selfTheme.ItemBgLineColor != 0) ? _selfTheme.ItemBgLineColor : _parentTheme.ItemBgLineColor);
            _itemBgLineColor = new Pen(c, 1f);
        }

        /// <summary>
        /// Same steps using one theme only. The arrow and wrap images are not reassigned on this
        /// path, so they keep their previous values.
        /// </summary>
        void UpdateSchemaFromTheme(ToolStripTheme toolStripTheme)
        {
            _bg_themeDrawStyle = toolStripTheme.BgDrawStyle;
            if (_bg_themeDrawStyle == ThemeDrawStyle.None)
                _bg_themeDrawStyle = ThemeDrawStyle.Image;
            _bgColor = _theme.GetColor(toolStripTheme.BgColor);
            _bgImage = _theme.GetImage(toolStripTheme.BgImage);
            _seperatorImage = _theme.GetImage(toolStripTheme.SeperatorImage);

            _bgImageT = _theme.GetImage(toolStripTheme.BgImageT);
            _bgImageB = _theme.GetImage(toolStripTheme.BgImageB);
            _bgFillImageT = _theme.GetImage(toolStripTheme.BgFillImageT);
            _bgFillImageB = _theme.GetImage(toolStripTheme.BgFillImageB);
            if (_bgImageT != null)
            {
                textureTop = new TextureBrush(this._bgImageT);
                textureTop.WrapMode = WrapMode.Tile;
            }
            if (_bgFillImageT != null)
            {
                textureFillImageT = new TextureBrush(this._bgFillImageT);
                textureFillImageT.WrapMode = WrapMode.Tile;
            }
            if (_bgImageB != null)
            {
                textureB = new TextureBrush(this._bgImageB);
                textureB.WrapMode = WrapMode.Tile;
            }
            if (_bgFillImageB != null)
            {
                textureFillImageB = new TextureBrush(this._bgFillImageB);
                textureFillImageB.WrapMode = WrapMode.Tile;
            }


            Color c = _theme.GetColor(toolStripTheme.LineColor);
            _lineColor = new Pen(c, 1f);

            _itemBgImage = _theme.GetImage(toolStripTheme.ItemBgImage);
            c = _theme.GetColor(toolStripTheme.ItemBgLineColor);
            _itemBgLineColor = new Pen(c, 1f);
        }
        #endregion

        #region IThemedControl member

        /// <summary>
        /// Applies the strip background according to the draw style, then gives each named item a
        /// four-image set. The sets are looked up by name, name-d, name-h and name-p, each call
        /// also receiving the item's current image.
        /// </summary>
        public void RefreshResource()
        {
            _toolStrip.ImageScalingSize = _imgScalingSize;
            if (_bg_themeDrawStyle == ThemeDrawStyle.Image)
                _toolStrip.BackgroundImage = this._bgImage;
            else if (_bg_themeDrawStyle == ThemeDrawStyle.Color)
                _toolStrip.BackColor = this._bgColor;
            foreach (ToolStripItem item in _toolStrip.Items)
            {
                int i;
                // Items without a name, or named with an integer such as "3", are left unchanged.
                if (!string.IsNullOrEmpty(item.Name) && !int.TryParse(item.Name, out i))
                {
                    Image[] _images = new Image[4];
                    _images[0] = _theme.GetAppImage(item.Name, item.Image);
                    _images[1] = _theme.GetAppImage(item.Name + "-d", item.Image);
                    _images[2] = _theme.GetAppImage(item.Name + "-h", item.Image);
                    _images[3] = _theme.GetAppImage(item.Name + "-p", item.Image);
                    // Items implementing IToolStripItem keep the set in ImgTag so their Tag stays
                    // free; other items use Tag, which OnRenderItemImage reads back.
                    if (item is IToolStripItem)
                    {
                        ((IToolStripItem)item).ImgTag = _images;
                    }
                    else
                    {
                        item.Tag = _images;
                    }
                    // The normal image becomes the item's Image only when it has none. The
                    // framework needs an Image for OnRenderItemImage to be called.
                    if (item.Image == null)
                        item.Image = _images[0];
                    // Items whose name is found in this comma-separated string are themed as
                    // controls themselves. They must implement IThemedControl or the cast throws.
                    if (!String.IsNullOrEmpty(item.Name) && "search,addrbox".IndexOf(item.Name) > -1)
                    {
                        ((IThemedControl)item).UpdateTheme(_theme.Theme, _theme.Object);
                    }
                    // Named drop-down items with children also get images for their nested menus.
                    if (item is ToolStripDropDownItem && ((ToolStripDropDownItem)item).DropDownItems.Count > 0)
                    {
                        LoadDropdownResource((ToolStripDropDownItem)item);
                    }
                }
            }
        }
        /// <summary>
        /// Sets one image per named child, recursing into nested menus. Children receive no
        /// four-state set, so unless their Tag already holds one, OnRenderItemImage draws them
        /// through the fallback path.
        /// </summary>
        void LoadDropdownResource(ToolStripDropDownItem ddbtn)
        {
            foreach (ToolStripItem item in ddbtn.DropDownItems)
            {
                if (!String.IsNullOrEmpty(item.Name))
                {
                    item.Image = _theme.GetAppImage(item.Name, item.Image);
                    if (item is ToolStripDropDownItem && ((ToolStripDropDownItem)item).DropDownItems.Count > 0)
                    {
                        LoadDropdownResource((ToolStripDropDownItem)item);
                    }
                }
            }
        }
        #endregion
        #region members
        /// <summary>
        /// Scaling sizes chosen in UpdateTheme, and the corner tile size recorded in UpdateSchema.
        /// </summary>
        Size _imgScalingSize = Size.Empty;
        Size _dropdownImageScalingSize = Size.Empty;
        Size _bgImageSize = Size.Empty;
        /// <summary>
        /// Built by the schema methods and used only by RenderDropdown. Each stays null until its
        /// image has loaded once.
        /// </summary>
        TextureBrush textureTop;
        TextureBrush textureFillImageT;
        TextureBrush textureB;
        TextureBrush textureFillImageB;
        #endregion

        /// <summary>
        /// Vertical placement is centred and clamped, but horizontal centring is unconditional and
        /// the width is not clamped. Example: a 16-wide arrow in a 10-wide rectangle gives offsetX
        /// -3 and extends 3 px past each side.
        /// </summary>
        Rectangle GetArrowImageRectangle(Rectangle imageRectangle, Size size)
        {
            Rectangle result = Rectangle.Empty;
            int x, y, offsetY, offsetX;
            x = imageRectangle.Location.X;
            y = imageRectangle.Location.Y;
            offsetY = 0;
            offsetX = 0;
            if (imageRectangle.Height > size.Height)
                offsetY = (imageRectangle.Height - size.Height) / 2;
            offsetX = (imageRectangle.Width - size.Width) / 2;
            result.Location = new Point(x + offsetX, y + offsetY);
            result.Size = new Size(size.Width, Math.Min(size.Height, imageRectangle.Height));
            return result;
        }
    }
}
