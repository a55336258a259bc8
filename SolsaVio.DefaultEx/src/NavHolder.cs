/*
 * Provides the left and right scroll buttons of the tab header as UIObject elements on the canvas.
 * UpdateSchema picks the theme images for the button's direction, OnPaint chooses one by enabled
 * and mouse state, and OnClick raises NodeSelect only while the button is enabled.
 */
using System.Drawing;
using System.Windows.Forms;

 namespace SolsaVio.DefaultEx
{
    enum NavType
    {
        Right,
        Left   
    }



    public delegate void NodeSelectEventHandler();

    /// <summary>
    /// A scroll button of the tab header, shown when the tabs do not all fit. A disabled holder
    /// (nothing more to scroll that way) shows ImageDisabled and ignores clicks.
    /// </summary>
    internal class NavHolder : UIObject
    {
        private NavType _type;
        private Image _imageDisabled;
        private Image _imageHover;
        /// <summary>
        /// Starts enabled, so a new holder answers clicks until IsEnabled is set to false.
        /// </summary>
        private bool _isEnabled = true;

        public event NodeSelectEventHandler NodeSelect;

        public NavHolder(TabHeaderCanvas canvas, NavType type)
            : base(canvas)
        {
            _type = type;
        }

        public Image ImageDisabled { get { return _imageDisabled; } set { _imageDisabled = value; } }
        public Image ImageHover { get { return _imageHover; } set { _imageHover = value; } }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                // Returning on an unchanged value skips invalidating the holder's area when
                // nothing would look different.
                if (_isEnabled == value)
                    return;
                _isEnabled = value;
                Canvas.Invalidate(this);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!IsVisible)
                return;
            // Disabled takes priority over hover; hovering or holding the left button shows the
            // hover image, and otherwise the base Image is drawn. A null image is simply not
            // drawn.
            Image image = !_isEnabled ? _imageDisabled : (IsTracking || IsLeftButtonDown) ? _imageHover : Image;
            if (image != null)
                e.Graphics.DrawImage(image, X, Y, image.Width, image.Height);
        }

        protected override void OnClick()
        {
            if (_isEnabled && NodeSelect != null)
                NodeSelect();
        }

        internal override void UpdateSchema(ThemeAdapter<MainTabTheme> theme)
        {
            MainTabTheme t = theme.AvailableElement;
            bool left = _type == NavType.Left;
            // The Push theme entry becomes the resting Image, the plain entry becomes the disabled
            // image, and the Hover entry the hover image, each picked by direction.
            Image = theme.GetImage(left ? t.NavHolderImageLeftPush : t.NavHolderImageRightPush);
            _imageDisabled = theme.GetImage(left ? t.NavHolderImageLeft : t.NavHolderImageRight);
            _imageHover = theme.GetImage(left ? t.NavHolderImageLeftHover : t.NavHolderImageRightHover);
            Width = t.NavHolderWidth;
        }
    }
}
