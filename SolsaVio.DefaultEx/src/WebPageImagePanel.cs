/*
 * Shows WebPageItem thumbnails as ElvavelWebImage tiles in a scrolling grid. AddWebPageItem places
 * each new tile at the next grid cell, taken from the child count. A size change works out a
 * column count and a tile size, then AdjustWebImages moves every tile again. Tile clicks are
 * passed on as the panel's OpenClicked, CloseClicked and PopupContextMenu events, and the popup
 * carries the tile's index in _controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Scrolling panel that lays out ElvavelWebImage thumbnails in a fixed-size grid. _controls
    /// and Controls are kept in the same order, so one index addresses the same thumbnail in both
    /// lists.
    /// </summary>
    class WebPageImagePanel : Panel
    {
        /// <summary>
        /// Grid spacing in pixels between columns and rows; each step is a tile's size plus this
        /// padding.
        /// </summary>
        private int _cellPaddingX = 15;
        private int _cellPaddingY = 5;
        /// <summary>
        /// 0 means no column fits, and then tiles are neither placed on the grid nor moved by
        /// AdjustWebImages.
        /// </summary>
        private int _columnCount = 3;
        private int _itemWidth = 180;
        private int _itemHeight = 135;
        private int _itemWidthMin = 140;
        private int _itemWidthMax = 280;

        /// <summary>
        /// Height-to-width ratio of a tile: width 280 at 0.75 gives height 210.
        /// </summary>
        private float _rate = 0.75f;

        /// <summary>
        /// Mirrors Controls in order, so one index names the same tile in both lists.
        /// </summary>
        private List<ElvavelWebImage> _controls = new List<ElvavelWebImage>();

        private Color _borderColor = Color.Blue;
        private Color _borderHoverColor = Color.Blue;

        private Image _imgClose = null;
        private Image _imgCloseH = null;
        private Image _imgCloseP = null;

        /// <summary>
        /// The child most recently added to Controls, set by OnControlAdded.
        /// </summary>
        private Control _lastControl = null;

        public WebPageImagePanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Location of the most recently added child, or the origin when none has been added.
        /// </summary>
        public Point LastPoint
        {
            get
            {
                if (_lastControl != null)
                    return _lastControl.Location;

                return new Point(0, 0);
            }
        }

        public Image ImgClose
        {
            get { return _imgClose; }
            set { _imgClose = value; }
        }

        public Image ImgCloseH
        {
            get { return _imgCloseH; }
            set { _imgCloseH = value; }
        }
        public Image ImgCloseP
        {
            get { return _imgCloseP; }
            set { _imgCloseP = value; }
        }

        public int ItemWidthMin 
        {
            get { return _itemWidthMin; }
            set { _itemWidthMin = value; }
        }

        public int ItemWidthMax
        {
            get { return _itemWidthMax; }
            set { _itemWidthMax = value; }
        }

        public float ItemRate
        {
            get { return _rate; }
            set { _rate = value; }
        }

        /// <summary>
        /// The cell is worked out from the child count before the new tile is added. Example with 3
        /// columns and 4 tiles: row 1, column 1, so the tile goes at (180+15, 135+5) = (195, 140)
        /// with the default sizes.
        /// </summary>
        public void AddWebPageItem(WebPageItem item)
        {
            Point p = new Point();
            if (_columnCount > 0)
            {
                int c = this.Controls.Count;
                int row = c / _columnCount;
                int column = c % _columnCount;

                p.Y = row * (_itemHeight + _cellPaddingY);
                p.X = column * (_itemWidth + _cellPaddingX);
            }

            ElvavelWebImage fwp = new ElvavelWebImage(item);
            _controls.Add(fwp);
            // AutoScrollPosition is zero or negative while scrolled, so the offset turns grid
            // coordinates into the current client coordinates.
            p.Offset(this.AutoScrollPosition);
            fwp.Location = p;

            // Setting minimum, maximum and size to the same value fixes the tile's size.
            fwp.MaximumSize = fwp.MinimumSize = fwp.Size = new Size(_itemWidth, _itemHeight);

            fwp.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            fwp.ItemBorderHoverColor = _borderHoverColor;
            fwp.BorderColor = _borderColor;

            fwp.ImgClose = _imgClose;
            fwp.ImgCloseH = _imgCloseH;
            fwp.ImgCloseP = _imgCloseP;

            fwp.CloseClicked += OnWebPageIamgeCloseClicked;
            fwp.OpenClicked += OnWebPageIamgeOpenClicked;

            fwp.MouseClick += OnWebPageImageMouseClick;

            // Adding to Controls comes after _controls, so both lists keep the same order and
            // OnControlAdded records this tile.
            this.Controls.Add(fwp);
        }

        private void TestAddBtn( int x, int y )
        {
            Button btn1 = new Button();
            btn1.Location = new Point(x, y);
            btn1.Name = btn1.Text = string.Format("Test{0}{1}", x, y); 

            this.Controls.Add(btn1);
        }

        /// <summary>
        /// Removes at the same index from both lists, then lays out the remaining tiles again; an
        /// index outside the range throws.
        /// </summary>
        public void RemoveWebPageItem(int index)
        {
            _controls.RemoveAt(index);
            this.Controls.RemoveAt(index);

            AdjustWebImages();
        }

        public void RemoveAllWebPageItem()
        {
            _controls.Clear();
            this.Controls.Clear();

            AdjustWebImages();
        }

        public event EventHandler<WebPageMicroImageEventArgs> CloseClicked;

        public event EventHandler<WebPageMicroImageEventArgs> OpenClicked;

        public event EventHandler<MainTabPageContextMenuEventArgs> PopupContextMenu;

        public Color ItemBorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                _borderColor = value;
            }
        }

        public Color ItemBorderHoverColor
        {
            get
            {
                return _borderHoverColor;
            }
            set
            {
                _borderHoverColor = value;
            }
        }

        //override BaseClass

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _imgClose = null;    
                _imgCloseH = null;   
                _imgCloseP = null;   
            }

            base.Dispose(disposing);
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
        }

        /// <summary>
        /// Works out the columns and tile size for the new width first, then lays out the tiles
        /// with those values.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            ResizeWebPageImage();
            AdjustWebImages();
        }

        /// <summary>
        /// The parent must be a ElvavelMicroimage. Any other parent makes this cast throw whenever
        /// focus leaves the panel.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            ((ElvavelMicroimage)Parent).OnLostAllFocus(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Invalidate followed by Update repaints at once when the panel gets focus.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            Invalidate();
            Update();
        }

        //
        //local
        //

        void InitializeComponent()
        {
            AutoScroll = true;
            Text = "WebPageImagePanel1";
            Name = "WebPageImagePanel1";
            Size = new System.Drawing.Size(150, 150);
            //
            base.MouseClick += new MouseEventHandler(OnMouseClick);
            base.ControlAdded += new ControlEventHandler(OnControlAdded);
        }

        /// <summary>
        /// Fires for any child added to Controls, not only for tiles.
        /// </summary>
        private void OnControlAdded(object sender, ControlEventArgs e)
        {
            _lastControl = e.Control;
        }

        /// <summary>
        /// Clicking an empty area gives the panel focus, so OnGotFocus repaints it and losing focus
        /// later reaches OnLostFocus.
        /// </summary>
        private void OnMouseClick(object sender, MouseEventArgs e)
        {
            Focus();
        }

        /// <summary>
        /// Columns are Width / (_itemWidthMax + padding). If none fits, smaller widths are tried,
        /// down to _itemWidthMin + padding. Example: Width 600 gives 600/295 = 2 columns. Width 200
        /// gives 0, and the loop finds 1 at w = 200. Width 100 leaves 0 columns. The tile width is
        /// then set to _itemWidthMax in every case.
        /// </summary>
        private void ResizeWebPageImage()
        {
            int itemTotalWidthMax = _itemWidthMax + _cellPaddingX;
            int itemTotalWidthMin = _itemWidthMin + _cellPaddingX;
            int column = this.Width / itemTotalWidthMax;
            int w = itemTotalWidthMax - 1;

            if (column == 0)
            {
                for (; w >= itemTotalWidthMin; w--)
                {
                    column = this.Width / w;
                    if (column > 0)
                        break;
                }
            }

            _columnCount = column;
            _itemWidth = itemTotalWidthMax - _cellPaddingX;
            _itemHeight = (int)(_itemWidth * _rate);
        }

        /// <summary>
        /// Lays out every child again in row-major order from the origin. It does nothing when the
        /// panel is empty or has no columns. Every child must be a ElvavelWebImage, or the cast
        /// below throws.
        /// </summary>
        public void AdjustWebImages()
        {
            if (this.Controls.Count <= 0)
                return;

            if (_columnCount == 0)
                return;


            int r = 0; // row
            int c = 0; // column
            int left = 0;
            int top = 0;
            int wstep = _itemWidth + _cellPaddingX;
            int hstep = _itemHeight + _cellPaddingY;
            // Walks the children in Controls order, so a tile's index sets its cell: with 3
            // columns, index 4 is at column 1, row 1.
            for (int i = 0; i < this.Controls.Count; i++)
            {
                left = wstep * c;
                top = hstep * r;

                ElvavelWebImage item = (ElvavelWebImage)this.Controls[i];
                item.Location = new Point(left + this.AutoScrollPosition.X, top + this.AutoScrollPosition.Y);
                item.MinimumSize = item.MaximumSize = item.Size = new Size(_itemWidth, _itemHeight);

                c++;
                // When the last column is filled, the layout moves on to the first column of the
                // next row.
                if (c == _columnCount)
                {
                    left = 0;
                    top = 0;
                    c = 0;
                    r++;
                }
            }
        }


        private bool CalcColumn(ref int column, ref int w, int wMax, int wMin)
        {
            column = column - 1;

            if (column == 0)
                return true;

            int width = this.Width / column;
            if (width <= wMax && width >= wMin)
            {
                w = width;
                return true;
            }

            return CalcColumn(ref column, ref w, wMax, wMin);
        }

        private void OnWebPageIamgeOpenClicked(object sender, WebPageMicroImageEventArgs e)
        {
            if (OpenClicked != null)
            {
                OpenClicked(this, e);
            }
        }

        /// <summary>
        /// Lays out the tiles again before passing the event on, with the panel as the sender.
        /// </summary>
        private void OnWebPageIamgeCloseClicked(object sender, WebPageMicroImageEventArgs e)
        {
            AdjustWebImages();

            if (CloseClicked != null)
            {
                CloseClicked(this, e);
            }

        }

        /// <summary>
        /// Only clicks that include the right button raise PopupContextMenu; the tile stays the
        /// sender and its index comes from _controls.
        /// </summary>
        private void OnWebPageImageMouseClick(object sender, MouseEventArgs e)
        {
            if ((e.Button & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right)
            {
                int index = _controls.IndexOf(sender as ElvavelWebImage);
                // IndexOf returns -1 when the sender is not in the list, and then no event is
                // raised.
                if (index >= _controls.Count || index < 0)
                    return;

                if (PopupContextMenu != null)
                {
                    PopupContextMenu(sender, new MainTabPageContextMenuEventArgs(index, e.Location));
                }
            }
        }
    }
}
