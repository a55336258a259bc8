/*
 * Customizes how a ToolStrip and its drop-downs are painted, passing most rendering steps straight
 * to ToolStripRenderer and changing only a few. Item text takes the strip's ForeColor, and check
 * images get a dark outline. Enabled items that are selected or pressed get ItemBgImage, outlined
 * with the MenuItemBgLineColor pen. The strip background is replaced by a one-pixel frame plus a
 * line through each visible separator. Both properties are read in OnRenderMenuItemBackground, so
 * they need values before an item is first highlighted.
 */
using System.Windows.Forms;
using System.Drawing;

 namespace SolsaVio.DefaultEx
{
    public class ContextMenuRenderer : ToolStripRenderer
    {
        /// <summary>
        /// Pen that outlines the highlight rectangle in OnRenderMenuItemBackground; it is a Pen
        /// rather than a color, so its width and dash style also apply to that outline.
        /// </summary>
        public Pen MenuItemBgLineColor
        {
            get { return this._menuItemBgLineColor; }
            set { this._menuItemBgLineColor = value; }
        }

        /// <summary>
        /// Image stretched over the highlight rectangle of an enabled menu item that is selected or
        /// pressed.
        /// </summary>
        public Image ItemBgImage
        {
            get { return this._itemBgImage; }
            set { this._itemBgImage = value; }
        }
        private Image _itemBgImage;
        private Pen _menuItemBgLineColor;
        
        // Methods
        public ContextMenuRenderer()
        {
            
        }

        
        // Overrides
        protected override void Initialize(ToolStrip toolStrip)
        {
          
            base.Initialize(toolStrip);
        }

        protected override void InitializeContentPanel(ToolStripContentPanel contentPanel)
        {
             
            base.InitializeContentPanel(contentPanel);
        }

        protected override void InitializeItem(ToolStripItem item)
        {
         
            base.InitializeItem(item);
        }

        protected override void InitializePanel(ToolStripPanel toolStripPanel)
        {
           
            base.InitializePanel(toolStripPanel);
        }


        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            base.OnRenderArrow(e);
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderButtonBackground(e);
        }

        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderDropDownButtonBackground(e);
        }

        protected override void OnRenderGrip(ToolStripGripRenderEventArgs e)
        {
            base.OnRenderGrip(e);
        }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            base.OnRenderImageMargin(e);
        }

        protected override void OnRenderItemBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderItemBackground(e);
         
        }

        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            // The base renderer draws the check first, then a ControlDark rectangle is drawn
            // around the image rectangle so the frame lies on top of it.
            base.OnRenderItemCheck(e);
            Rectangle rectangle = e.ImageRectangle;
            e.Graphics.DrawRectangle(SystemPens.ControlDark, e.ImageRectangle);

        }

        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {

            base.OnRenderItemImage(e);
            
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            // Overwriting TextColor before calling the base replaces the color supplied in the
            // event args, so every item's text is drawn in the owning strip's ForeColor.
            e.TextColor = e.ToolStrip.ForeColor;
            e.Graphics.MeasureString(e.Text, e.TextFont);
            base.OnRenderItemText(e);
        }

        protected override void OnRenderLabelBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderLabelBackground(e);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            // Disabled items get no background at all, not even a highlight.
            if (!e.Item.Enabled)
            {
                return;
            }
            // Inset 2 pixels on each side and one pixel short of the bottom, because the
            // DrawRectangle outline spans Width+1 by Height+1 pixels; for a 120 by 22 item this
            // gives (2, 0, 116, 21), whose outline stays within x 2..118 and y 0..21.
            Rectangle bgRectangle = new Rectangle(2, 0, e.Item.Width - 4, e.Item.Height - 1);
            // Only the highlighted state is painted; the base method is never called here, so
            // items that are neither selected nor pressed show no background of their own.
            if (e.Item.Selected || e.Item.Pressed)
            {
               e.Graphics.DrawImage(_itemBgImage, bgRectangle);
               e.Graphics.DrawRectangle(_menuItemBgLineColor, bgRectangle);

            }
        }

        protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderOverflowButtonBackground(e);
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            base.OnRenderSeparator(e);
        }

        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderSplitButtonBackground(e);
        }

        protected override void OnRenderStatusStripSizingGrip(ToolStripRenderEventArgs e)
        {
            base.OnRenderStatusStripSizingGrip(e);
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            // The base method is not called, so the strip gets no fill here, only the frame and
            // the separator lines drawn below.
            Rectangle rectangle = e.ToolStrip.ClientRectangle;
            // DrawRectangle covers Width+1 by Height+1 pixels, so shrinking by one keeps the frame
            // inside the client area: a 100 by 50 strip gets a frame running from (0,0) to
            // (99,49).
            rectangle.Width -= 1;
            rectangle.Height -= 1;
            e.Graphics.DrawRectangle(SystemPens.ControlDark, rectangle);
            

            // Each visible separator gets a horizontal ControlDark line at its vertical midpoint,
            // inset 2 pixels from both ends; bounds with Top 40 and Bottom 46 give y = 43. This
            // happens apart from whatever OnRenderSeparator draws for the same item.
            foreach (ToolStripItem item in e.ToolStrip.Items)
            {
                if ((item is ToolStripSeparator) && item.Visible)
                {
                    int y = (item.Bounds.Top + item.Bounds.Bottom) / 2;
                    e.Graphics.DrawLine(SystemPens.ControlDark, new Point(item.Bounds.Left + 2, y), new Point(item.Bounds.Right - 2, y));
                }
            } 

             
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            if ((e.ToolStrip is MenuStrip))
            {
                base.OnRenderToolStripBorder(e);
            }
            else
            { 
                base.OnRenderToolStripBorder(e);
            }
        }

        protected override void OnRenderToolStripContentPanelBackground(ToolStripContentPanelRenderEventArgs e)
        {
            base.OnRenderToolStripContentPanelBackground(e);
        }

        protected override void OnRenderToolStripPanelBackground(ToolStripPanelRenderEventArgs e)
        {
            base.OnRenderToolStripPanelBackground(e);
        }

        protected override void OnRenderToolStripStatusLabelBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderToolStripStatusLabelBackground(e);
        }

       
    }
}
