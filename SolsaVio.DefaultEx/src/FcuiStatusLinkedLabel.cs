/*
 * Runs a scrolling hyperlink in a ToolStrip status area. A LinkLabel sits inside a fixed 220 by 21
 * panel that is hosted as the item's control, and a Windows Forms timer moves it left one pixel
 * per tick. Once the text has fully left the panel, the label wraps back to the right edge and
 * ScrollComplete is raised. ScrollSpeed turns a 0 to 100 value into the timer interval, and the
 * label's mouse handlers pause and resume scrolling only when AlwaysScroll is false. A click
 * raises LinkClicked with the URL kept in the label's Tag, and each layout pass recentres the
 * label vertically. The explicit IToolStripItem and IToolStripControlHost members forward to the
 * inherited members of the same name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace SolsaVio.DefaultEx
{
    /// <summary>
    ///   The fcui status linked label.
    /// </summary>
    public class FcuiStatusLinkedLabel : ToolStripControlHost, IStatusLinkedLabel
    {
        /// <summary>
        /// Hands back this same instance, so code that holds only the IToolStripItem abstraction
        /// can reach the real ToolStripItem.
        /// </summary>
        ToolStripItem IToolStripItem.Item
        {
            get
            {
                return this;
            }
        }


        #region 变量
        /// <summary>
        /// The _img tag.
        /// </summary>
        private object _imgTag = null;

        /// <summary>
        /// The _business state.
        /// </summary>
        private string _businessState = string.Empty;

        /// <summary>
        /// The _business img tag.
        /// </summary>
        private System.Collections.Hashtable _businessImgTag = new System.Collections.Hashtable(5);

        /// <summary>
        /// The _is need by theme.
        /// </summary>
        private bool _isNeedByTheme = true;

        /// <summary>
        /// The _timer.
        /// </summary>
        private Timer _timer = new Timer();

        /// <summary>
        /// 是不是总是滚动
        /// The _always scroll.
        /// </summary>
        private bool _alwaysScroll = true;

        /// <summary>
        /// The _link label.
        /// </summary>
        private LinkLabel _linkLabel = new LinkLabel();

        /// <summary>
        /// The _tool tip.
        /// </summary>
        private ToolTip _toolTip = new ToolTip();
        #endregion

        #region 构造函数
        /// <summary>
        /// Initializes a new instance of the <see cref="FcuiStatusLinkedLabel"/> class.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        public FcuiStatusLinkedLabel(string id)
            : base(new FcuiPanel(id))
        {
            // The scroll logic moves the LinkLabel inside a fixed panel, so the hosted control is
            // a Panel (an FcuiPanel, which also implements IControl) rather than the label itself;
            // every (Control as Panel) below depends on that.
            this.Name = id;
            // These handlers are attached to the inner LinkLabel, not to the hosted panel, so
            // pausing on hover and click handling react only while the pointer is within the
            // label's bounds.
            this._linkLabel.MouseEnter += this.OnMouseEnter;
            this._linkLabel.MouseLeave += this.OnMouseLeave;
            this._linkLabel.LinkClicked += this.OnLinkClicked;
            this._linkLabel.TextAlign = ContentAlignment.MiddleCenter;
            // Stopping the timer on disposal keeps OnTimer from continuing to fire after the item
            // is gone.
            this.Disposed += this.OnDisposed;

            // The item width and the panel's size, minimum size and maximum size are all fixed at
            // 220 by 21, so layout cannot stretch or shrink the scrolling window; the label slides
            // inside it and is clipped at the panel's edges.
            this.Width = 220;
            (Control as Panel).Controls.Add(this._linkLabel);
            (Control as Panel).AutoSize = false;
            (Control as Panel).Location = new Point(0, 0);
            (Control as Panel).Size = new Size(220, 21);
            (Control as Panel).MinimumSize = new Size(220, 21);
            (Control as Panel).MaximumSize = new Size(220, 21);
            (Control as Panel).BackColor = Color.Transparent;
            // The link colour is fixed here as an opaque ARGB value.
            this._linkLabel.LinkColor = Color.FromArgb(255, 50, 51, 148);
            this.BackColor = Color.Transparent;
            // With AutoSize on, the label's width follows its text, so the width of 220 set next
            // may be replaced once text is assigned; the actual width decides how many ticks one
            // pass takes.
            this._linkLabel.AutoSize = true;
            this._linkLabel.Width = 220;
            this._linkLabel.Height = 16;

            // Timings are in milliseconds: the tip appears after 1000 ms of hover, stays for 5000
            // ms, and takes 500 ms to reappear when the pointer moves on to another control with a
            // tooltip.
            this._toolTip.AutoPopDelay = 5000;
            this._toolTip.InitialDelay = 1000;
            this._toolTip.ReshowDelay = 500;


            // Enabling the timer here starts scrolling as soon as the item is built, at the
            // Windows Forms timer's default interval of 100 ms, until ScrollSpeed changes it.
            this._timer.Tick += this.OnTimer;
            this._timer.Enabled = true;
        }

        /// <summary>
        /// The on disposed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnDisposed(object sender, EventArgs e)
        {
            // Errors while stopping are only traced, so disposal does not throw from this handler.
            try
            {
                this._timer.Stop();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }

        #endregion

        #region 属性
        /// <summary>
        /// Gets or sets the img tag.
        /// </summary>
        public object ImgTag
        {
            get
            {
                return _imgTag;
            }

            // The value is only stored; no code in this class reads it.
            set
            {
                _imgTag = value;
            }
        }

        /// <summary>
        /// Gets the client panel.
        /// </summary>
        public Panel ClientPanel
        {
            get
            {
                // This is the hosted FcuiPanel typed as Panel, the same object that OnTimer
                // measures and OnLinkClicked passes as the sender.
                return this.Control as Panel;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether always scroll.
        /// </summary>
        public bool AlwaysScroll
        {
            get
            {
                return this._alwaysScroll;
            }

            // The value is read on each MouseEnter and MouseLeave of the label: true, the default,
            // keeps the timer running while the pointer is over the link, and false pauses it.
            set
            {
                this._alwaysScroll = value;
            }
        }

        /// <summary>
        /// Gets or sets the link text.
        /// </summary>
        public string LinkText
        {
            get
            {
                return this._linkLabel.Text;
            }

            // Changing the text resizes the auto-sized label, which changes how many one-pixel
            // ticks a full pass takes before ScrollComplete fires.
            set
            {
                this._linkLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the link url.
        /// </summary>
        public string LinkUrl
        {
            get
            {
                // Returns null when the Tag holds a non-string value, because as yields null
                // instead of throwing.
                return this._linkLabel.Tag as string;
            }

            set
            {
                // The URL is kept in the label's Tag, where OnLinkClicked reads it back.
                this._linkLabel.Tag = value;
            }
        }

        /// <summary>
        /// Gets or sets the tool tip text.
        /// </summary>
        public string ToolTipText
        {
            get
            {
                return this._toolTip.GetToolTip(this._linkLabel);
            }

            // The tooltip is bound to the inner label, so it shows only while hovering the link
            // text and not the uncovered part of the panel.
            set
            {
                this._toolTip.SetToolTip(this._linkLabel, value);
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// The arrange controls.
        /// </summary>
        public void ArrangeControls()
        {
            // Control is the panel passed to the base constructor; without it there is nothing to
            // measure, so the label is left where it is.
            if (this.Control == null)
            {
                return;
            }

            // A label as tall as the panel or taller is pinned to the top instead of being given a
            // zero or negative offset.
            if (this._linkLabel.Height >= this.Control.Height)
            {
                this._linkLabel.Top = 0;
                return;
            }

            // Centres the label vertically and rounds an odd gap upward: with a panel 21 high and
            // a label 16 high, the offset is (21 - 16 + 1) / 2 = 3.
            this._linkLabel.Top = (this.Control.Height - this._linkLabel.Height + 1) / 2;
        }

        /// <summary>
        /// The init controls.
        /// </summary>
        public void InitControls()
        {
            if (this.Control == null)
            {
                return;
            }

            // Puts the label back at the left edge so it is fully visible; the vertical offset
            // uses plain integer division, so with the same 21 and 16 it is (21 - 16) / 2 = 2, one
            // pixel higher than ArrangeControls puts it, until the next layout pass moves it.
            this._linkLabel.Left = 0;
            this._linkLabel.Top = (this.Control.Height - this._linkLabel.Height) / 2;
        }

        /// <summary>
        /// Sets the scroll speed.
        /// </summary>
        public int ScrollSpeed
        {
            set
            {
                // Any value of 100 or more gives the fastest interval of 10 ms per pixel.
                if (value >= 100)
                {
                    this._timer.Start();
                    this._timer.Interval = 10;
                    return;
                }

                // Zero or a negative value stops scrolling, and the label stays wherever it was.
                if (value <= 0)
                {
                    this._timer.Stop();
                    return;
                }

                this._timer.Start();
                // Maps speed to delay linearly: 75 gives 1000 × 25 / 100 = 250 ms per pixel, 1
                // gives 990 ms, and 99 gives 10 ms, which matches the case for 100 and above.
                this._timer.Interval = (int)(1000.0f * (100 - value) / 100.0f);
            }
        }
        #endregion

        /// <summary>
        /// This direct cast works because the hosted control is the FcuiPanel created in the
        /// constructor.
        /// </summary>
        IControl IToolStripControlHost.Control
        {
            get
            {
                return (IControl)this.Control;
            }
        }

        /// <summary>
        /// Direct cast: a null OwnerItem passes through as null, while an owner item that does not
        /// implement IToolStripItem throws InvalidCastException.
        /// </summary>
        IToolStripItem IToolStripItem.OwnerItem
        {
            get
            {
                return (IToolStripItem)this.OwnerItem;
            }
        }

        IToolStrip IToolStripItem.Owner
        {
            get
            {
                return (IToolStrip)this.Owner;
            }

            set
            {
                // Accepts only an IToolStrip that is really a ToolStrip; any other type throws
                // InvalidCastException, and null passes through unchanged.
                this.Owner = (ToolStrip)value;
            }
        }

        #region 字段
        public string BusinessState
        {
            get
            {
                return this._businessState;
            }

            set
            {
                this._businessState = value;
                // Invalidate asks the owning strip to repaint this item, so a change of state
                // shows at once.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Maps business-state names to image tags. The table is created once with an initial
        /// capacity of 5 and grows as needed; callers change its contents, never the reference.
        /// </summary>
        public System.Collections.Hashtable BusinessImgTag
        {
            get
            {
                return this._businessImgTag;
            }
        }

        public bool IsNeedByTheme
        {
            get
            {
                return this._isNeedByTheme;
            }

            set
            {
                // The value is only stored here and defaults to true.
                this._isNeedByTheme = value;
            }
        }

        #endregion

        #region 事件处理
        /// <summary>
        /// The on timer.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnTimer(object sender, EventArgs e)
        {
            try
            {
                // Skips the tick when there is no hosted control.
                if (this.Control == null)
                {
                    return;
                }

                // Right is Left plus the label width, so the label keeps moving one pixel left
                // until its right edge reaches the panel's left edge, that is, until the text has
                // fully left view.
                if (this._linkLabel.Right > 0)
                {
                    this._linkLabel.Left -= 1;
                }
                else
                {
                    // Wraps the label to just past the right edge of the 220-pixel panel, so the
                    // text re-enters from the right; a 150-pixel label that starts at Left 0 wraps
                    // on the 151st tick and then on every 371st tick after that.
                    this._linkLabel.Left = (this.Control as Panel).Width;
                    // ScrollComplete is raised once per wrap, after the label has been moved, so
                    // handlers that change LinkText affect the next pass.
                    if (null != this.ScrollComplete)
                    {
                        this.ScrollComplete(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from a tick, including any thrown by ScrollComplete handlers, are
                // traced and swallowed, so the timer keeps running.
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }

        /// <summary>
        /// The on link clicked.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The Tag holds LinkUrl; if no URL was set, the Tag is null and ToString throws,
                // which the catch below only traces, so LinkClicked is not raised.
                StatusLinkLabelEventArgs args = new StatusLinkLabelEventArgs(
                    this._linkLabel.Tag.ToString());
                if (null != this.LinkClicked)
                {
                    // The sender is the hosted panel, not this item.
                    this.LinkClicked(this.Control as Panel, args);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }

        /// <summary>
        /// The on mouse enter.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnMouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Pausing on hover happens only when AlwaysScroll is false; with the default of
                // true, hovering has no effect.
                if (!this.AlwaysScroll)
                {
                    this._timer.Stop();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }

        /// <summary>
        /// The on mouse leave.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnMouseLeave(object sender, EventArgs e)
        {
            try
            {
                if (!this.AlwaysScroll)
                {
                    // Resumes scrolling on leave under the same condition, pairing with
                    // OnMouseEnter.
                    this._timer.Start();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }

        /// <summary>
        /// The on layout.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Recentres the label vertically on every layout pass, after the base host has laid
            // out the panel.
            this.ArrangeControls();
        }
        #endregion

        #region 事件
        /// <summary>
        ///   The link clicked.
        /// </summary>
        public event StatusLinkedLabelEventHandler LinkClicked;

        /// <summary>
        ///   The scroll complete.
        /// </summary>
        public event EventHandler ScrollComplete;
        #endregion

        #region 方法
        /// <summary>
        /// The init business state.
        /// </summary>
        /// <param name="businessStates">
        /// The business states.
        /// </param>
        public void InitBusinessState(string[] businessStates)
        {
            for (int i = 0; i < businessStates.Length; i++)
            {
                // Each name becomes a key with a null image value. Hashtable.Add throws
                // ArgumentException for a name already present, so a repeated name stops the loop
                // with the earlier names already added, and a null array or null element also
                // throws.
                this._businessImgTag.Add(businessStates[i], null);
            }
        }
        #endregion

        /// <summary>
        /// This member and the explicit interface members below each forward to the inherited
        /// member of the same name, so the interface view and the class view behave alike.
        /// </summary>
        void IToolStripControlHost.Focus()
        {
            this.Focus();
        }

        ContentAlignment IToolStripControlHost.ControlAlign
        {
            get
            {
                return this.ControlAlign;
            }
            set
            {
                this.ControlAlign = value;
            }
        }

        /// <summary>
        /// Validated and Validating come from ToolStripControlHost, which relays them from the
        /// hosted panel.
        /// </summary>
        event EventHandler IToolStripControlHost.Validated
        {
            add { this.Validated += value; }
            remove { this.Validated -= value; }
        }

        event System.ComponentModel.CancelEventHandler IToolStripControlHost.Validating
        {
            add { this.Validating += value; }
            remove { this.Validating -= value; }
        }

        /// <summary>
        /// Starts a drag from this item with the given data and allowed effects, and returns the
        /// effect the drop target chose.
        /// </summary>
        DragDropEffects IToolStripItem.DoDragDrop(object data, DragDropEffects allowedEffects)
        {
            return this.DoDragDrop(data, allowedEffects);
        }

        void IToolStripItem.Invalidate()
        {
            // Requests a repaint of the whole item; the overload below limits the repaint to one
            // rectangle.
            this.Invalidate();
        }

        void IToolStripItem.Invalidate(Rectangle invalidArea)
        {
            this.Invalidate(invalidArea);
        }

        void IToolStripItem.Select()
        {
            this.Select();
        }


        ToolStripItemAlignment IToolStripItem.Alignment
        {
            get
            {
                return this.Alignment;
            }
            set
            {
                this.Alignment = value;
            }
        }

        AnchorStyles IToolStripItem.Anchor
        {
            get
            {
                return this.Anchor;
            }
            set
            {
                this.Anchor = value;
            }
        }

        bool IToolStripItem.AutoToolTip
        {
            get
            {
                return this.AutoToolTip;
            }
            set
            {
                this.AutoToolTip = value;
            }
        }

        bool IToolStripItem.Available
        {
            get
            {
                return this.Available;
            }
            set
            {
                this.Available = value;
            }
        }

        bool IToolStripItem.DoubleClickEnabled
        {
            get
            {
                return this.DoubleClickEnabled;
            }
            set
            {
                this.DoubleClickEnabled = value;
            }
        }

        ToolStripItemDisplayStyle IToolStripItem.DisplayStyle
        {
            get
            {
                return this.DisplayStyle;
            }
            set
            {
                this.DisplayStyle = value;
            }
        }

        /// <summary>
        /// Height and Width here belong to the item, not the panel; the panel's minimum and maximum
        /// sizes still hold it at 220 by 21.
        /// </summary>
        int IToolStripItem.Height
        {
            get
            {
                return this.Height;
            }
            set
            {
                this.Height = value;
            }
        }

        ContentAlignment IToolStripItem.ImageAlign
        {
            get
            {
                return this.ImageAlign;
            }
            set
            {
                this.ImageAlign = value;
            }
        }

        int IToolStripItem.ImageIndex
        {
            get
            {
                return this.ImageIndex;
            }
            set
            {
                this.ImageIndex = value;
            }
        }

        string IToolStripItem.ImageKey
        {
            get
            {
                return this.ImageKey;
            }
            set
            {
                this.ImageKey = value;
            }
        }

        ToolStripItemImageScaling IToolStripItem.ImageScaling
        {
            get
            {
                return this.ImageScaling;
            }
            set
            {
                this.ImageScaling = value;
            }
        }

        Color IToolStripItem.ImageTransparentColor
        {
            get
            {
                return this.ImageTransparentColor;
            }
            set
            {
                this.ImageTransparentColor = value;
            }
        }

        /// <summary>
        /// These read-only status members expose inherited state and have no setters.
        /// </summary>
        bool IToolStripItem.IsDisposed
        {
            get { return this.IsDisposed; }
        }

        bool IToolStripItem.IsOnDropDown
        {
            get { return this.IsOnDropDown; }
        }

        bool IToolStripItem.IsOnOverflow
        {
            get { return this.IsOnOverflow; }
        }

        MergeAction IToolStripItem.MergeAction
        {
            get
            {
                return this.MergeAction;
            }
            set
            {
                this.MergeAction = value;
            }
        }

        int IToolStripItem.MergeIndex
        {
            get
            {
                return this.MergeIndex;
            }
            set
            {
                this.MergeIndex = value;
            }
        }

        string IToolStripItem.Name
        {
            get
            {
                return this.Name;
            }
            set
            {
                // The constructor set the name to the id; assigning through the interface replaces
                // it.
                this.Name = value;
            }
        }

        ToolStripItemOverflow IToolStripItem.Overflow
        {
            get
            {
                return this.Overflow;
            }
            set
            {
                this.Overflow = value;
            }
        }

        ToolStripItemPlacement IToolStripItem.Placement
        {
            get { return this.Placement; }
        }

        object IToolStripItem.Tag
        {
            get
            {
                return this.Tag;
            }
            set
            {
                // This is the item's own Tag, separate from the inner label's Tag that holds
                // LinkUrl.
                this.Tag = value;
            }
        }

        ContentAlignment IToolStripItem.TextAlign
        {
            get
            {
                return this.TextAlign;
            }
            set
            {
                this.TextAlign = value;
            }
        }

        TextImageRelation IToolStripItem.TextImageRelation
        {
            get
            {
                return this.TextImageRelation;
            }
            set
            {
                this.TextImageRelation = value;
            }
        }

        bool IToolStripItem.Visible
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
            }
        }

        int IToolStripItem.Width
        {
            get
            {
                return this.Width;
            }
            set
            {
                this.Width = value;
            }
        }

        /// <summary>
        /// The events below subscribe to the item's own events, not to the inner LinkLabel, whose
        /// MouseEnter, MouseLeave and LinkClicked are handled privately in the constructor.
        /// </summary>
        event EventHandler IToolStripItem.AvailableChanged
        {
            add { this.AvailableChanged += value; }
            remove { this.AvailableChanged -= value; }
        }

        event EventHandler IToolStripItem.BackColorChanged
        {
            add { this.BackColorChanged += value; }
            remove { this.BackColorChanged -= value; }
        }

        event EventHandler IToolStripItem.Click
        {
            add { this.Click += value; }
            remove { this.Click -= value; }
        }

        event EventHandler IToolStripItem.DisplayStyleChanged
        {
            add { this.DisplayStyleChanged += value; }
            remove { this.DisplayStyleChanged -= value; }
        }

        event EventHandler IToolStripItem.DoubleClick
        {
            add { this.DoubleClick += value; }
            remove { this.DoubleClick -= value; }
        }

        event DragEventHandler IToolStripItem.DragDrop
        {
            add { this.DragDrop += value; }
            remove { this.DragDrop -= value; }
        }

        event DragEventHandler IToolStripItem.DragEnter
        {
            add { this.DragEnter += value; }
            remove { this.DragEnter -= value; }
        }

        event EventHandler IToolStripItem.DragLeave
        {
            add { this.DragLeave += value; }
            remove { this.DragLeave -= value; }
        }

        event DragEventHandler IToolStripItem.DragOver
        {
            add { this.DragOver += value; }
            remove { this.DragOver -= value; }
        }

        event EventHandler IToolStripItem.EnabledChanged
        {
            add { this.EnabledChanged += value; }
            remove { this.EnabledChanged -= value; }
        }

        event EventHandler IToolStripItem.ForeColorChanged
        {
            add { this.ForeColorChanged += value; }
            remove { this.ForeColorChanged -= value; }
        }

        event MouseEventHandler IToolStripItem.MouseDown
        {
            add { this.MouseDown += value; }
            remove { this.MouseDown -= value; }
        }

        /// <summary>
        /// Subscribers here receive the ToolStripItem's mouse enter, independent of the label
        /// handler that may pause scrolling.
        /// </summary>
        event EventHandler IToolStripItem.MouseEnter
        {
            add { this.MouseEnter += value; }
            remove { this.MouseEnter -= value; }
        }

        event EventHandler IToolStripItem.MouseHover
        {
            add { this.MouseHover += value; }
            remove { this.MouseHover -= value; }
        }

        event EventHandler IToolStripItem.MouseLeave
        {
            add { this.MouseLeave += value; }
            remove { this.MouseLeave -= value; }
        }

        event MouseEventHandler IToolStripItem.MouseMove
        {
            add { this.MouseMove += value; }
            remove { this.MouseMove -= value; }
        }

        event MouseEventHandler IToolStripItem.MouseUp
        {
            add { this.MouseUp += value; }
            remove { this.MouseUp -= value; }
        }

        /// <summary>
        /// TextChanged follows the item's Text, not LinkText, which lives on the inner label.
        /// </summary>
        event EventHandler IToolStripItem.TextChanged
        {
            add { this.TextChanged += value; }
            remove { this.TextChanged -= value; }
        }

        event EventHandler IToolStripItem.VisibleChanged
        {
            add { this.VisibleChanged += value; }
            remove { this.VisibleChanged -= value; }
        }

    }
}
