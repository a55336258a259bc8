using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
	/// <summary>
	///		UI 逻辑对象类
	/// </summary>
	class UIObject
	{
		#region Fields

		/// <summary>
		///		画布对象
		/// </summary>
		private TabHeaderCanvas _canvas;

		/// <summary>
		///		逻辑对象矩形区域
		/// </summary>
		private Rectangle _rect=new Rectangle();

		/// <summary>
		///		逻辑对象是否可见
		/// </summary>
		private bool _isVisible=true;

		/// <summary>
		///		是否是当前焦点位置
		/// </summary>
		private bool _isSelected;

		/// <summary>
		///		鼠标是否划过
		/// </summary>
		private bool _isTracking;

		/// <summary>
		///		鼠标左键是否按下
		/// </summary>
		private bool _isLeftButtonDown;

		/// <summary>
		///		图像
		/// </summary>
		private Image _image;

		/// <summary>
		///		文本
		/// </summary>
		private string _text;
		#endregion

		#region Properties

		/// <summary>
		///		获取画布
		/// </summary>
		public TabHeaderCanvas Canvas
		{
			get
			{
				return this._canvas;
			}
		}

		/// <summary>
		///		获取或设置逻辑对象矩形区域左上脚据父对象左上脚坐标
		/// </summary>
		public Rectangle Rectangle
		{
			// Rectangle is a struct, so callers get a copy. Changing it does not move the object;
			// assign the property instead.
			get
			{
				//copy
				return this._rect;
			}
			// Setting the whole rectangle neither invalidates the canvas nor calls OnResize,
			// unlike Size, Width and Height.
			set
			{
				this._rect=value;
			}
		}

		/// <summary>
		///		获取或设置逻辑对象矩形区域左上脚据父对象左上脚坐标
		/// </summary>
		public Point Location
		{
			get
			{
				return this._rect.Location;
			}
			set
			{
				// Moving an object does not invalidate its old or new area. The caller must
				// repaint.
				this._rect.Location=value;
			}
		}

		/// <summary>
		///		获取或设置逻辑对象矩形区域左上脚据父对象左上脚X轴坐标
		/// </summary>
		public int X
		{
			get
			{
				return this._rect.Location.X;
			}
			set
			{
				this._rect.Location=new Point(value,this._rect.Location.Y);
			}
		}

		/// <summary>
		///		获取或设置逻辑对象矩形区域左上脚据父对象左上脚Y轴坐标
		/// </summary>
		public int Y
		{
			get
			{
				return this._rect.Location.Y;
			}
			set
			{
				this._rect.Location=new Point(this._rect.Location.X,value);
			}
		}

		/// <summary>
		///		获取或设置逻辑对象矩形区域大小
		/// </summary>
		public Size Size
		{
			get
			{
				return this._rect.Size;
			}
			set
			{
				// The old area is invalidated before the size changes so a shrink erases what was
				// drawn outside the new bounds. The new area is not invalidated here.
				this._canvas.Invalidate(this);
				this._rect.Size=value;
				this.OnResize();
			}
		}

		/// <summary>
		///		获取或设置逻辑对象矩形区域宽度
		/// </summary>
		public int Width
		{
			get
			{
				return this._rect.Size.Width;
			}
			set
			{
				this._canvas.Invalidate(this);
				this._rect.Size=new Size(value,this._rect.Size.Height);
				this.OnResize();
			}
		}

		/// <summary>
		///		获取或设置逻辑对象矩形区域高度
		/// </summary>
		public int Height
		{
			get
			{
				return this._rect.Size.Height;
			}
			set
			{
				this._canvas.Invalidate(this);
				this._rect.Size=new Size(this._rect.Size.Width,value);
				this.OnResize();
			}
		}

		/// <summary>
		///		获取或设置逻辑对象是否可见
		/// </summary>
		public bool IsVisible
		{
			get
			{
				return this._isVisible;
			}
			set
			{
				// Any change of visibility, even to true, clears the selected, hover and pressed
				// flags, and no repaint is requested.
				this._isSelected=false;
				this._isTracking=false;
				this._isLeftButtonDown=false;
				this._isVisible=value;
			}
		}

		/// <summary>
		///		获取逻辑对象是否是当前焦点位置
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return this._isSelected;
			}
		}

		/// <summary>
		///		获取逻辑对象鼠标是否划过
		/// </summary>
		public bool IsTracking
		{
			get
			{
				return this._isTracking;
			}
		}

		/// <summary>
		///		获取逻辑对象鼠标左键是否按下
		/// </summary>
		public bool IsLeftButtonDown
		{
			get
			{
				return this._isLeftButtonDown;
			}
		}

		/// <summary>
		///		获取或设置背景图像
		/// </summary>
		public Image Image
		{
			get
			{
				return this._image;
			}
			set
			{
				// Reference comparison: setting the same Image instance again causes no repaint
				// and no OnImageChanged.
				if(object.ReferenceEquals(this._image,value))
				{
					return;
				}
				this._image=value;
				this._canvas.Invalidate(this);
				this.OnImageChanged();
			}
		}

		/// <summary>
		///		获取或设置文本信息
		/// </summary>
		public string Text
		{
			get
			{
				return this._text;
			}
			set
			{
				// String value comparison: text with equal content causes no repaint or event.
				if(this._text==value)
				{
					return;
				}
				this._text=value;
				this._canvas.Invalidate(this);
				this.OnTextChanged();
			}
		}
		#endregion

		#region Constructors

		/// <summary>
		///		初始化一个 UIObject 数据结构的实例
		/// </summary>
		/// <param name="canvas">逻辑对象所在的画布</param>
		public UIObject(TabHeaderCanvas canvas)
		{
			// The canvas is required. The size, image and text setters and the state helpers call
			// it without a null check.
			this._canvas=canvas;
		}
		#endregion

		#region Methods

		/// <summary>
		///		获取一个值，该值表示指定的 System.Drawing.Point 结构是否位于该逻辑对象区域内
		/// </summary>
		/// <param name="location">要测试的 System.Drawing.Point</param>
		/// <returns>如果 System.Drawing.Point 结构位于矩形区域内，则返回 true；否则返回 false</returns>
		public bool Contains(Point location)
		{
			// Location must be in the same coordinates as the rectangle, relative to the parent's
			// top-left corner.
			return this._rect.Contains(location);
		}

		/// <summary>
		///		判断指定的区域是否与逻辑对象区域相交
		/// </summary>
		/// <param name="rect">区域</param>
		/// <returns>如果参数 rect 表示的矩形区域与逻辑对象相交则返回 true，否则返回 false</returns>
		public bool IntersectsWith(Rectangle rect)
		{
			return rect.IntersectsWith(this._rect);
		}

		/// <summary>
		///		响应画布的绘制消息
		/// </summary>
		public void Paint(PaintEventArgs e)
		{
			this.OnPaint(e);
		}
		#endregion

		#region Event Response

		/// <summary>
		///		响应画布的 Click 事件
		/// </summary>
		public void Click()
		{
			this.OnClick();
		}

		/// <summary>
		///		响应画布的 DoubleClick 事件
		/// </summary>
		public void DoubleClick()
		{
			this.OnDoubleClick();
		}

		/// <summary>
		///		响应画布的 DragDrop 事件
		/// </summary>
		public void DragDrop(DragEventArgs e)
		{
			this.OnDragDrop(e);
		}

		/// <summary>
		///		响应画布的 DragEnter 事件
		/// </summary>
		public void DragEnter(DragEventArgs e)
		{
			this.OnDragEnter(e);
		}

		/// <summary>
		///		响应画布的 DragLeave 事件
		/// </summary>
		public void DragLeave()
		{
			this.OnDragLeave();
		}

		/// <summary>
		///		响应画布的 DragOver 事件
		/// </summary>
		public void DragOver(DragEventArgs e)
		{
			this.OnDragOver(e);
		}

		/// <summary>
		///		响应画布的 GiveFeedback 事件
		/// </summary>
		public void GiveFeedback(GiveFeedbackEventArgs e)
		{
			this.OnGiveFeedback(e);
		}

		/// <summary>
		///		响应画布的 Enter 事件
		/// </summary>
		public void Enter()
		{
			this.OnEnter();
		}

		/// <summary>
		///		响应画布的 GotFocus 事件
		/// </summary>
		public void GotFocus()
		{
			// The state is updated and invalidated before the override runs, so OnGotFocus sees
			// IsSelected already true.
			this.CheckSelectStatus(true);
			this.OnGotFocus();
		}

		/// <summary>
		///		响应画布的 KeyDown 事件
		/// </summary>
		public void KeyDown(KeyEventArgs e)
		{
			this.OnKeyDown(e);
		}

		/// <summary>
		///		响应画布的 KeyPress 事件
		/// </summary>
		public void KeyPress(KeyPressEventArgs e)
		{
			this.OnKeyPress(e);
		}

		/// <summary>
		///		响应画布的 KeyUp 事件
		/// </summary>
		public void KeyUp(KeyEventArgs e)
		{
			this.OnKeyUp(e);
		}

		/// <summary>
		///		响应画布的 Leave 事件
		/// </summary>
		public void Leave()
		{
			this.OnLeave();
		}

		/// <summary>
		///		响应画布的 LostFocus 事件
		/// </summary>
		public void LostFocus()
		{
			this.CheckSelectStatus(false);
			this.OnLostFocus();
		}

		/// <summary>
		///		响应画布的 MouseClick 事件
		/// </summary>
		public void MouseClick(MouseEventArgs e)
		{
			this.OnMouseClick(e);
		}

		/// <summary>
		///		响应画布的 MouseDoubleClick 事件
		/// </summary>
		public void MouseDoubleClick(MouseEventArgs e)
		{
			this.OnMouseDoubleClick(e);
		}

		/// <summary>
		///		响应画布的 MouseDown 事件
		/// </summary>
		public void MouseDown(MouseEventArgs e)
		{
			// Any button press also counts as hover. Only the left button sets the pressed state.
			this.CheckTrackingStatus(true);
			if(e.Button==MouseButtons.Left)
			{
				this.CheckLeftButtonDown(true);
			}
			this.OnMouseDown(e);
		}

		/// <summary>
		///		响应画布的 MouseEnter 事件
		/// </summary>
		public void MouseEnter()
		{
			this.CheckTrackingStatus(true);
			this.OnMouseEnter();
		}

		/// <summary>
		///		响应画布的 MouseHover 事件
		/// </summary>
		public void MouseHover()
		{
			this.CheckTrackingStatus(true);
			this.OnMouseHover();
		}

		/// <summary>
		///		响应画布的 MouseLeave 事件
		/// </summary>
		public void MouseLeave()
		{
			// Leaving also clears the pressed state, so dragging out and releasing elsewhere
			// leaves no stuck pressed look.
			this.CheckTrackingStatus(false);
			this.CheckLeftButtonDown(false);
			this.OnMouseLeave();
		}

		/// <summary>
		///		响应画布的 MouseMove 事件
		/// </summary>
		public void MouseMove(MouseEventArgs e)
		{
			this.CheckTrackingStatus(true);
			this.OnMouseMove(e);
		}

		/// <summary>
		///		响应画布的 MouseUp 事件
		/// </summary>
		public void MouseUp(MouseEventArgs e)
		{
			// Release clears only the pressed state. Hover stays until MouseLeave.
			this.CheckLeftButtonDown(false);
			this.OnMouseUp(e);
		}

		/// <summary>
		///		响应画布的 MouseWheel 事件
		/// </summary>
		public void MouseWheel(MouseEventArgs e)
		{
			this.OnMouseWheel(e);
		}

		/// <summary>
		///		响应画布的 PreviewKeyDown 事件
		/// </summary>
		public void PreviewKeyDown(PreviewKeyDownEventArgs e)
		{
			this.OnPreviewKeyDown(e);
		}
		#endregion

		#region Virtual Methods

		/// <summary>
		///		引发 Paint 事件
		/// </summary>
		protected virtual void OnPaint(PaintEventArgs e)
		{
			// Hidden objects draw nothing, and none of the paint variants below are reached.
			if(!this._isVisible)
			{
				return;
			}
			// Priority: pressed beats selected, and selected beats hover. Selected with hover has
			// its own look.
			if(this._isLeftButtonDown)
			{
				this.OnPaintMouseDown(e);
			}
			else if(this._isSelected)
			{
				if(this._isTracking)
				{
					this.OnPaintSeletectedTracking(e);
				}
				else
				{
					this.OnPaintSelected(e);
				}
			}
			else if(this._isTracking)
			{
				this.OnPaintNormalTracking(e);
			}
			else
			{
				this.OnPaintNormal(e);
			}
		}

		/// <summary>
		///		引发 Click 事件
		/// </summary>
		protected virtual void OnClick()
		{
		}

		/// <summary>
		///		引发 DoubleClick 事件
		/// </summary>
		protected virtual void OnDoubleClick()
		{
		}

		/// <summary>
		///		引发 DragDrop 事件
		/// </summary>
		protected virtual void OnDragDrop(DragEventArgs e)
		{
		}

		/// <summary>
		///		引发 DragEnter 事件
		/// </summary>
		protected virtual void OnDragEnter(DragEventArgs e)
		{
		}

		/// <summary>
		///		引发 DragLeave 事件
		/// </summary>
		protected virtual void OnDragLeave()
		{
		}

		/// <summary>
		///		引发 DragOver 事件
		/// </summary>
		protected virtual void OnDragOver(DragEventArgs e)
		{
		}

		/// <summary>
		///		引发 GiveFeedback 事件
		/// </summary>
		protected virtual void OnGiveFeedback(GiveFeedbackEventArgs e)
		{
		}

		/// <summary>
		///		引发 Enter 事件
		/// </summary>
		protected virtual void OnEnter()
		{
		}

		/// <summary>
		///		引发 GotFocus 事件
		/// </summary>
		protected virtual void OnGotFocus()
		{
		}

		/// <summary>
		///		引发 KeyDown 事件
		/// </summary>
		protected virtual void OnKeyDown(KeyEventArgs e)
		{
		}

		/// <summary>
		///		引发 KeyPress 事件
		/// </summary>
		protected virtual void OnKeyPress(KeyPressEventArgs e)
		{
		}

		/// <summary>
		///		引发 KeyUp 事件
		/// </summary>
		protected virtual void OnKeyUp(KeyEventArgs e)
		{
		}

		/// <summary>
		///		引发 Leave 事件
		/// </summary>
		protected virtual void OnLeave()
		{
		}

		/// <summary>
		///		引发 LostFocus 事件
		/// </summary>
		protected virtual void OnLostFocus()
		{
		}

		/// <summary>
		///		引发 MouseClick 事件
		/// </summary>
		protected virtual void OnMouseClick(MouseEventArgs e)
		{
		}

		/// <summary>
		///		引发 MouseDoubleClick 事件
		/// </summary>
		protected virtual void OnMouseDoubleClick(MouseEventArgs e)
		{
		}

		/// <summary>
		///		引发 MouseDown 事件
		/// </summary>
		protected virtual void OnMouseDown(MouseEventArgs e)
		{
		}

		/// <summary>
		///		引发 MouseEnter 事件
		/// </summary>
		protected virtual void OnMouseEnter()
		{
		}

		/// <summary>
		///		引发 MouseHover 事件
		/// </summary>
		protected virtual void OnMouseHover()
		{
		}

		/// <summary>
		///		引发 MouseLeave 事件
		/// </summary>
		protected virtual void OnMouseLeave()
		{
		}

		/// <summary>
		///		引发 MouseMove 事件
		/// </summary>
		protected virtual void OnMouseMove(MouseEventArgs e)
		{
		}

		/// <summary>
		///		引发 MouseUp 事件
		/// </summary>
		protected virtual void OnMouseUp(MouseEventArgs e)
		{
		}

		/// <summary>
		///		引发 MouseWheel 事件
		/// </summary>
		protected virtual void OnMouseWheel(MouseEventArgs e)
		{
		}

		/// <summary>
		///		引发 PreviewKeyDown 事件
		/// </summary>
		protected virtual void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
		{
		}

		/// <summary>
		///		引发 Resize 事件
		/// </summary>
		protected virtual void OnResize()
		{
		}

		/// <summary>
		///		引发 ImageChanged 事件
		/// </summary>
		protected virtual void OnImageChanged()
		{
		}

		/// <summary>
		///		引发 TextChanged 事件
		/// </summary>
		protected virtual void OnTextChanged()
		{
		}
		#endregion

		#region Private Methods

		/// <summary>
		///		检查选择状态
		/// </summary>
		/// <param name="newStatus">新的状态值</param>
		private void CheckSelectStatus(bool newStatus)
		{
			// These helpers invalidate only on a real change, so repeated MouseMove calls cause no
			// repaint.
			if(this._isSelected!=newStatus)
			{
				this._isSelected=newStatus;
				this._canvas.Invalidate(this);
			}
		}

		/// <summary>
		///		检查划过状态
		/// </summary>
		/// <param name="newStatus">新的状态值</param>
		private void CheckTrackingStatus(bool newStatus)
		{
			if(this._isTracking!=newStatus)
			{
				this._isTracking=newStatus;
				this._canvas.Invalidate(this);
			}
		}

		/// <summary>
		///		检查鼠标按下状态
		/// </summary>
		/// <param name="newStatus">新的状态值</param>
		private void CheckLeftButtonDown(bool newStatus)
		{
			if(this._isLeftButtonDown!=newStatus)
			{
				this._isLeftButtonDown=newStatus;
				this._canvas.Invalidate(this);
			}
		}
		#endregion

		#region Paint Methods

		/// <summary>
		///		正常状态下绘制
		/// </summary>
		protected virtual void OnPaintNormal(PaintEventArgs e)
		{
			// These default drawings create a brush and pen without disposing them. Overrides
			// usually replace this drawing.
			e.Graphics.FillRectangle(new SolidBrush(SystemColors.Control),this._rect);
			// DrawRectangle's outline reaches one pixel past the right and bottom edges of the
			// rectangle.
			e.Graphics.DrawRectangle(new Pen(SystemColors.ControlText),this._rect);
		}

		/// <summary>
		///		正常状态当鼠标划过下绘制
		/// </summary>
		protected virtual void OnPaintNormalTracking(PaintEventArgs e)
		{
			e.Graphics.FillRectangle(new SolidBrush(SystemColors.HotTrack),this._rect);
			e.Graphics.DrawRectangle(new Pen(SystemColors.ControlText),this._rect);
		}
	
		/// <summary>
		///		选中状态下绘制
		/// </summary>
		protected virtual void OnPaintSelected(PaintEventArgs e)
		{
			e.Graphics.FillRectangle(new SolidBrush(SystemColors.ControlDarkDark),this._rect);
			e.Graphics.DrawRectangle(new Pen(SystemColors.ControlText),this._rect);
		}
	
		/// <summary>
		///		选中状态下且鼠标划过绘制
		/// </summary>
		protected virtual void OnPaintSeletectedTracking(PaintEventArgs e)
		{
			e.Graphics.FillRectangle(new SolidBrush(SystemColors.ControlDark),this._rect);
			e.Graphics.DrawRectangle(new Pen(SystemColors.ControlText),this._rect);
		}
	
		/// <summary>
		///		鼠标按下状态下绘制
		/// </summary>
		protected virtual void OnPaintMouseDown(PaintEventArgs e)
		{
			e.Graphics.FillRectangle(new SolidBrush(SystemColors.ControlLightLight),this._rect);
			e.Graphics.DrawRectangle(new Pen(SystemColors.ControlText),this._rect);
		}
		#endregion
		
		/// <summary>
		/// A no-op hook. Subclasses override it to read their look from the main tab theme.
		/// </summary>
		internal virtual void UpdateSchema(ThemeAdapter<MainTabTheme> _theme)
		{
		}
	}
}
