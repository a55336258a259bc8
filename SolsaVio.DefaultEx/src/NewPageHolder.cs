/*
 * Paints a tab-header button that switches between two theme images by mouse state and raises an
 * event on click. The base class calls one paint override per state: mouse-down and both tracking
 * states draw the hover image, while normal and selected draw the plain one. UpdateSchema must run
 * before any painting, because only it assigns both images.
 */
namespace SolsaVio.DefaultEx
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    internal class NewPageHolder : UIObject
    {
        private Image _imageHover;
        public Image ImageHover { get { return _imageHover; } set { _imageHover = value; } }

        public event EventHandler Clicked;

        public NewPageHolder(TabHeaderCanvas canvas)
            : base(canvas)
        {
        }

        protected override void OnPaintMouseDown(PaintEventArgs e)
        {
            DrawHover(e.Graphics, e.ClipRectangle);
        }

        protected override void OnPaintNormal(PaintEventArgs e)
        {
            DrawNormal(e.Graphics, e.ClipRectangle);
        }

        protected override void OnPaintNormalTracking(PaintEventArgs e)
        {
            DrawHover(e.Graphics, e.ClipRectangle);
        }

        protected override void OnPaintSelected(PaintEventArgs e)
        {
            DrawNormal(e.Graphics, e.ClipRectangle);
        }

        protected override void OnPaintSeletectedTracking(PaintEventArgs e)
        {
            DrawHover(e.Graphics, e.ClipRectangle);
        }

        protected override void OnClick()
        {
            // When nothing is subscribed, the click has no effect.
            if (Clicked != null)
            {
                Clicked(this, EventArgs.Empty);
            }
        }

        internal override void UpdateSchema(ThemeAdapter<MainTabTheme> _theme)
        {
            // The hover image is kept here, while the plain image and the width go into inherited
            // members read by layout and painting.
            _imageHover = _theme.GetImage(_theme.AvailableElement.NewPageHolderImageHover);

            Image = _theme.GetImage(_theme.AvailableElement.NewPageHolderImage);

            Width = _theme.AvailableElement.NewPageHolderWidth;
        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="g">Graphics 对象</param>
        /// <param name="clip">图像剪辑区域</param>
        private void DrawNormal(Graphics g, Rectangle clip)
        {
            // Drawn from the element's X and Y at the image's own pixel size, not stretched to the
            // element's width.
            g.DrawImage(Image, X, Y, Image.Width, Image.Height);
        }

        /// <summary>
        /// 绘制鼠标点击视图
        /// </summary>
        /// <param name="g">Graphics 对象</param>
        /// <param name="clip">图像剪辑区域</param>
        private void DrawHover(Graphics g, Rectangle clip)
        {
            g.DrawImage(_imageHover, X, Y, _imageHover.Width, _imageHover.Height);
        }
    }

}
