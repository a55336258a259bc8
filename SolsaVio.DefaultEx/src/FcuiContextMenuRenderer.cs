/*
 * Paints themed ToolStrip menus: a tiled image background, a border, separator lines, check marks
 * and highlighted item backgrounds. A theme adapter keyed "context-menu", or a type passed by a
 * subclass, supplies images and colours. UpdateTheme passes the theme into the adapter, and
 * UpdateSchema then loads images, brushes and pens into the protected fields. Those fields are
 * read by the OnRender overrides that WinForms calls while painting. Each render override writes
 * any exception to Trace and swallows it, so a bad theme resource does not break painting.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Keeps one set of cached images, brushes and pens per renderer. These are rebuilt by
    /// UpdateSchema and read on every paint.
    /// </summary>
    public class FcuiContextMenuRenderer : ToolStripRenderer, IThemedControl
    {
        /// <summary>
        /// The strip this renderer serves. Schema updates and item image refreshes act on it, while
        /// painting uses the strip carried in the event arguments.
        /// </summary>
        protected System.Windows.Forms.ToolStrip _menu;
        protected ThemeAdapter<ContextMenuTheme> _theme;

        /// <summary>
        /// _bgImageT is the top-left background tile, and _bgFillImageT tiles the top-right strip
        /// beside it. _bgImageB tiles the area below it, and _bgFillImageB the bottom-right area.
        /// </summary>
        protected System.Drawing.Image _bgImageT;
        protected System.Drawing.Image _bgImageB;
        protected System.Drawing.Image _bgFillImageT;
        protected System.Drawing.Image _bgFillImageB;
        /// <summary>
        /// Color.Empty means no solid fill. Both schema methods set it to light grey, so it stays
        /// Empty only until the first schema update.
        /// </summary>
        protected System.Drawing.Color _bgColor = Color.Empty;
        /// <summary>
        /// Copied from the top image's size at the end of UpdateSchema. It sets where the top-right
        /// and bottom fills begin.
        /// </summary>
        protected System.Drawing.Size  _bgImageSize = Size.Empty;
        protected System.Drawing.Pen _lineColor;
        protected System.Drawing.Image _itemBgImage;
        protected System.Drawing.Pen _itemBgLineColor;
        /// <summary>
        /// Flip-tiled wrap mode used when stretching item images, so pixels sampled beyond the
        /// source edge mirror the image instead of wrapping around.
        /// </summary>
        protected System.Drawing.Imaging.ImageAttributes _iaX = new System.Drawing.Imaging.ImageAttributes();
        /// <summary>
        /// Each brush is built only when its image loaded, with WrapMode.Tile so FillRectangle
        /// repeats the image across the area.
        /// </summary>
        TextureBrush textureTop, textureFillImageT, textureB, textureFillImageB;


        public FcuiContextMenuRenderer(System.Windows.Forms.ToolStrip menu)
        {
            _menu = menu;
            _iaX.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipX);
            _theme = new ThemeAdapter<ContextMenuTheme>("context-menu");
        }

        /// <summary>
        /// Lets a subclass choose the theme element key, as the main menu renderer does with
        /// "main-menu".
        /// </summary>
        public FcuiContextMenuRenderer(System.Windows.Forms.ToolStrip menu, string type)
        {
            _menu = menu;
            _iaX.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipX);
            _theme = new ThemeAdapter<ContextMenuTheme>(type);
        }

        /// <summary>
        /// Binds the theme to an arbitrary control with no parent theme object, without loading any
        /// resources. UpdateSchema still has to run for painting to change.
        /// </summary>
        public void SetTheme(Theme theme, System.Windows.Forms.Control ctrl)
        {
            _theme.SetTheme(theme, null, ctrl);
        }

        public virtual string LayoutPath
        {
            get { return _theme.LayoutPath; }
        }

        /// <summary>
        /// Virtual so a subclass can add its own resources. This base order is adapter first, then
        /// UpdateSchema.
        /// </summary>
        public virtual void UpdateTheme(Theme theme, ThemeObject parent)
        {
            _theme.SetTheme(theme, parent, _menu);
            UpdateSchema();
        }

        /// <summary>
        /// When the adapter asks for merging, object-level values override the shared element;
        /// otherwise only the available element is read. The image size is copied only after
        /// loading, because the fill rectangles in the background paint depend on it.
        /// </summary>
        public virtual void UpdateSchema()
        {
            _theme.UpdateSchema(_menu);
            if (_theme.ShouldMergeTheme) {
                UpdateSchemaFromBoth();
            } else {
                UpdateSchemaFromTheme(_theme.AvailableElement);
            }

            if (_bgImageT != null) {
                _bgImageSize = _bgImageT.Size;
            }
            RefreshResource();
        }

        /// <summary>
        /// Replaces the image of each top-level non-separator item with the one the theme gives for
        /// the item's name, passing the current image along. Items in dropdowns are not visited
        /// here.
        /// </summary>
        public void RefreshResource()
        {
            foreach (System.Windows.Forms.ToolStripItem item in _menu.Items) {
                if (!(item is System.Windows.Forms.ToolStripSeparator)) {
                    item.Image = _theme.GetAppImage(item.Name, item.Image);
                }
            }
        }

        protected override void OnRenderItemCheck(System.Windows.Forms.ToolStripItemImageRenderEventArgs e)
        {
            try {
                base.OnRenderItemCheck(e);
                // Mono hands no check image to the renderer (Windows passes the item's check mark):
                // the glyph is drawn here then.
                if (e.Image == null)
                    ControlPaint.DrawMenuGlyph(e.Graphics, e.ImageRectangle, MenuGlyph.Checkmark);
                // Draws a dark outline around the check area after the glyph.
                e.Graphics.DrawRectangle(System.Drawing.SystemPens.ControlDark, e.ImageRectangle);
            } catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Disabled items return before drawing, so they never show a highlight.
        /// </summary>
        protected override void OnRenderMenuItemBackground(System.Windows.Forms.ToolStripItemRenderEventArgs e)
        {
            try {
                if (!e.Item.Enabled) {
                    return;
                }
                // Inset 2 pixels on each side and one pixel shorter, so the outline drawn below
                // stays inside the item.
                System.Drawing.Rectangle rc = new Rectangle(2, 0, e.Item.Width - 4, e.Item.Height - 1);
                if (e.Item.Selected || e.Item.Pressed) {
                    if (_itemBgImage != null) {
                        e.Graphics.DrawImage(_itemBgImage, rc,
                            0, 0, _itemBgImage.Width, _itemBgImage.Height,
                            GraphicsUnit.Pixel, _iaX);
                    }
                    // The outline is drawn even when no item image is themed, so hover stays
                    // visible with colour alone.
                    e.Graphics.DrawRectangle(_itemBgLineColor, rc);
                }
            } catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Lays the background out from the top image size. For a 200x300 strip with a 150x40 top
        /// image, the top image fills (0,0,150,40) and the top-right fill gets (150,0,50,40). The
        /// bottom tile then covers (0,40,200,260), and the bottom-right fill is painted last over
        /// (150,40,50,260). Without a top image, the whole strip is filled with the solid colour,
        /// when one is set.
        /// </summary>
        protected override void OnRenderToolStripBackground(System.Windows.Forms.ToolStripRenderEventArgs e)
        {
            try {
                System.Drawing.Rectangle rs = e.ToolStrip.ClientRectangle,
                    rx;
                if (_bgImageT != null) {
                    // 背景图像分块绘制（充满）
                    rx = rs;
                    rx.Width = _bgImageT.Width;
                    rx.Height = _bgImageT.Height;
                    // Brushes tile from the graphics origin, so the top image lines up with the
                    // strip's corner.
                    if (textureTop != null)
                        e.Graphics.FillRectangle(textureTop, rx);

                    // 右上角填充
                    if (rs.Width > _bgImageSize.Width) {
                        rx = rs;
                        rx.X += _bgImageSize.Width;
                        rx.Width -= _bgImageSize.Width;
                        rx.Height = _bgImageT.Height;
                        if (textureFillImageT != null) {
                            e.Graphics.FillRectangle(textureFillImageT, rx);
                        } else {
                            // Before the first schema update the colour is Empty, and this area is
                            // left unpainted.
                            if (_bgColor != Color.Empty) {
                                using (SolidBrush solidBrush = new SolidBrush(_bgColor)) {
                                    e.Graphics.FillRectangle(solidBrush, rx);
                                }
                            }
                        }
                    }
                    // 底部填充
                    if (rs.Height > _bgImageSize.Height) {
                        rx = rs;
                        rx.Y+=_bgImageSize.Height;
                        rx.Height -= _bgImageSize.Height;
                        if (textureB != null) {
                            e.Graphics.FillRectangle(textureB, rx);
                        }
                    }
                    // 右下角填充
                    if (rs.Width > _bgImageSize.Width && rs.Height> _bgImageSize.Height) {
                        rx = rs;
                        rx.X += _bgImageSize.Width;
                        rx.Width -= _bgImageSize.Width;
                        rx.Y += _bgImageSize.Height;
                        rx.Height -= _bgImageSize.Height;
                        if (textureFillImageB != null) {
                            e.Graphics.FillRectangle(textureFillImageB, rx);
                        } else {
                            if (_bgColor != Color.Empty) {
                                using (SolidBrush solidBrush = new SolidBrush(_bgColor)) {
                                    e.Graphics.FillRectangle(solidBrush, rx);
                                }
                            }
                        }
                    }
                } else if (_bgColor != Color.Empty) {
                    using (SolidBrush solidBrush = new SolidBrush(_bgColor)) {
                        e.Graphics.FillRectangle(solidBrush, rs);
                    }
                }

                // Shrunk by one pixel because DrawRectangle covers width + 1 pixels, which would
                // put the right and bottom edges outside the client area.
                rs.Width -= 1;
                rs.Height -= 1;
                e.Graphics.DrawRectangle(_lineColor, rs);

                int y;
                foreach (System.Windows.Forms.ToolStripItem item in e.ToolStrip.Items) {
                    if (item is System.Windows.Forms.ToolStripSeparator && item.Visible) {
                        // Integer midpoint of the separator: bounds from 50 to 57 give y = 53. The
                        // line starts 30 pixels in from the left, past the image margin.
                        y = (item.Bounds.Top + item.Bounds.Bottom) / 2;
                        e.Graphics.DrawLine(_lineColor, new Point(item.Bounds.Left + 30, y), new Point(item.Bounds.Right - 2, y));
                    }
                }
            } catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// For each resource, the object-level element's id wins when it is non-zero, and zero
        /// means unset, so the shared element's id is used. For example, if o.BgImageT is 0 and
        /// p.BgImageT is 7, GetImage(7) loads the top image.
        /// </summary>
        private void UpdateSchemaFromBoth()
        {
            ContextMenuTheme o = _theme.ObjElement;
            ContextMenuTheme p = _theme.Element;
            _bgImageT = _theme.GetImage(o.BgImageT != 0 ? o.BgImageT : p.BgImageT);
            _bgImageB = _theme.GetImage(o.BgImageB != 0 ? o.BgImageB : p.BgImageB);
            _bgFillImageT = _theme.GetImage(o.BgFillImageT != 0 ? o.BgFillImageT : p.BgFillImageT);
            _bgFillImageB = _theme.GetImage(o.BgFillImageB != 0 ? o.BgFillImageB : p.BgFillImageB);

            if (_bgImageT != null) {
                textureTop = new TextureBrush(_bgImageT);
                textureTop.WrapMode = WrapMode.Tile;
            }
            if (_bgFillImageT != null) {
                textureFillImageT = new TextureBrush(_bgFillImageT);
                textureFillImageT.WrapMode = WrapMode.Tile;
            }
            if (_bgImageB != null) {
                textureB = new TextureBrush(_bgImageB);
                textureB.WrapMode = WrapMode.Tile;
            }
            if (_bgFillImageB != null) {
                textureFillImageB = new TextureBrush(_bgFillImageB);
                textureFillImageB.WrapMode = WrapMode.Tile;
            }

            // The background colour is fixed here rather than read from the theme.
            this._bgColor = Color.FromArgb(242, 242, 242);
            System.Drawing.Color lineColor = _theme.GetColor(o.LineColor != 0 ? o.LineColor : p.LineColor);
            _lineColor = new Pen(lineColor, 1f);

            _itemBgImage = _theme.GetImage(o.ItemBgImage != 0 ? o.ItemBgImage : p.ItemBgImage);
            lineColor = _theme.GetColor(o.ItemBgLineColor != 0 ? o.ItemBgLineColor : p.ItemBgLineColor);
            _itemBgLineColor = new Pen(lineColor, 1f);
        }

        /// <summary>
        /// Single-source version of UpdateSchemaFromBoth: every id comes from the one element, with
        /// the same brushes, fixed background colour and pens.
        /// </summary>
        private void UpdateSchemaFromTheme(ContextMenuTheme contextMenuTheme)
        {
            _bgImageT = _theme.GetImage(contextMenuTheme.BgImageT);
            _bgImageB = _theme.GetImage(contextMenuTheme.BgImageB);
            _bgFillImageT = _theme.GetImage(contextMenuTheme.BgFillImageT);
            _bgFillImageB = _theme.GetImage(contextMenuTheme.BgFillImageB);

            if (_bgImageT != null) {
                textureTop = new TextureBrush(_bgImageT);
                textureTop.WrapMode = WrapMode.Tile;
            }
            if (_bgFillImageT != null) {
                textureFillImageT = new TextureBrush(_bgFillImageT);
                textureFillImageT.WrapMode = WrapMode.Tile;
            }
            if (_bgImageB != null) {
                textureB = new TextureBrush(_bgImageB);
                textureB.WrapMode = WrapMode.Tile;
            }
            if (_bgFillImageB != null) {
                textureFillImageB = new TextureBrush(_bgFillImageB);
                textureFillImageB.WrapMode = WrapMode.Tile;
            }

            this._bgColor = Color.FromArgb(242, 242, 242);
            System.Drawing.Color lineColor = _theme.GetColor(contextMenuTheme.LineColor);
            _lineColor = new Pen(lineColor, 1f);

            _itemBgImage = _theme.GetImage(contextMenuTheme.ItemBgImage);
            lineColor = _theme.GetColor(contextMenuTheme.ItemBgLineColor);
            _itemBgLineColor = new Pen(lineColor, 1f);
        }
    }
}
