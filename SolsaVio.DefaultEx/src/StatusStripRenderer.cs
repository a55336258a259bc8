/*
 * Draws a themed status strip: a ToolStripRenderer that paints the strip background, separators,
 * item images and item text from values resolved through a ThemeAdapter<StatusStripTheme>.
 * UpdateTheme sets the theme and then runs UpdateSchema, which resolves the separator style,
 * separator image or colours and background image into fields. RefreshResource then pushes the
 * background onto the strip and loads four images per business state of each IToolStripItem. The
 * render overrides only read those fields and tables, falling back to the base renderer when a
 * value is missing. Each override traps its exceptions and writes them to Trace.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Diagnostics;

namespace SolsaVio.DefaultEx
{
	/// <summary>
	/// 状态栏菜单条渲染
	/// </summary>
	class StatusStripRenderer : ToolStripRenderer, IThemedControl
	{
		private ToolStrip _status;

		/// <summary>
		/// Built from a section name: the one-argument constructor uses "status-bar", the
		/// two-argument one takes it from the caller.
		/// </summary>
		private ThemeAdapter<StatusStripTheme> _theme;

		private Image _bgImage;
		/// <summary>
		/// Both stay null until UpdateSchema resolves them, and the render overrides then fall back
		/// to the base renderer.
		/// </summary>
		private Image _SepImage;

		/// <summary>
		/// Gets the image from app collection.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="img">The img.</param>
		public Image GetAppImage(string name, Image img)
		{
			return _theme.GetAppImage(name, img);
		}

		/// <summary>
		/// 绘制分隔符图片方式
		/// </summary>
		private ThemeDrawStyle _sepDrawStyle = ThemeDrawStyle.ImageStretch;
		/// <summary>
		/// 分隔符线左颜色
		/// </summary>
		private Color _sepColorl = Color.Empty;
		/// <summary>
		/// 分隔符线右颜色
		/// </summary>
		private Color _sepColorr = Color.Empty;
		/// <summary>
		/// 图片绘制
		/// </summary>
		private ImageAttributes _iaX = new ImageAttributes();
		/// <summary>
		/// 状态栏菜单条渲染类默认构造函数
		/// </summary>
		/// <param name="status">父窗口ToolStrip</param>
		public StatusStripRenderer(ToolStrip status)
		{
			try
			{
				this._status = status;
				this._theme = new ThemeAdapter<StatusStripTheme>("status-bar");
				// The TileFlipX wrap mode is applied when the background image is drawn; a failure
				// here is only traced, leaving whatever fields were already set.
				this._iaX.SetWrapMode(WrapMode.TileFlipX);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="status">ToolStrip.</param>
		/// <param name="type">类型.</param>
		public StatusStripRenderer(ToolStrip status, string type)
		{
			try
			{
				this._status = status;
				this._theme = new ThemeAdapter<StatusStripTheme>(type);
				this._iaX.SetWrapMode(WrapMode.TileFlipX);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// 设置主题
		/// </summary>
		/// <param name="theme">主题.</param>
		/// <param name="ctrl">状态栏.</param>
		public void SetTheme(Theme theme, Control ctrl)
		{
			// Unlike UpdateTheme, this passes no parent, targets the given control and does not
			// run UpdateSchema, so the drawn fields keep their values until UpdateSchema is
			// called.
			this._theme.SetTheme(theme, null, ctrl);
		}

		/// <summary>
		/// 菜单分割
		/// </summary>
		/// <param name="e">菜单分割渲染参数</param>
		protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
		{
			try
			{
				// With ImageStretch the separator image is squeezed into a 2-pixel-wide column
				// starting at y 3, Height - 4 pixels tall; a 22-pixel item gives an 18-pixel
				// image. No image means the base separator.
				if (this._sepDrawStyle == ThemeDrawStyle.ImageStretch) //stretch
				{
					if (this._SepImage == null)
					{
						base.OnRenderSeparator(e);
					}
					else
					{
						e.Graphics.DrawImage(this._SepImage, 0, 3, 2, e.Item.Height - 4);
					}
					return;
				}

				// ColorGradient draws two one-pixel lines, the left colour at x 0 and the right
				// colour at x 1, both from y 3 to y Height - 4; any other style falls through to
				// the base renderer.
				if (this._sepDrawStyle == ThemeDrawStyle.ColorGradient)
				{
					using (Pen p = new Pen(this._sepColorl))
					{
						e.Graphics.DrawLine(p, 0, 3, 0, e.Item.Height - 4);
					}
					using (Pen p = new Pen(this._sepColorr))
					{
						e.Graphics.DrawLine(p, 1, 3, 1, e.Item.Height - 4);
						return;
					}
				}

				base.OnRenderSeparator(e);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// 菜单背景渲染
		/// </summary>
		/// <param name="e">菜单背景渲染参数</param>
		protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
		{
			try
			{
				//Draw Image		
				if (this._bgImage == null)
				{
					base.OnRenderToolStripBackground(e);
				}
				else
				{
					// The whole source image is scaled into the strip's client rectangle using
					// _iaX's TileFlipX wrap mode.
					e.Graphics.DrawImage(this._bgImage, e.ToolStrip.ClientRectangle,
						 0, 0, this._bgImage.Size.Width, this._bgImage.Size.Height,
						GraphicsUnit.Pixel, this._iaX);
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// 普通菜单图片渲染
		/// </summary>
		/// <param name="e">菜单图片参数</param>
		protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
		{
			try
			{
				Image[] btnImage = null;
				// Items without business states are drawn by the base renderer.
				if (!(e.Item is IToolStripItem))
				{
					base.OnRenderItemImage(e);
					return;
				}

				IToolStripItem iItem = (IToolStripItem)e.Item;
				// The current state's entry is the Image[4] stored by RefreshResource, indexed 0
				// normal, 1 disabled, 2 selected and 3 pressed; a missing state, an unfilled entry
				// or any null slot sends the item back to the base renderer.
				btnImage = (Image[])iItem.BusinessImgTag[iItem.BusinessState];

				if (btnImage == null || btnImage[0] == null ||
							btnImage[1] == null
							|| btnImage[2] == null || btnImage[3] == null)
				{
					try
					{
						base.OnRenderItemImage(e);
					}
					catch (Exception ex)
					{
						Trace.WriteLine(ex.ToString());
					}

					return;
				}

				Image img = null;
				// Choice order: an inactive IToolStripButton keeps its own image if it has one,
				// then disabled, pressed, selected and otherwise normal, so a pressed item that is
				// also selected shows the pressed image.
				if (e.Item is IToolStripButton && ((IToolStripButton)e.Item).Active == false &&
					e.Item.Image != null)
				{
					img = e.Item.Image;
				}
				else if (!e.Item.Enabled)
					img = btnImage[1];
				else if (e.Item.Pressed)
					img = btnImage[3];
				else if (e.Item.Selected)
					img = btnImage[2];
				else
					img = btnImage[0];

				if (img == null)
					base.OnRenderItemImage(e);
				else
				{
					// The image is drawn at a fixed x of 3 and centred vertically in
					// ImageRectangle, then moved down one pixel. Example: a rectangle at Y 2 with
					// Height 20 and a 16-pixel image gives (20 - 16) / 2 = 2, so aY = 2 + 2 + 1 =
					// 5.
					int aX = (e.ImageRectangle.Width - img.Width) / 2;
					aX = e.ImageRectangle.Location.X + aX;
					int aY = (e.ImageRectangle.Height - img.Height) / 2;
					aY = e.ImageRectangle.Location.Y + aY + 1;
					if ( e.Item.Image == null )
					{
						e.Graphics.DrawImage(img, 3, aY, img.Width, img.Height);
					}
					else
					{
						e.Graphics.DrawImage(img, 3, aY, img.Width, img.Height);
					}
				}
			}
			catch (Exception e1)
			{
				System.Diagnostics.Trace.WriteLine(e1.ToString());
			}
		}

		/// <summary>
		/// 菜单文字渲染
		/// </summary>
		/// <param name="e">菜单文字渲染参数</param>
		protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
		{
			try
			{
				// Text is drawn right-aligned and vertically centred, with the & mnemonic
				// underline hidden.
				e.TextFormat = TextFormatFlags.HidePrefix | TextFormatFlags.Right
					| TextFormatFlags.VerticalCenter;
				base.OnRenderItemText(e);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}

		#region IThemedControl 成员

		/// <summary>
		/// Gets the layout path.
		/// </summary>
		/// <value>The layout path.</value>
		public string LayoutPath
		{
			get
			{
				return this._theme.LayoutPath;
			}
		}

		/// <summary>
		/// Updates the theme.
		/// </summary>
		/// <param name="theme">The theme.</param>
		/// <param name="parent">The parent.</param>
		public void UpdateTheme(Theme theme, ThemeObject parent)
		{
			// The theme is set before the schema is rebuilt, so UpdateSchema reads the new theme's
			// elements.
			this._theme.SetTheme(theme, parent, this._status);
			this.UpdateSchema();
		}

		/// <summary>
		/// Updates the schema.
		/// </summary>
		public void UpdateSchema()
		{
			// The adapter refreshes first so that ShouldMergeTheme and the elements match the
			// strip. Merged themes resolve through UpdateSchemaFromBoth, others through
			// AvailableElement alone. RefreshResource runs last because it uses the _bgImage just
			// set.
			this._theme.UpdateSchema(this._status);

			if (this._theme.ShouldMergeTheme)
			{
				this.UpdateSchemaFromBoth();
			}
			else
			{
				this.UpdateSchemaFromTheme(this._theme.AvailableElement);
			}
			this.RefreshResource();
		}

		#endregion

		#region Private Metods


		/// <summary>
		/// Refreshes the resource.
		/// </summary>
		private void RefreshResource()
		{
			// The background is also set on the strip itself, alongside the renderer's own
			// drawing.
			this._status.BackgroundImage = this._bgImage;

			IToolStripItem iItem = null;
			Image[] normalImages = null;
			// Shared buffer for each item's state names: CopyTo throws if an item has more than
			// ten states, and copying the keys lets the loop assign values without enumerating the
			// live key collection.
			string[] keys = new string[10];

			foreach (ToolStripItem item in this._status.Items)
			{
				if (item is IToolStripItem)
				{
					iItem = (IToolStripItem)item;
					iItem.BusinessImgTag.Keys.CopyTo(keys, 0);
					for (int i = 0; i < iItem.BusinessImgTag.Keys.Count; i++)
					{
						// Every state entry is overwritten, with null for an unnamed item, so a
						// refresh discards the previous theme's images.
						normalImages = LoadImages(item, keys[i]);
						iItem.BusinessImgTag[keys[i]] = normalImages;
						// Mono paints an item's image only when the item has one, so an item
						// without its own takes its state's image (the state's images are drawn).
						if (item.Image == null && normalImages != null && keys[i] == iItem.BusinessState)
							item.Image = normalImages[0];
					}
				}
			}
		}

		private Image[] LoadImages(ToolStripItem item, string state)
		{
			// Unnamed items get no images, because the theme keys are built from the item name.
			if (item.Name == null || string.Empty == item.Name)
				return null;
			Image[] images = new Image[4];
			// Keys combine the item name, the state and a suffix: for item "go" in state "busy"
			// they are go-busy, go-busy-d, go-busy-h and go-busy-p, each looked up with the item's
			// current image as the second argument.
			images[0] = this._theme.GetAppImage(string.Format("{0}-{1}", item.Name, state),
					item.Image);
			images[1] = this._theme.GetAppImage(string.Format("{0}-{1}-d", item.Name, state),
				item.Image);
			images[2] = this._theme.GetAppImage(string.Format("{0}-{1}-h", item.Name, state)
				, item.Image);
			images[3] = this._theme.GetAppImage(string.Format("{0}-{1}-p", item.Name, state),
				item.Image);
			return images;
		}
		/// <summary>
		/// Updates the schema from two theme elements.
		/// </summary>
		private void UpdateSchemaFromBoth()
		{
			StatusStripTheme objElement = this._theme.ObjElement;
			StatusStripTheme element = this._theme.Element;

			// The object element wins unless it says Inherit or 0, in which case the general
			// element's value is used, and an Inherit left after that becomes ImageStretch.
			// Example: object Inherit and element ColorGradient give ColorGradient, so only the
			// two line colours are reloaded and _SepImage keeps its old value.
			this._sepDrawStyle = objElement.SepDrawStyle == ThemeDrawStyle.Inherit ?
				element.SepDrawStyle : objElement.SepDrawStyle;

			if (this._sepDrawStyle == ThemeDrawStyle.Inherit)
				this._sepDrawStyle = ThemeDrawStyle.ImageStretch;

			if (this._sepDrawStyle == ThemeDrawStyle.ImageStretch)			//stretch
			{
				this._SepImage = this._theme.GetImage(objElement.Seperator != 0 ? objElement.Seperator
					: element.Seperator);
			}
			else
			{
				this._sepColorl = this._theme.GetColor(objElement.SepColorL == 0
					? element.SepColorL : objElement.SepColorL);
				this._sepColorr = this._theme.GetColor(objElement.SepColorR == 0
					? element.SepColorR : objElement.SepColorR);
			}
			this._bgImage = this._theme.GetImage(objElement.bgImage != 0 ?
				objElement.bgImage : element.bgImage);
		}
		/// <summary>
		/// Updates the schema from theme.
		/// </summary>
		/// <param name="statusTheme">The status theme.</param>
		private void UpdateSchemaFromTheme(StatusStripTheme statusTheme)
		{
			// Same resolution from a single element, with Inherit again defaulting to
			// ImageStretch.
			this._sepDrawStyle = statusTheme.SepDrawStyle;

			if (this._sepDrawStyle == ThemeDrawStyle.Inherit)
				this._sepDrawStyle = ThemeDrawStyle.ImageStretch;

			if (this._sepDrawStyle == ThemeDrawStyle.ImageStretch)
			{
				this._SepImage = this._theme.GetImage(statusTheme.Seperator);
			}
			else
			{
				this._sepColorl = this._theme.GetColor(statusTheme.SepColorL);
				this._sepColorr = this._theme.GetColor(statusTheme.SepColorR);
			}
			this._bgImage = this._theme.GetImage(statusTheme.bgImage);
		}
		#endregion
	}
}
