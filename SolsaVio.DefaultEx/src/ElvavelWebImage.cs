/*
 * Shows one web page as a thumbnail card: a title label, a close button, a page icon and a preview
 * image, plus a border drawn while the pointer is over the card. The constructor copies the title,
 * close image and tooltips from a WebPageItem into the child labels. OnPaint reads the icon and
 * preview from the same item on every repaint. Hover and leave events from the card and both
 * labels set or clear one shared flag, and each change forces a repaint. A mouse down on the card
 * or title raises OpenClicked, and a click on the close button raises CloseClicked; both pass the
 * card's position among its parent's controls. The IControl members pass straight through to the
 * inherited Control members.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace SolsaVio.DefaultEx
{
    internal class ElvavelWebImage : System.Windows.Forms.UserControl, IControl
    {
        /// <summary>
        /// Owns the two tooltips created in InitializeComponent and disposes them in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        //尺寸与边框
        private Color _borderColor = Color.Blue;

        /// <summary>
        /// Pen colour for the outer border, which OnPaint draws only while the hover flag is set.
        /// </summary>
        private Color _borderHoverColor = Color.Blue;

        private System.Windows.Forms.Label _labWebPageTitle;
        private ElvavelHoverableLabel _labClose;
        private System.Windows.Forms.ToolTip _toolTipClose;
        private System.Windows.Forms.ToolTip _toolTipTitle;
        /// <summary>
        /// Supplies the icon and preview image on every repaint. The constructor dereferences the
        /// item, so it must be non-null at construction.
        /// </summary>
        private WebPageItem _webPageItem;

        public ElvavelWebImage(WebPageItem webPageItem)
        {
            // Must run first, because it creates the labels and tooltips that the following lines
            // fill in.
            InitializeComponent();

            _webPageItem = webPageItem;

            _labWebPageTitle.Text = webPageItem.Title;
            _labClose.Image = webPageItem.CloseImg;

            _toolTipClose.SetToolTip(_labClose, webPageItem.CloseToolTip);
            _toolTipTitle.SetToolTip(_labWebPageTitle, webPageItem.TitleToolTip);

            // Hover and leave are wired on the card and on both labels. A hover over any part sets
            // the shared flag, and a leave from any part clears it, so moving between parts can
            // turn it off and on again.
            _labWebPageTitle.MouseHover += OnWebImageMouseHover;
            _labClose.MouseHover += OnWebImageMouseHover;
            MouseHover += OnWebImageMouseHover;

            MouseLeave += OnWebImageMouseLeave;
            _labWebPageTitle.MouseLeave += OnWebImageMouseLeave;
            _labClose.MouseLeave += OnWebImageMouseLeave;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The close button's images are detached here but not disposed, because they come from
            // the WebPageItem or from the ImgClose setters.
            if (disposing)
            {
                _labClose.Image = null;
                _labClose.ImageNormal = null;
                _labClose.ImageHover = null;
                _labClose.ImagePush = null;
            }
            // Disposing the container also disposes both tooltips created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The base call disposes the child labels held in Controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 260x260 card. The title starts at (37,17), just right of the 16px icon that
        /// OnPaint draws at (19,14), and the 16x16 close button sits at (227,14). Anchors stretch
        /// the title and keep the close button at the right edge on resize. The card and the title
        /// both route MouseDown to OnOpenWebPageMouseDown, and the close label routes Click to
        /// OnClose_Click.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _labWebPageTitle = new System.Windows.Forms.Label();
            _labClose = new ElvavelHoverableLabel("lab-close");
            _toolTipClose = new System.Windows.Forms.ToolTip(components);
            _toolTipTitle = new System.Windows.Forms.ToolTip(components);
            this.SuspendLayout();
            //
            // _labWebPageTitle
            //
            this._labWebPageTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                                 | System.Windows.Forms.AnchorStyles.Right)));
            this._labWebPageTitle.AutoEllipsis = true;
            this._labWebPageTitle.Location = new System.Drawing.Point(37, 17);
            this._labWebPageTitle.Name = "_labWebPageTitle";
            this._labWebPageTitle.Size = new System.Drawing.Size(186, 12);
            this._labWebPageTitle.TabIndex = 2;
            this._labWebPageTitle.Text = "WebPage Title";
            this._labWebPageTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._labWebPageTitle.MouseDown += OnOpenWebPageMouseDown;
            //
            // _labClose
            //
            this._labClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._labClose.Location = new System.Drawing.Point(227, 14);
            this._labClose.Name = "_labClose";
            this._labClose.Size = new System.Drawing.Size(16, 16);
            this._labClose.TabIndex = 3;
            this._labClose.Click += OnClose_Click;
            //
            // ElvavelWebImage
            //
            this.Controls.Add(_labClose);
            this.Controls.Add(_labWebPageTitle);
            this.Name = "ElvavelWebImage";
            this.Size = new System.Drawing.Size(260, 260);
            this.MouseDown += OnOpenWebPageMouseDown;
            this.ResumeLayout(false);
        }

        #region 对外属性

        /// <summary>
        /// 缩略图正常状态的边框色
        /// </summary>
        public Color BorderColor
        {
            get { return _borderColor; }
            // The setter does not invalidate, so a new colour shows only at the next repaint.
            set { _borderColor = value; }
        }

        /// <summary>
        /// 缩略图悬停状态的边框色
        /// </summary>
        public Color ItemBorderHoverColor
        {
            get { return _borderHoverColor; }
            // Like BorderColor, a change appears only when the card next repaints.
            set { _borderHoverColor = value; }
        }

        /// <summary>
        /// 关闭按钮正常状态的皮肤
        /// </summary>
        public Image ImgClose
        {
            // Sets both the image shown now and the normal-state image of the close button in one
            // assignment.
            set { _labClose.Image = _labClose.ImageNormal = value; }
        }

        /// <summary>
        /// 关闭按钮悬停状态的皮肤
        /// </summary>
        public Image ImgCloseH
        {
            // Sets only the hover-state image; the current image is left unchanged.
            set { _labClose.ImageHover = value; }
        }

        /// <summary>
        /// 关闭按钮按下状态的皮肤
        /// </summary>
        public Image ImgCloseP
        {
            set { _labClose.ImagePush = value; }
        }

        /// <summary>
        /// 缩略图关联的网页信息
        /// </summary>
        public WebPageItem WebPageItem
        {
            get { return _webPageItem; }
            // Replacing the item does not update the title text, close image or tooltips set in
            // the constructor. Only the icon and preview drawn by OnPaint follow the new item, and
            // only at the next repaint.
            set { _webPageItem = value; }
        }

        #endregion

        // 缩略图区/关闭按钮被悬停
        private bool _bMovseOver;

        #region 事件定义

        /// <summary>
        /// Raised by OnClose_Click with this card's index in its parent's Controls.
        /// </summary>
        public event EventHandler<WebPageMicroImageEventArgs> CloseClicked;

        /// <summary>
        /// Raised by OnOpenWebPageMouseDown on a left-button press over the card or the title.
        /// </summary>
        public event EventHandler<WebPageMicroImageEventArgs> OpenClicked;

        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            // Any exception while painting, including one from a null item, is written to Trace
            // and swallowed. Whatever was drawn before the failure stays on screen.
            try
            {
                base.OnPaint(e);
                //绘制图标
                if (_webPageItem.WebPageIcon != null)
                {
                    // Draws a 16x16 icon left of the title label, scaled to fit whatever the
                    // image's own size is.
                    Rectangle rectTarget = new Rectangle(19, 14, 16, 16);
                    e.Graphics.DrawImage(_webPageItem.WebPageIcon, rectTarget);
                }

                //绘制缩略图
                if (_webPageItem.WebPageImage != null)
                {
                    // The default target leaves 19px on the left and right and spans from y=34 to
                    // 19px above the bottom. For a 260x260 card this gives 222x207 at (19,34).
                    Rectangle targetRect = new Rectangle(19, 34, this.Width - 38, this.Height - 53);
                    // If the space below the top offset is taller than the image, the image keeps
                    // its natural height and is centred vertically; otherwise it is stretched to
                    // the default target. For example, with a height of 260 the space is 212; a
                    // 100px-high image gets an offset of (212-100)/2=56 and is drawn at y=90,
                    // 100px high. Its width is always Width-38, so it may still be stretched
                    // horizontally.
                    int imgHeight = this.Height - 48;
                    if (imgHeight > _webPageItem.WebPageImage.Size.Height)
                    {
                        imgHeight = (imgHeight - _webPageItem.WebPageImage.Size.Height)/2;
                        targetRect.Location = new Point(19, 34 + imgHeight);
                        targetRect.Size = new Size(Width - 38, _webPageItem.WebPageImage.Size.Height);
                    }

                    e.Graphics.DrawImage(_webPageItem.WebPageImage, targetRect);
                    // The thumbnail frame is drawn after the image so it stays on top, and it uses
                    // the same rectangle the image was drawn into.
                    using (Pen pen = new Pen(_borderColor))
                    {
                        e.Graphics.DrawRectangle(pen, targetRect);
                    }
                }

                //绘制边框
                if (_bMovseOver)
                {
                    // DrawRectangle covers width+1 pixels. With x=10 and width Width-21, the right
                    // edge falls at Width-11, leaving a 10px margin on every side.
                    using (Pen pen = new Pen(_borderHoverColor))
                    {
                        e.Graphics.DrawRectangle(pen, 10, 10,
                                                 ClientRectangle.Width - 21, ClientRectangle.Height - 21);
                    }
                }
            }
            catch (Exception ee)
            {
                System.Diagnostics.Trace.WriteLine(ee.ToString());
            }
        }

        /// <summary>
        /// 关闭当前缩略图
        /// </summary>
        private void OnClose_Click(object sender, System.EventArgs e)
        {
            // Raised only when someone is subscribed. The index is read at click time, so it
            // reflects removals of earlier cards. Parent must be set, or the lookup throws.
            if (CloseClicked != null)
            {
                int iIndex = base.Parent.Controls.IndexOf(this);
                CloseClicked(this, new WebPageMicroImageEventArgs(iIndex));
            }
        }

        /// <summary>
        /// 打开缩略图关联的网页
        /// </summary>
        private void OnOpenWebPageMouseDown(object sender, MouseEventArgs e)
        {
            // Tests the left-button bit. The sender is ignored, so a press on the card or on the
            // title reports the same index.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left &&
                OpenClicked != null)
            {
                int iIndex = base.Parent.Controls.IndexOf(this);
                OpenClicked(this, new WebPageMicroImageEventArgs(iIndex));
            }
        }

        private void OnWebImageMouseHover(object sender, System.EventArgs e)
        {
            // The guard skips repeated hover events. Invalidate followed by Update paints the
            // hover border at once instead of waiting for the next idle paint.
            if (!_bMovseOver)
            {
                _bMovseOver = true;
                Invalidate();
                Update();
            }
        }

        private void OnWebImageMouseLeave(object sender, System.EventArgs e)
        {
            // Mirrors the hover handler: the flag is cleared and the card repainted only when the
            // state actually changes.
            if (_bMovseOver)
            {
                _bMovseOver = false;
                Invalidate();
                Update();
            }
        }

        #region 接口实现

        #region IContext

        /// <summary>
        /// Hides the base ContextMenu behind the interface type. The getter returns null when the
        /// attached menu does not implement IContextMenu, and setting a value that is not a
        /// ContextMenu detaches the menu.
        /// </summary>
        public IContextMenu ContextMenu
        {
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as ContextMenu; }
        }

        public IContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as ContextMenuStrip; }
        }

        #endregion

        #region IControl

        /// <summary>
        /// Setting an IControl that is not a Control passes null to base.Parent, which removes the
        /// card from its current parent.
        /// </summary>
        public IControl Parent
        {
            get { return base.Parent as IControl; }
            set { base.Parent = value as Control; }
        }

        public IControl TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }

        /// <summary>
        /// Returns the live child collection, so changes made through this IList change the card's
        /// children.
        /// </summary>
        public IList Controls
        {
            get { return base.Controls; }
        }

        /// <summary>
        /// Gives callers that hold only the interface the concrete control instance.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }

        #region 事件成员

        /// <summary>
        /// Each interface event subscribes the handler directly to the Control event of the same
        /// name, so handlers receive this card as sender.
        /// </summary>
        event EventHandler IControl.BackColorChanged
        {
            add { this.BackColorChanged += value; }
            remove { this.BackColorChanged -= value; }
        }

        event EventHandler IControl.BackgroundImageChanged
        {
            add { this.BackgroundImageChanged += value; }
            remove { this.BackgroundImageChanged -= value; }
        }

        event EventHandler IControl.BackgroundImageLayoutChanged
        {
            add { this.BackgroundImageLayoutChanged += value; }
            remove { this.BackgroundImageLayoutChanged -= value; }
        }

        event EventHandler IControl.Click
        {
            add { this.Click += value; }
            remove { this.Click -= value; }
        }

        event EventHandler IControl.ClientSizeChanged
        {
            add { this.ClientSizeChanged += value; }
            remove { this.ClientSizeChanged -= value; }
        }

        event EventHandler IControl.ContextMenuChanged
        {
            add { this.ContextMenuChanged += value; }
            remove { this.ContextMenuChanged -= value; }
        }

        event EventHandler IControl.CursorChanged
        {
            add { this.CursorChanged += value; }
            remove { this.CursorChanged -= value; }
        }

        event EventHandler IControl.DockChanged
        {
            add { this.DockChanged += value; }
            remove { this.DockChanged -= value; }
        }

        event EventHandler IControl.DoubleClick
        {
            add { this.DoubleClick += value; }
            remove { this.DoubleClick -= value; }
        }

        event DragEventHandler IControl.DragDrop
        {
            add { this.DragDrop += value; }
            remove { this.DragDrop -= value; }
        }

        event DragEventHandler IControl.DragEnter
        {
            add { this.DragEnter += value; }
            remove { this.DragEnter -= value; }
        }

        event EventHandler IControl.DragLeave
        {
            add { this.DragLeave += value; }
            remove { this.DragLeave -= value; }
        }

        event DragEventHandler IControl.DragOver
        {
            add { this.DragOver += value; }
            remove { this.DragOver -= value; }
        }

        event EventHandler IControl.EnabledChanged
        {
            add { this.EnabledChanged += value; }
            remove { this.EnabledChanged -= value; }
        }

        event EventHandler IControl.Enter
        {
            add { this.Enter += value; }
            remove { this.Enter -= value; }
        }

        event EventHandler IControl.FontChanged
        {
            add { this.FontChanged += value; }
            remove { this.FontChanged -= value; }
        }

        event EventHandler IControl.ForeColorChanged
        {
            add { this.ForeColorChanged += value; }
            remove { this.ForeColorChanged -= value; }
        }

        event GiveFeedbackEventHandler IControl.GiveFeedback
        {
            add { this.GiveFeedback += value; }
            remove { this.GiveFeedback -= value; }
        }

        event EventHandler IControl.GotFocus
        {
            add { this.GotFocus += value; }
            remove { this.GotFocus -= value; }
        }

        event HelpEventHandler IControl.HelpRequested
        {
            add { this.HelpRequested += value; }
            remove { this.HelpRequested -= value; }
        }

        event InvalidateEventHandler IControl.Invalidated
        {
            add { this.Invalidated += value; }
            remove { this.Invalidated -= value; }
        }

        event KeyEventHandler IControl.KeyDown
        {
            add { this.KeyDown += value; }
            remove { this.KeyDown -= value; }
        }

        event KeyEventHandler IControl.KeyUp
        {
            add { this.KeyUp += value; }
            remove { this.KeyUp -= value; }
        }

        event KeyPressEventHandler IControl.KeyPress
        {
            add { this.KeyPress += value; }
            remove { this.KeyPress -= value; }
        }

        event EventHandler IControl.Leave
        {
            add { this.Leave += value; }
            remove { this.Leave -= value; }
        }

        event EventHandler IControl.LostFocus
        {
            add { this.LostFocus += value; }
            remove { this.LostFocus -= value; }
        }

        event MouseEventHandler IControl.MouseClick
        {
            add { this.MouseClick += value; }
            remove { this.MouseClick -= value; }
        }

        event MouseEventHandler IControl.MouseDoubleClick
        {
            add { this.MouseDoubleClick += value; }
            remove { this.MouseDoubleClick -= value; }
        }

        event EventHandler IControl.MouseEnter
        {
            add { this.MouseEnter += value; }
            remove { this.MouseEnter -= value; }
        }

        event MouseEventHandler IControl.MouseDown
        {
            add { this.MouseDown += value; }
            remove { this.MouseDown -= value; }
        }

        event MouseEventHandler IControl.MouseUp
        {
            add { this.MouseUp += value; }
            remove { this.MouseUp -= value; }
        }

        event EventHandler IControl.MouseHover
        {
            add { this.MouseHover += value; }
            remove { this.MouseHover -= value; }
        }

        event EventHandler IControl.MouseLeave
        {
            add { this.MouseLeave += value; }
            remove { this.MouseLeave -= value; }
        }

        event MouseEventHandler IControl.MouseMove
        {
            add { this.MouseMove += value; }
            remove { this.MouseMove -= value; }
        }

        event MouseEventHandler IControl.MouseWheel
        {
            add { this.MouseWheel += value; }
            remove { this.MouseWheel -= value; }
        }

        event EventHandler IControl.ParentChanged
        {
            add { this.ParentChanged += value; }
            remove { this.ParentChanged -= value; }
        }

        event EventHandler IControl.RegionChanged
        {
            add { this.RegionChanged += value; }
            remove { this.RegionChanged -= value; }
        }

        event EventHandler IControl.Resize
        {
            add { this.Resize += value; }
            remove { this.Resize -= value; }
        }

        event EventHandler IControl.SizeChanged
        {
            add { this.SizeChanged += value; }
            remove { this.SizeChanged -= value; }
        }

        event EventHandler IControl.TabIndexChanged
        {
            add { this.TabIndexChanged += value; }
            remove { this.TabIndexChanged -= value; }
        }

        event EventHandler IControl.TabStopChanged
        {
            add { this.TabStopChanged += value; }
            remove { this.TabStopChanged -= value; }
        }

        event EventHandler IControl.TextChanged
        {
            add { TextChanged += value; }
            remove { TextChanged -= value; }
        }

        event EventHandler IControl.Validated
        {
            add { this.Validated += value; }
            remove { this.Validated -= value; }
        }

        event CancelEventHandler IControl.Validating
        {
            add { this.Validating += value; }
            remove { this.Validating -= value; }
        }

        event EventHandler IControl.VisibleChanged
        {
            add { this.VisibleChanged += value; }
            remove { this.VisibleChanged -= value; }
        }

        #endregion

        #region 成员

        /// <summary>
        /// Every interface property reads or writes the inherited Control property of the same
        /// name.
        /// </summary>
        int IControl.Bottom
        {
            get { return this.Bottom; }
        }

        bool IControl.CanFocus
        {
            get { return this.CanFocus; }
        }

        bool IControl.CausesValidation
        {
            get { return this.CausesValidation; }
            set { this.CausesValidation = value; }
        }

        Rectangle IControl.ClientRectangle
        {
            get { return this.ClientRectangle; }
        }

        Size IControl.ClientSize
        {
            get { return this.ClientSize; }
            set { this.ClientSize = value; }
        }

        bool IControl.ContainsFocus
        {
            get { return this.ContainsFocus; }
        }

        bool IControl.Created
        {
            get { return this.Created; }
        }

        bool IControl.Disposing
        {
            get { return this.Disposing; }
        }

        bool IControl.Enabled
        {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }

        bool IControl.HasChildren
        {
            get { return this.HasChildren; }
        }

        int IControl.Height
        {
            get { return this.Height; }
            set { this.Height = value; }
        }

        ImeMode IControl.ImeMode
        {
            get { return this.ImeMode; }
            set { this.ImeMode = value; }
        }

        bool IControl.IsDisposed
        {
            get { return this.IsDisposed; }
        }

        int IControl.Left
        {
            get { return this.Left; }
            set { this.Left = value; }
        }

        Point IControl.Location
        {
            get { return this.Location; }
            set { this.Location = value; }
        }

        string IControl.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        int IControl.Right
        {
            get { return this.Right; }
        }

        Size IControl.Size
        {
            get { return this.Size; }
            set { this.Size = value; }
        }

        int IControl.TabIndex
        {
            get { return this.TabIndex; }
            set { this.TabIndex = value; }
        }

        bool IControl.TabStop
        {
            get { return this.TabStop; }
            set { this.TabStop = value; }
        }

        object IControl.Tag
        {
            get { return this.Tag; }
            set { this.Tag = value; }
        }

        int IControl.Top
        {
            get { return this.Top; }
            set { this.Top = value; }
        }

        bool IControl.UseWaitCursor
        {
            get { return this.UseWaitCursor; }
            set { this.UseWaitCursor = value; }
        }

        bool IControl.Visible
        {
            get { return this.Visible; }
            set { this.Visible = value; }
        }

        int IControl.Width
        {
            get { return this.Width; }
            set { this.Width = value; }
        }

        #endregion

        /// <summary>
        /// The interface methods call the inherited Control methods with the same arguments and
        /// return their results.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate method)
        {
            return this.BeginInvoke(method);
        }

        void IControl.BringToFront()
        {
            this.BringToFront();
        }

        void IControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            this.DrawToBitmap(bitmap, targetBounds);
        }

        DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects)
        {
            return this.DoDragDrop(data, allowedEffects);
        }

        bool IControl.Focus()
        {
            return this.Focus();
        }

        void IControl.Hide()
        {
            this.Hide();
        }

        void IControl.Invalidate()
        {
            this.Invalidate();
        }

        void IControl.Invalidate(Rectangle rc)
        {
            this.Invalidate(rc);
        }

        void IControl.PerformLayout()
        {
            this.PerformLayout();
        }

        Point IControl.PointToClient(Point p)
        {
            return this.PointToClient(p);
        }

        Point IControl.PointToScreen(Point p)
        {
            return this.PointToScreen(p);
        }

        Rectangle IControl.RectangleToClient(Rectangle r)
        {
            return this.RectangleToClient(r);
        }

        Rectangle IControl.RectangleToScreen(Rectangle r)
        {
            return this.RectangleToScreen(r);
        }

        void IControl.Select()
        {
            base.Select();
        }

        void IControl.SendToBack()
        {
            this.SendToBack();
        }

        void IControl.Show()
        {
            this.Show();
        }

        void IControl.SuspendLayout()
        {
            this.SuspendLayout();
        }

        void IControl.Update()
        {
            this.Update();
        }

        #endregion

        #endregion
    }
}
