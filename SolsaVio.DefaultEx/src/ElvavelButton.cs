/*
 * A WinForms button that paints itself from theme images instead of the system look unless
 * UseDefaultStyle is true. UpdateTheme binds the ThemeAdapter, and UpdateSchema then loads normal,
 * hover and pushed images, text visibility, focus-cue colour and fore colour, either from one
 * theme element or from the button's element merged with a fallback element. The mouse overrides
 * move _state between 0 (normal), 1 (hover) and 2 (pushed) and repaint at once. OnPaint picks the
 * image by _state, then draws centred text and a dotted focus box. The IControl members forward to
 * the inherited Control members of the same name.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using SolsaVio;

namespace SolsaVio.DefaultEx
{
	/// <summary>
	/// BrinovikButton 的摘要说明。
	/// </summary>
	public class ElvavelButton : Button, IButton, IThemedControl
	{
		/// <summary>
		/// Button的Theme
		/// </summary>
		private ThemeAdapter<ButtonTheme> _theme = null;

		/// <summary>
		/// 正常情况下背景图像
		/// </summary>
		private Image _imageNormal = null;

		/// <summary>
		/// 鼠标在按钮上滑动时背景图像
		/// </summary>
		private Image _imageHover = null;

		/// <summary>
		/// 鼠标左键按下去的时候背景图像
		/// </summary>
		private Image _imagePush = null;

		/// <summary>
		/// 是否启用默认风格，当为false时，系统将使用UI风格，当为true时，
		/// 系统将使用系统默认风格。
		/// </summary>
		private bool _useDefaultStyle = false;

		/// <summary>
		/// 按钮状态
		/// </summary>
		private int _state = 0;

		/// <summary>
		/// 是否显示按钮文本
		/// </summary>
		private bool _showText = true;

		/// <summary>
		/// 按钮焦点显示颜色
		/// </summary>
		private Color _foucsCueColor = Color.Empty;

		/// <summary>
		/// 图像绘图属性
		/// </summary>
		private ImageAttributes _iaX = new ImageAttributes();
		
		public ElvavelButton(String name)
		{
			// The adapter exists from construction on, so LayoutPath and UpdateSchema can be
			// called before any theme has been set.
			_theme = new ThemeAdapter<ButtonTheme>("button");

			Name = name;
			// Double buffering hides flicker from the synchronous Invalidate/Update pairs that
			// every mouse transition triggers.
			DoubleBuffered = true;
			// DrawButtonBgImg uses these attributes only for the stretched middle slice. Mirrored
			// tiling makes pixels sampled just outside the 2-pixel source strip repeat the strip,
			// instead of blending into transparency at the edges.
			_iaX.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipX);
		}

		#region IButton 成员

		/// <summary>
		/// 按钮右键菜单
		/// </summary>
		public new IContextMenu ContextMenu
		{
			get
			{
				// `as` yields null when the WinForms menu does not implement IContextMenu.
				return base.ContextMenu as IContextMenu;
			}
			set
			{
				// A value that is not a WinForms ContextMenu becomes null, which clears the menu.
				base.ContextMenu = value as ContextMenu;
			}
		}

		/// <summary>
		/// 按钮右键菜单条
		/// </summary>
		public new IContextMenuStrip ContextMenuStrip
		{
			get
			{
				return base.ContextMenuStrip as IContextMenuStrip;
			}
			set
			{
				// As with ContextMenu, a value that is not a ContextMenuStrip clears the strip.
				base.ContextMenuStrip = value as ContextMenuStrip;
			}
		}

		/// <summary>
		/// 返回父窗体。
		/// </summary>
		public new IControl Parent
		{
			get
			{
				// Returns null when the parent is not an IControl, even though a parent exists.
				return base.Parent as IControl;
			}
			set
			{
				// A value that is not a Control sets the parent to null, detaching the button.
				base.Parent = value as Control;
			}
		}
    
		/// <summary>
		/// 顶层Control
		/// </summary>
		public new IControl TopLevelControl
		{
			get
			{
				return base.TopLevelControl as IControl;
			}
		}

		/// <summary>
		/// 子对象集合
		/// </summary>
		public new IList Controls
		{
			get
			{
				// The inherited ControlCollection implements IList, so callers can add and remove
				// children through this view.
				return base.Controls;
			}
		}

		/// <summary>
		/// 获取控件对象。
		/// </summary>
		/// <returns></returns>
		public object GetControlObj()
		{
			// Gives interface callers the concrete Button for members that IButton does not
			// expose.
			return this;
		}

		/// <summary>
		/// 按钮的显示风格是否使用默认的
		/// </summary>
		public bool UseDefaultStyle
		{
			get
			{
				return _useDefaultStyle;
			}
			set
			{
				// No repaint is requested here; the new style shows on the next paint.
				_useDefaultStyle = value;
			}
		}
    
		#endregion

		#region IThemedControl 成员

		/// <summary>
		/// Theme路径
		/// </summary>
		public string LayoutPath
		{
			get
			{
				return _theme.LayoutPath;
			}
		}

		/// <summary>
		/// 更新自身Theme
		/// </summary>
		/// <param name="theme"></param>
		/// <param name="parent"></param>
		public void UpdateTheme(Theme theme, ThemeObject parent)
		{
			// Layout is suspended so that property changes made while applying the schema do not
			// each trigger a layout pass. The single PerformLayout at the end runs one.
			this.SuspendLayout();

			// Must run before UpdateSchema, which reads the elements that SetTheme makes available
			// on the adapter.
			_theme.SetTheme(theme, parent, this);

			UpdateSchema();

			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// 更新方法
		/// </summary>
		public void UpdateSchema()
		{
			// The adapter is refreshed first because ShouldMergeTheme, ObjElement, Element and
			// AvailableElement are read right after.
			_theme.UpdateSchema(this);

			if (_theme.ShouldMergeTheme)
			{
				// Merge path: each value comes from the button's own element, or from the fallback
				// element where the own value is 0.
				UpdateSchemaFromBoth();
			}
			else
			{
				// Single-element path: every value comes from AvailableElement with no fallback.
				UpdateSchemaFromTheme(_theme.AvailableElement);
			}
		}
		#endregion

		#region 重写事件

		/// <summary>
		/// 重画按钮
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			//使用系统默认
			if (_useDefaultStyle)
			{
				// Resetting to normal means a later switch back to themed style starts from the
				// normal image rather than a stale hover or pushed one.
				_state = 0;
				//在设置使用默认风格之后需要手动恢复
				this.ForeColor = SystemColors.ControlText;

				// The default style paints through Button's own renderer and skips all image, text
				// and focus drawing below.
				base.OnPaint(e);
				return;
			}

			// 2 selects the pushed image, 1 the hover image, and any other value the normal image.
			// A null image draws nothing, so only the text and focus box appear.
			if (2 == _state)
			{
				DrawButtonBgImg(e.Graphics, _imagePush);
			}
			else if (1 == _state)
			{
				DrawButtonBgImg(e.Graphics, _imageHover);
			}
			else
			{
				DrawButtonBgImg(e.Graphics, _imageNormal);
			}

			if (_showText)
			{
				// The text box is the whole client area; centring both ways puts a single line in
				// the middle of the button.
				Rectangle destRect = new Rectangle(0, 0, this.Width, Height);

				using (SolidBrush sb = new SolidBrush(ForeColor))
				{
					StringFormat sf = new StringFormat(StringFormat.GenericDefault);
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Center;

					e.Graphics.DrawString(Text, Font, sb, destRect, sf);
					sf.Dispose();
				}
			}

			// Color.Empty means the theme supplied no focus colour, so no cue is drawn.
			if (Focused && _foucsCueColor != Color.Empty)
			{
				using (Pen pen = new Pen(_foucsCueColor))
				{
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					// The rectangle is inset 2 pixels on every side. For Width 80 it spans x 2 to
					// 77, leaving columns 0–1 and 78–79 clear.
					e.Graphics.DrawRectangle(pen, 2, 2, this.Width - 5, this.Height - 5);
				}
			}
		}

		/// <summary>
		/// 绘制按钮的背景图像
		/// </summary>
		/// <param name="img"></param>
		void DrawButtonBgImg(Graphics g, Image img)
		{
			// Three-slice drawing: fixed 5-pixel caps keep the rounded ends at their size while
			// only the middle stretches with the width.
			if (img != null)
			{
				Rectangle destRect1 = new Rectangle(0, 0, 5, this.Height);
				// For Width 80: left cap 0–5, middle 5–75 (70 wide), right cap 75–80.
				Rectangle destRect2 = new Rectangle(5, 0, this.Width - 10, this.Height);
				Rectangle destRect3 = new Rectangle(this.Width - 5, 0, 5, this.Height);

				// The source height is the button's height, so image rows map one to one onto
				// button rows and nothing is scaled vertically.
				g.DrawImage(img, destRect1, 0f, 0f, 5f, this.Height, GraphicsUnit.Pixel);
				// Source columns 5 and 6 only, stretched across Width−10 with the mirrored-tiling
				// attributes.
				g.DrawImage(img, destRect2, 5, 0, 2, this.Height, GraphicsUnit.Pixel, _iaX);
				// Takes the image's last 5 columns, measured from img.Width, so the right cap
				// follows the image's own width and not the button's.
				g.DrawImage(img, destRect3, img.Width - 5, 0, 5, this.Height, GraphicsUnit.Pixel);
			}
		}

		/// <summary>
		/// 当鼠标进入该按钮
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(EventArgs e)
		{
			//使用系统默认
			if (_useDefaultStyle)
			{
				// In default style _state is left untouched and only the base behaviour runs.
				base.OnMouseEnter(e);
				return;
			}

			// The state is set before base.OnMouseEnter, so MouseEnter handlers already see the
			// hover state.
			_state = 1;

			base.OnMouseEnter(e);

			// Invalidate marks the button dirty and Update paints it now, so the new image appears
			// without waiting for the message queue.
			this.Invalidate();
			this.Update();
		}

		/// <summary>
		/// 当鼠标离开该按钮
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			//使用系统默认
			if (_useDefaultStyle)
			{
				base.OnMouseLeave(e);
				return;
			}

			// Always returns to normal, even from the pushed state, so dragging out with the
			// button held shows the normal image.
			_state = 0;
			base.OnMouseLeave(e);
			this.Invalidate();
			this.Update();
		}

		/// <summary>
		/// 当鼠标在按钮上滑动时
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			//使用系统默认
			if (!_useDefaultStyle && 2 != _state && !object.ReferenceEquals(Image, _imageHover))
			{
				// The pressed state (2) is kept while dragging inside the button, so the pressed
				// image stays shown until release.
				_state = 1;

				// Runs on every qualifying move, including moves where _state is already 1, so
				// each one repaints.
				this.Invalidate();
				this.Update();
			}

			// Unlike the other mouse overrides, this one always reaches the base call, in both
			// styles.
			base.OnMouseMove (e);
		}

		/// <summary>
		/// 当鼠标左键按下去的时候
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			//使用系统默认
			if (_useDefaultStyle)
			{
				base.OnMouseDown(e);
				return;
			}

			// Any mouse button sets the pushed state; e.Button is not checked.
			_state = 2;

			base.OnMouseDown(e);

			this.Invalidate();
			this.Update();
		}

		/// <summary>
		/// 当鼠标左键弹起的时候
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			//使用系统默认
			if (_useDefaultStyle)
			{
				base.OnMouseUp(e);
				return;
			}

			// Release goes to hover, not normal, whatever the pointer position; a later MouseLeave
			// brings it back to 0.
			_state = 1;

			base.OnMouseUp(e);
			this.Invalidate();
			this.Update();
		}
		#endregion 
		
		#region 私有函数

		/// <summary>
		/// 更新该窗体的主题。
		/// </summary>
		void UpdateSchemaFromBoth()
		{
			// A value of 0 in objTheme means unset and falls back to _theme.Element. For example,
			// objTheme.BgImage 0 and Element.BgImage 7 give GetImage(7). ShowText is different: a
			// true own value wins, and a false one defers to Element, so the own element cannot
			// switch text off if Element has it on.
			ButtonTheme objTheme = _theme.ObjElement;

			//背景图片
			_imageNormal = _theme.GetImage(objTheme.BgImage == 0 ? 
				_theme.Element.BgImage : objTheme.BgImage);

			//按钮悬停图片
			_imageHover = _theme.GetImage(objTheme.BgImageHover == 0 ? 
				_theme.Element.BgImageHover : objTheme.BgImageHover);

			//按钮按下图片
			_imagePush = _theme.GetImage(objTheme.BgImagePush == 0 ? 
				_theme.Element.BgImagePush : objTheme.BgImagePush);

			//按钮内容
			_showText = objTheme.ShowText ? 
				objTheme.ShowText : _theme.Element.ShowText;

			//焦点框颜色
			_foucsCueColor = _theme.GetColor(objTheme.FocusCueColor == 0 ? 
				_theme.Element.FocusCueColor : objTheme.FocusCueColor);

			// The fore colour is applied only when it resolves to a real colour; Color.Empty keeps
			// the current ForeColor.
			Color moveColor = _theme.GetColor(objTheme.ForeColor == 0 ?
				_theme.Element.ForeColor : objTheme.ForeColor);
			if (moveColor != System.Drawing.Color.Empty)
			{
				ForeColor = moveColor;
			}

			// Returns to the normal state so the freshly loaded images are shown from their
			// resting state.
			_state = 0;
		}

		/// <summary>
		/// 更新该窗体的主题。
		/// </summary>
		void UpdateSchemaFromTheme(ButtonTheme btnTheme)
		{
			// No fallback here: a 0 or unresolvable id goes straight to GetImage. _showText is not
			// set on this path and keeps its previous value, true at construction.
			_imageNormal = _theme.GetImage(btnTheme.BgImage);
			_imageHover = _theme.GetImage(btnTheme.BgImageHover);
			_imagePush = _theme.GetImage(btnTheme.BgImagePush);

			_foucsCueColor = _theme.GetColor(btnTheme.FocusCueColor);

			// Same rule as the merge path: only a non-empty colour replaces ForeColor.
			Color moveColor = _theme.GetColor(btnTheme.ForeColor);
			if (moveColor != System.Drawing.Color.Empty)
			{
				ForeColor = moveColor;
			}

			// Like the merge path, leaves the button in its normal state after a theme change.
			_state = 0;
		}
		#endregion

		#region 重写IControl接口的方法和属性
		/// <summary>
		/// The explicit IControl members below forward to the inherited Control members of the same
		/// name and add no logic of their own.
		/// </summary>
		bool IControl.Created
		{
			get
			{
				return Created;
			}
		}

		System.IAsyncResult IControl.BeginInvoke(Delegate method)
		{
			// Control.BeginInvoke queues the delegate to run on the thread that owns the button's
			// handle.
			return BeginInvoke(method);
		}

		void IControl.SuspendLayout()
		{
			SuspendLayout();
		}

		void IControl.BringToFront()
		{
			BringToFront();
		}

		void IControl.SendToBack()
		{
			SendToBack();
		}

		void IControl.Show()
		{
			Show();
		}

		int IControl.Bottom
		{
			get
			{
				return Bottom;
			}
		}

		bool IControl.CanFocus
		{
			get
			{
				return CanFocus;
			}
		}

		bool IControl.CausesValidation
		{
			get
			{
				return CausesValidation;
			}
			set
			{
				CausesValidation = value;
			}
		}

		Rectangle IControl.ClientRectangle
		{
			get
			{
				return ClientRectangle;
			}
		}

		Size IControl.ClientSize
		{
			get
			{
				return ClientSize;
			}
			set
			{
				ClientSize = value;
			}
		}

		bool IControl.ContainsFocus
		{
			get
			{
				return ContainsFocus;
			}
		}

		bool IControl.Disposing
		{
			get
			{
				return Disposing;
			}
		}

		bool IControl.Enabled
		{
			get
			{
				return Enabled;
			}
			set
			{
				Enabled = value;
			}
		}

		bool IControl.HasChildren
		{
			get
			{
				return HasChildren;
			}
		}

		int IControl.Height
		{
			get
			{
				return Height;
			}
			set
			{
				// Resizing changes the slice rectangles, since DrawButtonBgImg reads Width and
				// Height at every paint.
				Height = value;
			}
		}

		System.Windows.Forms.ImeMode IControl.ImeMode
		{
			get
			{
				return ImeMode;
			}
			set
			{
				ImeMode = value;
			}
		}

		bool IControl.IsDisposed
		{
			get
			{
				return IsDisposed;
			}
		}

		int IControl.Left
		{
			get
			{
				return Left;
			}
			set
			{
				Left = value;
			}
		}

		Point IControl.Location
		{
			get
			{
				return Location;
			}
			set
			{
				Location = value;
			}
		}

		string IControl.Name
		{
			get
			{
				return Name;
			}
			set
			{
				Name = value;
			}
		}

		int IControl.Right
		{
			get
			{
				return Right;
			}
		}

		Size IControl.Size
		{
			get
			{
				return Size;
			}
			set
			{
				Size = value;
			}
		}

		int IControl.TabIndex
		{
			get
			{
				return TabIndex;
			}
			set
			{
				TabIndex = value;
			}
		}

		bool IControl.TabStop
		{
			get
			{
				return TabStop;
			}
			set
			{
				TabStop = value;
			}
		}

		object IControl.Tag
		{
			get
			{
				return Tag;
			}
			set
			{
				Tag = value;
			}
		}

		int IControl.Top
		{
			get
			{
				return Top;
			}
			set
			{
				Top = value;
			}
		}

		bool IControl.UseWaitCursor
		{
			get
			{
				return UseWaitCursor;
			}
			set
			{
				UseWaitCursor = value;
			}
		}

		bool IControl.Visible
		{
			get
			{
				return Visible;
			}
			set
			{
				Visible = value;
			}
		}

		int IControl.Width
		{
			get
			{
				return Width;
			}
			set
			{
				Width = value;
			}
		}

		void IControl.DrawToBitmap(Bitmap bmp, Rectangle targetBounds)
		{
			// Renders through the normal paint path, so the themed images and the current _state
			// appear in the bitmap.
			DrawToBitmap(bmp, targetBounds);
		}

		DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects)
		{
			return DoDragDrop(data, allowedEffects);
		}

		bool IControl.Focus()
		{
			// Returns whether the button actually received focus; focus makes OnPaint draw the cue
			// box when a colour is set.
			return Focus();
		}

		void IControl.Hide()
		{
			Hide();
		}

		void IControl.Invalidate()
		{
			Invalidate();
		}

		void IControl.Invalidate(Rectangle rc)
		{
			Invalidate(rc);
		}

		void IControl.PerformLayout()
		{
			PerformLayout();
		}

		Point IControl.PointToClient(Point p)
		{
			return PointToClient(p);
		}

		Point IControl.PointToScreen(Point p)
		{
			return PointToScreen(p);
		}

		Rectangle IControl.RectangleToClient(Rectangle r)
		{
			return RectangleToClient(r);
		}

		Rectangle IControl.RectangleToScreen(Rectangle r)
		{
			return RectangleToScreen(r);
		}

		void IControl.Select()
		{
			Select();
		}

		void IControl.Update()
		{
			// Forces any pending invalidation to paint now, the same step the mouse overrides
			// perform after Invalidate.
			Update();
		}

		/// <summary>
		/// Event members add and remove the same delegate on the inherited event, so unsubscribing
		/// through IControl removes a handler that was added directly.
		/// </summary>
		event System.EventHandler IControl.BackColorChanged
		{
			add
			{
				BackColorChanged += value;
			}
			remove
			{
				BackColorChanged -= value;
			}
		}

		event System.EventHandler IControl.BackgroundImageChanged
		{
			add
			{
				BackgroundImageChanged += value;
			}
			remove
			{
				BackgroundImageChanged -= value;
			}
		}

		event System.EventHandler IControl.BackgroundImageLayoutChanged
		{
			add
			{
				BackgroundImageLayoutChanged += value;
			}
			remove
			{
				BackgroundImageLayoutChanged -= value;
			}
		}

		event System.EventHandler IControl.Click
		{
			add
			{
				Click += value;
			}
			remove
			{
				Click -= value;
			}
		}

		event System.EventHandler IControl.ClientSizeChanged
		{
			add
			{
				ClientSizeChanged += value;
			}
			remove
			{
				ClientSizeChanged -= value;
			}
		}

		event System.EventHandler IControl.ContextMenuChanged
		{
			add
			{
				ContextMenuChanged += value;
			}
			remove
			{
				ContextMenuChanged -= value;
			}
		}

		event System.EventHandler IControl.CursorChanged
		{
			add
			{
				CursorChanged += value;
			}
			remove
			{
				CursorChanged -= value;
			}
		}

		event System.EventHandler IControl.DockChanged
		{
			add
			{
				DockChanged += value;
			}
			remove
			{
				DockChanged -= value;
			}
		}

		event System.EventHandler IControl.DoubleClick
		{
			add
			{
				DoubleClick += value;
			}
			remove
			{
				DoubleClick -= value;
			}
		}

		event System.Windows.Forms.DragEventHandler IControl.DragDrop
		{
			add
			{
				DragDrop += value;
			}
			remove
			{
				DragDrop -= value;
			}
		}

		event System.Windows.Forms.DragEventHandler IControl.DragEnter
		{
			add
			{
				DragEnter += value;
			}
			remove
			{
				DragEnter -= value;
			}
		}

		event System.EventHandler IControl.DragLeave
		{
			add
			{
				DragLeave += value;
			}
			remove
			{
				DragLeave -= value;
			}
		}

		event System.Windows.Forms.DragEventHandler IControl.DragOver
		{
			add
			{
				DragOver += value;
			}
			remove
			{
				DragOver -= value;
			}
		}

		event System.EventHandler IControl.EnabledChanged
		{
			add
			{
				EnabledChanged += value;
			}
			remove
			{
				EnabledChanged -= value;
			}
		}

		event System.EventHandler IControl.Enter
		{
			add
			{
				Enter += value;
			}
			remove
			{
				Enter -= value;
			}
		}

		event System.EventHandler IControl.FontChanged
		{
			add
			{
				FontChanged += value;
			}
			remove
			{
				FontChanged -= value;
			}
		}

		event System.EventHandler IControl.ForeColorChanged
		{
			add
			{
				ForeColorChanged += value;
			}
			remove
			{
				ForeColorChanged -= value;
			}
		}

		event System.Windows.Forms.GiveFeedbackEventHandler IControl.GiveFeedback
		{
			add
			{
				GiveFeedback += value;
			}
			remove
			{
				GiveFeedback -= value;
			}
		}

		event System.EventHandler IControl.GotFocus
		{
			add
			{
				GotFocus += value;
			}
			remove
			{
				GotFocus -= value;
			}
		}

		event System.Windows.Forms.HelpEventHandler IControl.HelpRequested
		{
			add
			{
				HelpRequested += value;
			}
			remove
			{
				HelpRequested -= value;
			}
		}

		event System.Windows.Forms.InvalidateEventHandler IControl.Invalidated
		{
			add
			{
				Invalidated += value;
			}
			remove
			{
				Invalidated -= value;
			}
		}

		event System.Windows.Forms.KeyEventHandler IControl.KeyDown
		{
			add
			{
				KeyDown += value;
			}
			remove
			{
				KeyDown -= value;
			}
		}

		event System.Windows.Forms.KeyEventHandler IControl.KeyUp
		{
			add
			{
				KeyUp += value;
			}
			remove
			{
				KeyUp -= value;
			}
		}

		event System.Windows.Forms.KeyPressEventHandler IControl.KeyPress
		{
			add
			{
				KeyPress += value;
			}
			remove
			{
				KeyPress -= value;
			}
		}

		event System.EventHandler IControl.Leave
		{
			add
			{
				Leave += value;
			}
			remove
			{
				Leave -= value;
			}
		}

		event System.EventHandler IControl.LostFocus
		{
			add
			{
				LostFocus += value;
			}
			remove
			{
				LostFocus -= value;
			}
		}

		event System.Windows.Forms.MouseEventHandler IControl.MouseClick
		{
			add
			{
				MouseClick += value;
			}
			remove
			{
				MouseClick -= value;
			}
		}

		event System.Windows.Forms.MouseEventHandler IControl.MouseDoubleClick
		{
			add
			{
				MouseDoubleClick += value;
			}
			remove
			{
				MouseDoubleClick -= value;
			}
		}

		event System.EventHandler IControl.MouseEnter
		{
			add
			{
				MouseEnter += value;
			}
			remove
			{
				MouseEnter -= value;
			}
		}

		/// <summary>
		/// Handlers run from base.OnMouseDown after _state has become 2, so they see the pushed
		/// state.
		/// </summary>
		event System.Windows.Forms.MouseEventHandler IControl.MouseDown
		{
			add
			{
				MouseDown += value;
			}
			remove
			{
				MouseDown -= value;
			}
		}

		/// <summary>
		/// Handlers see _state 1, because OnMouseUp sets hover before calling the base.
		/// </summary>
		event System.Windows.Forms.MouseEventHandler IControl.MouseUp
		{
			add
			{
				MouseUp += value;
			}
			remove
			{
				MouseUp -= value;
			}
		}

		event System.EventHandler IControl.MouseHover
		{
			add
			{
				MouseHover += value;
			}
			remove
			{
				MouseHover -= value;
			}
		}

		event System.EventHandler IControl.MouseLeave
		{
			add
			{
				MouseLeave += value;
			}
			remove
			{
				MouseLeave -= value;
			}
		}

		/// <summary>
		/// In themed style the hover update and repaint happen before these handlers run.
		/// </summary>
		event System.Windows.Forms.MouseEventHandler IControl.MouseMove
		{
			add
			{
				MouseMove += value;
			}
			remove
			{
				MouseMove -= value;
			}
		}

		event System.Windows.Forms.MouseEventHandler IControl.MouseWheel
		{
			add
			{
				MouseWheel += value;
			}
			remove
			{
				MouseWheel -= value;
			}
		}

		event System.EventHandler IControl.ParentChanged
		{
			add
			{
				ParentChanged += value;
			}
			remove
			{
				ParentChanged -= value;
			}
		}

		event System.EventHandler IControl.RegionChanged
		{
			add
			{
				RegionChanged += value;
			}
			remove
			{
				RegionChanged -= value;
			}
		}

		event System.EventHandler IControl.Resize
		{
			add
			{
				Resize += value;
			}
			remove
			{
				Resize -= value;
			}
		}

		event System.EventHandler IControl.SizeChanged
		{
			add
			{
				SizeChanged += value;
			}
			remove
			{
				SizeChanged -= value;
			}
		}

		event System.EventHandler IControl.TabIndexChanged
		{
			add
			{
				TabIndexChanged += value;
			}
			remove
			{
				TabIndexChanged -= value;
			}
		}

		event System.EventHandler IControl.TabStopChanged
		{
			add
			{
				TabStopChanged += value;
			}
			remove
			{
				TabStopChanged -= value;
			}
		}

		event System.EventHandler IControl.TextChanged
		{
			add
			{
				TextChanged += value;
			}
			remove
			{
				TextChanged -= value;
			}
		}

		event System.EventHandler IControl.Validated
		{
			add
			{
				Validated += value;
			}
			remove
			{
				Validated -= value;
			}
		}

		event System.ComponentModel.CancelEventHandler IControl.Validating
		{
			add
			{
				Validating += value;
			}
			remove
			{
				Validating -= value;
			}
		}

		/// <summary>
		/// A hidden button does not paint, so state changes made while it is hidden show only after
		/// it becomes visible again.
		/// </summary>
		event System.EventHandler IControl.VisibleChanged
		{
			add
			{
				VisibleChanged += value;
			}
			remove
			{
				VisibleChanged -= value;
			}
		}
		#endregion
	}
}
