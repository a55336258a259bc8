/*
 * Draws a clickable image element on the tab header canvas. Its pictures depend on a mode held in
 * _type and on the current MainTabTheme. Initialize or the internal UpdateSchema stores the theme
 * adapter and calls the private UpdateSchema, which sets the width and loads the normal, hover and
 * pushed images for the current mode. The UIObject paint hooks choose among these three images by
 * mouse state. SetState toggles the mode between paired values, reloads the images and repaints at
 * once, and clicks and mouse enter or leave are republished as the Clicked, MouseEnter and
 * MouseLeave events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

 namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Modes of the image holder; SetState swaps Apart with Merge and Full with XFull, while List
    /// has no partner.
    /// </summary>
    enum AppType
    {
        Apart,
        Full,
        Merge,
        List,
        XFull

    }

    class ImageHolder : UIObject
    {
        /// <summary>
        /// Images for the idle, hovered and pressed states, replaced together each time the private
        /// UpdateSchema runs for a known mode.
        /// </summary>
        private Image _backNormal; 

        private Image _backTracking; 

        private Image _backPush;

         
        
        /// <summary>
        /// Starts as Apart, the enum's zero value, until ImageAppType or SetState changes it.
        /// </summary>
        private AppType _type; 

        private ThemeAdapter<MainTabTheme> _theme;

        // Events
        public event EventHandler Clicked;

        public event EventHandler MouseEnter;

        public event EventHandler MouseLeave; 

        // Methods
        
        public ImageHolder(TabHeaderCanvas canvas)
            : base(canvas)
        {
           
        }

       
        /// <summary>
        /// Must run before SetState or any painting, because UpdateSchema dereferences _theme and
        /// DrawHolder reads the size of the loaded images.
        /// </summary>
        public void Initialize(ThemeAdapter<MainTabTheme> theme) 
        {
            _theme = theme;
            UpdateSchema();
        }
      

        public void SetState()
        {
            // Toggles within a pair: Apart becomes Merge and Merge becomes Apart, Full becomes
            // XFull and XFull becomes Full; List matches no case and stays List, though its images
            // are still reloaded below.
            switch (_type)
            {
                case AppType.Apart:
                    _type = AppType.Merge;
                    break;
                case AppType.Full:
                    _type = AppType.XFull;
                    break;
                case AppType.Merge:
                    _type = AppType.Apart;
                    break;
                case AppType.XFull:
                    _type = AppType.Full;
                    break;

            }

            // Images are reloaded for the new mode before the canvas is invalidated, and Update
            // forces the repaint right away instead of waiting for the next paint message.
            UpdateSchema();
            Canvas.Invalidate();
            Canvas.Update();
        }

        // Overrides

        // <summary>
        // 图片持有者鼠标按下的瞬间
        // </summary>
        // <param name="e"> </param>
        protected override void OnPaintMouseDown(PaintEventArgs e)
        {
            // The pushed image is used only in this mouse-down hook; the selected states reuse the
            // normal and hover images.
            DrawHolder(e.Graphics, _backPush);
            
        }
        
       
        // <summary>
        // 图片持有者非跟踪状态的绘制
        // </summary>
        // <param name="e"> </param>
        protected override void OnPaintNormal(PaintEventArgs e)
        {
            DrawHolder(e.Graphics, _backNormal); 
        }


        // <summary>
        // 图片持有者跟踪状态的绘制
        // </summary>
        // <param name="e"> </param>
        protected override void OnPaintNormalTracking(PaintEventArgs e)
        {
            DrawHolder(e.Graphics, _backTracking); 
        }

        // <summary>
        // 图片持有者选定状态下的绘制
        // </summary>
        // <param name="e"> </param>
        protected override void OnPaintSelected(PaintEventArgs e)
        {
            DrawHolder(e.Graphics, _backNormal); 
        }
        protected override void OnPaintSeletectedTracking(PaintEventArgs e)
        {
            DrawHolder(e.Graphics, _backTracking); 
        }
      

        // <summary>
        // 定义图片持有者点击事件
        // </summary>
        protected override void OnClick()
        {
            if (this.Clicked != null)
            {
                this.Clicked(this, EventArgs.Empty);
            }
        }
       
        protected override void OnMouseEnter()
        {
            if (this.MouseEnter != null)
            {
                this.MouseEnter(this, EventArgs.Empty);
            } 
        }
    
        protected override void OnMouseLeave()
        {
            if (this.MouseLeave != null)
            {
                this.MouseLeave(this, EventArgs.Empty);
            }
        }
    
        /// <summary>
        /// Called when the theme changes; it replaces the stored adapter, so later reloads from
        /// SetState also use the new theme.
        /// </summary>
        internal override void UpdateSchema(ThemeAdapter<MainTabTheme> theme)
        {
            _theme = theme;
            UpdateSchema(); 
        }

        private void UpdateSchema() 
        {
            
            // Width comes from the theme and does not depend on the image sizes, which DrawHolder
            // uses as they are.
            this.Width = _theme.AvailableElement.AppImageHolderWidth;
            
            // Each mode loads its three images from theme entries of its own family; a value
            // outside the five modes leaves the previous images in place.
            switch (_type)
            {
                case AppType.Apart:
                    UpdateApartTheme();
                    break;
                case AppType.Full:
                    UpdateFullTheme();
                    break;
                case AppType.Merge:
                    UpdateMergeTheme();
                    break;
                case AppType.List:
                    UpdateListTheme();
                    break;
                case AppType.XFull:
                    UpdateXFullTheme();
                    break;

            }
        } 
        // <summary>
        // 完全应用模式下 XFull主题
        // </summary>
        private void UpdateXFullTheme()
        {
            _backNormal = _theme.GetImage(_theme.AvailableElement.XFullHodlerImage);

            _backTracking = _theme.GetImage(_theme.AvailableElement.XFullHodlerImageHover); 

            _backPush = _theme.GetImage(_theme.AvailableElement.XFullHodlerImagePush); 

        }

        // <summary>
        // 应用列表模式下的UpdateListTheme
        // </summary>
        private void UpdateListTheme() 
        {

            _backNormal = _theme.GetImage(_theme.AvailableElement.AppListHodlerImage);

            _backTracking = _theme.GetImage(_theme.AvailableElement.AppListHodlerImageHover); 

            _backPush = _theme.GetImage(_theme.AvailableElement.AppListHodlerImagePush); 
        }

         
        // <summary>
        // 合并限模式下的ImageHolder主题
        // </summary>
        private void UpdateMergeTheme() 
        {
            _backNormal = _theme.GetImage(_theme.AvailableElement.MergeHodlerImage);

            _backTracking = _theme.GetImage(_theme.AvailableElement.MergeHodlerImageHover); 

            _backPush = _theme.GetImage(_theme.AvailableElement.MergeHodlerImagePush); 

        }

        // <summary>
        // 完全应用模式下 Full主题
        // </summary>
        private void UpdateFullTheme()
        { 
            _backNormal = _theme.GetImage(_theme.AvailableElement.FullHodlerImage);

            _backTracking = _theme.GetImage(_theme.AvailableElement.FullHodlerImageHover); 

            _backPush = _theme.GetImage(_theme.AvailableElement.FullHodlerImagePush); 
        } 
         
        // <summary>
        // 无限制模式下的ImageHolder主题
        // </summary>
        private void UpdateApartTheme() 
        {
            _backNormal = _theme.GetImage(_theme.AvailableElement.ApartHodlerImage);

            _backTracking = _theme.GetImage(_theme.AvailableElement.ApartHodlerImageHover); 

            _backPush = _theme.GetImage(_theme.AvailableElement.ApartHodlerImagePush); 
        }
    
        /// <summary>
        /// Assigning these overrides the theme images only until the next UpdateSchema or SetState,
        /// which overwrite all three.
        /// </summary>
        public Image BackNormal
        {
            get { return _backNormal; }
            set { _backNormal = value; }
        }
        public Image BackTracking
        {
            get { return _backTracking; }
            set { _backTracking = value; }
        }
        public Image BackPush
        {
            get { return _backPush; }
            set { _backPush = value; }
        }

        private void DrawHolder(Graphics g, Image backImage) 
        {
            // Draws at the holder's X and Y at the image's natural size, not scaled to the
            // holder's Width.
            g.DrawImage(backImage, X, Y, backImage.Width, backImage.Height); 
        }

    
        
        /// <summary>
        /// AppType 类型
        /// </summary>
        internal AppType ImageAppType
        {
            // Setting the mode neither reloads images nor repaints; the new mode shows after the
            // next UpdateSchema, and SetState toggles starting from it.
            get { return _type; }
            set { _type = value; } 
        }

    }



}
