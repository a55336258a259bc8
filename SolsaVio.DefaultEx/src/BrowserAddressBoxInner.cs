using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// The control inside BrowserAddressBox (theme type "address-box"): the page icon, the address
    /// text box over the history drop-down list, the drop-down button, and the refresh/stop
    /// buttons. The refresh button turns into a navigate button while the user edits the address.
    /// Parts sit at the theme rectangles, drawn for a box of the type element's width: when the
    /// box is wider or narrower, parts on the right keep their distance from the right edge and
    /// the text box and list stretch.
    /// </summary>
    internal class BrowserAddressBoxInner : UserControl, IThemedControl
    {
        private ThemeAdapter<AddressBoxTheme> _theme;

        private Label _lblIcon;
        private TextBox _addrTextbox;
        private ComboBox _addrList;
        private ElvavelHoverableLabel _dropDown;
        private ElvavelHoverableLabel _refresh;
        private ElvavelHoverableLabel _stop;

        private Image _bgImageL, _bgImageM, _bgImageR, _sepImage;
        private Image _refreshImage, _refreshImageH, _refreshImageP;
        private Image _navigateImage, _navigateImageH, _navigateImageP;
        private Rectangle _sepRect = Rectangle.Empty;
        private Control[] _parts;
        private Rectangle[] _partRects;
        private Size _themeSize;
        private int _designWidth;

        private bool _isDroppingDown;
        private bool _editing;

        public event EventHandler RefreshClicked;
        public event EventHandler StopClicked;
        public event EventHandler NavigateClicked;
        public event EventHandler AddressBoxDropDown;

        public BrowserAddressBoxInner()
        {
            _theme = new ThemeAdapter<AddressBoxTheme>("address-box");

            _addrList = new ComboBox();
            _addrList.DropDownStyle = ComboBoxStyle.DropDownList;
            _addrList.TabStop = false;
            _addrList.DropDown += new EventHandler(OnAddrListDropDown);
            _addrList.DropDownClosed += new EventHandler(OnAddrListDropDownClosed);
            _addrList.SelectionChangeCommitted += new EventHandler(OnAddrListSelectionChangeCommitted);

            _addrTextbox = new TextBox();
            _addrTextbox.BorderStyle = BorderStyle.None;
            _addrTextbox.TextChanged += new EventHandler(OnAddrTextboxTextChanged);

            _lblIcon = new Label();
            _lblIcon.BackColor = Color.Transparent;
            _lblIcon.ImageAlign = ContentAlignment.MiddleCenter;

            _dropDown = new ElvavelHoverableLabel("address-box-drop-down");
            _dropDown.Click += new EventHandler(OnDropDownClick);
            _refresh = new ElvavelHoverableLabel("address-box-refresh");
            _refresh.Click += new EventHandler(OnRefreshClick);
            _stop = new ElvavelHoverableLabel("address-box-stop");
            _stop.Click += new EventHandler(OnStopClick);

            // The first control added is on top: the text box and buttons cover the list.
            Controls.Add(_lblIcon);
            Controls.Add(_addrTextbox);
            Controls.Add(_dropDown);
            Controls.Add(_refresh);
            Controls.Add(_stop);
            Controls.Add(_addrList);

            // Parts sit at theme pixels; a font from the theme must not rescale them.
            AutoScaleMode = AutoScaleMode.None;
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public ComboBox AddrList
        {
            get { return _addrList; }
        }

        public TextBox AddrTextbox
        {
            get { return _addrTextbox; }
        }

        public Label LblIcon
        {
            get { return _lblIcon; }
        }

        /// <summary>
        /// True while the history list is open.
        /// </summary>
        public bool IsDroppingDown
        {
            get { return _isDroppingDown; }
        }

        #region IThemedControl

        public string LayoutPath
        {
            get { return _theme.LayoutPath; }
        }

        /// <summary>
        /// Takes the box's bounds from the theme, then places the parts at their rectangles, the
        /// object's rectangle winning over the type's when set.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            SuspendLayout();
            _theme.SetTheme(theme, parent, this);
            AddressBoxTheme e = _theme.AvailableElement;
            AddressBoxTheme o = _theme.ShouldMergeTheme ? _theme.ObjElement : e;

            _themeSize = Size;
            // The part rectangles are drawn for a box of the type's width.
            _designWidth = e.Rect.Width;
            _parts = new Control[] { _lblIcon, _addrTextbox, _addrList, _dropDown, _refresh, _stop };
            _partRects = new Rectangle[] { Pick(o.IconRect, e.IconRect), Pick(o.TextboxRect, e.TextboxRect),
                Pick(o.ComboBoxRect, e.ComboBoxRect), Pick(o.DropDownRect, e.DropDownRect),
                Pick(o.RefreshRect, e.RefreshRect), Pick(o.StopRect, e.StopRect) };
            _sepRect = Pick(o.SepRect, e.SepRect);
            PlaceParts();
            int itemHeight = Pick(o.DropdownItemHeight, e.DropdownItemHeight);
            if (itemHeight > 0)
                _addrList.ItemHeight = itemHeight;

            UpdateSchema();
            ResumeLayout(false);
            PerformLayout();
        }

        public void UpdateSchema()
        {
            _theme.UpdateSchema(this);
            AddressBoxTheme e = _theme.AvailableElement;
            AddressBoxTheme o = _theme.ShouldMergeTheme ? _theme.ObjElement : e;

            _bgImageL = _theme.GetImage(Pick(o.BgImageL, e.BgImageL));
            _bgImageM = _theme.GetImage(Pick(o.BgImageM, e.BgImageM));
            _bgImageR = _theme.GetImage(Pick(o.BgImageR, e.BgImageR));
            _sepImage = _theme.GetImage(Pick(o.SepImg, e.SepImg));
            _refreshImage = _theme.GetImage(Pick(o.RefreshImage, e.RefreshImage));
            _refreshImageH = _theme.GetImage(Pick(o.RefreshImageHover, e.RefreshImageHover));
            _refreshImageP = _theme.GetImage(Pick(o.RefreshImagePush, e.RefreshImagePush));
            _navigateImage = _theme.GetImage(Pick(o.NavigateImage, e.NavigateImage));
            _navigateImageH = _theme.GetImage(Pick(o.NavigateImageHover, e.NavigateImageHover));
            _navigateImageP = _theme.GetImage(Pick(o.NavigateImagePush, e.NavigateImagePush));
            SetImages(_dropDown, _theme.GetImage(Pick(o.DropDownImage, e.DropDownImage)),
                _theme.GetImage(Pick(o.DropDownImageHover, e.DropDownImageHover)),
                _theme.GetImage(Pick(o.DropDownImagePush, e.DropDownImagePush)));
            SetImages(_stop, _theme.GetImage(Pick(o.StopImage, e.StopImage)),
                _theme.GetImage(Pick(o.StopImageHover, e.StopImageHover)),
                _theme.GetImage(Pick(o.StopImagePush, e.StopImagePush)));
            UpdateRefreshButton();

            if (_lblIcon.Image == null)
                _lblIcon.Image = _theme.GetImage(Pick(o.DefaultIcon, e.DefaultIcon));
            _addrTextbox.Font = Font;
            _addrTextbox.BackColor = BackColor;
            _addrTextbox.ForeColor = ForeColor;
            Invalidate();
        }

        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_bgImageL != null && _bgImageM != null && _bgImageR != null)
                UIPaintHelper.DrawRect(e.Graphics, ClientRectangle, e.ClipRectangle, _bgImageL, _bgImageM, _bgImageR);
            if (_sepImage != null && _sepRect != Rectangle.Empty)
            {
                Rectangle r = _sepRect;
                r.X += Width - _designWidth;
                e.Graphics.DrawImage(_sepImage, r);
            }
        }

        private static Rectangle Pick(Rectangle objValue, Rectangle typeValue)
        {
            return objValue != Rectangle.Empty ? objValue : typeValue;
        }

        private static ushort Pick(ushort objValue, ushort typeValue)
        {
            return objValue != 0 ? objValue : typeValue;
        }

        private static int Pick(int objValue, int typeValue)
        {
            return objValue != 0 ? objValue : typeValue;
        }

        /// <summary>
        /// The tool strip hosting the box sizes it to this: its theme size, once themed.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            if (_parts == null)
                return base.GetPreferredSize(proposedSize);
            return _themeSize;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            PlaceParts();
        }

        /// <summary>
        /// The text box and the list (the parts starting left of the middle and reaching past it)
        /// stretch with the box, parts right of the middle move with its right edge.
        /// </summary>
        private void PlaceParts()
        {
            if (_parts == null)
                return;
            int grow = Width - _designWidth;
            for (int i = 0; i < _parts.Length; i++)
            {
                Rectangle r = _partRects[i];
                _parts[i].Visible = r != Rectangle.Empty;
                if (r.X > _designWidth / 2)
                    r.X += grow;
                else if (r.Right > _designWidth / 2)
                    r.Width += grow;
                _parts[i].Bounds = r;
            }
            Invalidate();
        }

        private static void SetImages(ElvavelHoverableLabel button, Image normal, Image hover, Image push)
        {
            button.ImageNormal = normal;
            button.ImageHover = hover;
            button.ImagePush = push;
            button.Image = normal;
        }

        private void UpdateRefreshButton()
        {
            if (_editing)
                SetImages(_refresh, _navigateImage, _navigateImageH, _navigateImageP);
            else
                SetImages(_refresh, _refreshImage, _refreshImageH, _refreshImageP);
        }

        /// <summary>
        /// Typing in the box makes the refresh button a navigate button; text set by the program
        /// (the page's address) turns it back.
        /// </summary>
        private void OnAddrTextboxTextChanged(object sender, EventArgs e)
        {
            bool editing = _addrTextbox.Focused;
            if (editing == _editing)
                return;
            _editing = editing;
            UpdateRefreshButton();
        }

        private void OnRefreshClick(object sender, EventArgs e)
        {
            if (_editing)
            {
                if (NavigateClicked != null)
                    NavigateClicked(this, e);
                _editing = false;
                UpdateRefreshButton();
            }
            else if (RefreshClicked != null)
            {
                RefreshClicked(this, e);
            }
        }

        private void OnStopClick(object sender, EventArgs e)
        {
            if (StopClicked != null)
                StopClicked(this, e);
        }

        /// <summary>
        /// The owner fills the list on AddressBoxDropDown, then the list opens.
        /// </summary>
        private void OnDropDownClick(object sender, EventArgs e)
        {
            if (AddressBoxDropDown != null)
                AddressBoxDropDown(_addrList, e);
            if (_addrList.Items.Count > 0)
                _addrList.DroppedDown = true;
        }

        private void OnAddrListDropDown(object sender, EventArgs e)
        {
            _isDroppingDown = true;
        }

        private void OnAddrListDropDownClosed(object sender, EventArgs e)
        {
            _isDroppingDown = false;
        }

        private void OnAddrListSelectionChangeCommitted(object sender, EventArgs e)
        {
            AddressItem item = _addrList.SelectedItem as AddressItem;
            if (item == null)
                return;
            _addrTextbox.Text = item.Address;
            if (item.Image != null)
                _lblIcon.Image = item.Image;
        }
    }
}
