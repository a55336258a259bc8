using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// The tab header button that opens the list of all pages.
    /// </summary>
    internal class PageListHolder : UIObject
    {
        private Image _imageHover;

        public event EventHandler Clicked;
        public event EventHandler MouseEnter;
        public event EventHandler MouseLeave;

        public PageListHolder(TabHeaderCanvas canvas)
            : base(canvas)
        {
        }

        public Image ImageHover { get { return _imageHover; } set { _imageHover = value; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!IsVisible)
                return;
            Image image = (IsTracking || IsLeftButtonDown) && _imageHover != null ? _imageHover : Image;
            if (image != null)
                e.Graphics.DrawImage(image, X, Y, image.Width, image.Height);
        }

        protected override void OnClick()
        {
            if (Clicked != null)
                Clicked(this, EventArgs.Empty);
        }

        protected override void OnMouseEnter()
        {
            if (MouseEnter != null)
                MouseEnter(this, EventArgs.Empty);
        }

        protected override void OnMouseLeave()
        {
            if (MouseLeave != null)
                MouseLeave(this, EventArgs.Empty);
        }

        internal override void UpdateSchema(ThemeAdapter<MainTabTheme> theme)
        {
            Image = theme.GetImage(theme.AvailableElement.PageListHodlerImage);
            _imageHover = theme.GetImage(theme.AvailableElement.PageListHodlerImageHover);
            Width = theme.AvailableElement.PageListHolderWidth;
        }
    }
}
