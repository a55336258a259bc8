/*
 * A WinForms control that draws one download entry: its icon, title, description, a progress bar
 * and a state icon. Colors and state icons are read from the DownloadStateBoxList passed to the
 * constructor. Assigning Item copies the item's progress settings onto the bar and links the item
 * back to this control. Clicking the control or its bar selects it and raises ItemMouseClick,
 * while double-clicking the control raises ItemMouseDoubleClicked. Selected, ResumeUI and
 * UpdateState repaint at once, and many members write exceptions to Trace instead of throwing
 * them.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

#endregion

// ReSharper disable CheckNamespace
namespace SolsaVio.DefaultEx
// ReSharper restore CheckNamespace
{
    public class DownloadState : UserControl, IDownloadState
    {
        /// <summary>
        /// Both DrawString calls use this shared format. The NoClip flag set here is replaced in
        /// the constructor, because assigning FormatFlags overwrites every flag.
        /// </summary>
        private readonly StringFormat _stringFormat = new
            StringFormat(StringFormatFlags.NoClip);

        private IContainer components;
        private float _downloadPercent;
        private DownloadItem _item;
        private DownloadStateBoxList _downloadStateBoxList;
        private ProgressBar _progressBar;
        private Boolean _selected;
        /// <summary>
        /// Recomputed after each Increment or PerformStep as whether the bar's Value equals its
        /// Maximum.
        /// </summary>
        private Boolean _downComplete;
        private MouseEventHandler _itemMouseClick;
        private MouseEventHandler _itemMouseDoubleClick;

        public DownloadState(DownloadStateBoxList downloadStateBoxList)
        {
            try
            {
                InitializeComponent();
                _downloadStateBoxList = downloadStateBoxList;
                // Title and description are left-aligned, vertically centred and kept on one line.
                // Text too wide for its 22-pixel-high rectangle is cut with an ellipsis.
                _stringFormat.Alignment = StringAlignment.Near;
                _stringFormat.LineAlignment = StringAlignment.Center;
                _stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                _stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            }
            catch (Exception ex)
            {
                // Construction never throws. If InitializeComponent fails, the list reference and
                // text format stay unset.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Handlers are kept in private delegates so the control can raise them itself, passing
        /// this as the sender.
        /// </summary>
        public event MouseEventHandler ItemMouseClick
        {
            add { _itemMouseClick += value; }
            remove { _itemMouseClick -= value; }
        }

        public event MouseEventHandler ItemMouseDoubleClicked
        {
            add { _itemMouseDoubleClick += value; }
            remove { _itemMouseDoubleClick -= value; }
        }

        public DownloadItem Item
        {
            get { return (_item); }
            set
            {
                try
                {
                    _item = value;
                    // Step, Minimum and Maximum are set before Value so the value is checked
                    // against the item's range. An out-of-range value throws, and the catch then
                    // skips the back-link. A null item is stored but fails here, so nothing else
                    // changes.
                    _progressBar.Step = _item.Step;
                    _progressBar.Minimum = _item.Minimum;
                    _progressBar.Maximum = _item.Maximum;
                    _progressBar.Value = _item.Value;
                    // Links the item back so it can reach this control.
                    value.DownloadState = this;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.ToString());
                }
            }
        }

        public Boolean Selected
        {
            get { return (_selected); }
            set
            {
                try
                {
                    _selected = value;
                    if (_selected)
                    {
                        // The colour is read from the list at the moment of setting. A later
                        // change to the list's colours shows only on the next Selected or
                        // ResumeUI.
                        BackColor = _downloadStateBoxList.SelectedItemBackColor;
                    }
                    else
                    {
                        BackColor = _downloadStateBoxList.ItemBackColor;
                    }
                    // Invalidate followed by Update repaints synchronously instead of waiting for
                    // the message loop.
                    Invalidate();
                    Update();
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.ToString());
                }
            }
        }

        public int Step
        {
            get { return (_progressBar.Step); }
            set { _progressBar.Step = value; }
        }

        public int Value
        {
            get { return (_progressBar.Value); }
            set { _progressBar.Value = value; }
        }

        /// <summary>
        /// Only stored. OnPaint does not draw it.
        /// </summary>
        public float DownloadPercent
        {
            get { return (_downloadPercent); }
            set { _downloadPercent = value; }
        }

        public int Minimum
        {
            get { return (_progressBar.Minimum); }
            set { _progressBar.Minimum = value; }
        }

        public int Maximum
        {
            get { return (_progressBar.Maximum); }
            set { _progressBar.Maximum = value; }
        }

        #region Component Designer generated code

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The bar is anchored on all sides so it stretches with the control. Its MouseClick goes
        /// to the same handler as the control's, so a click on the bar also selects. Double-click
        /// is wired only on the control itself.
        /// </summary>
        private void InitializeComponent()
        {
            _progressBar = new ProgressBar();
            SuspendLayout();
            //
            // _progressBar
            //
            _progressBar.Location = new Point(4, 43);
            _progressBar.Size = new Size(220, 17);
            _progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _progressBar.Name = "_progressBar";
            _progressBar.TabIndex = 0;
            _progressBar.MouseClick += OnDownloadState_MouseClick;
            _progressBar.Style = ProgressBarStyle.Continuous;
            //
            // DownloadState
            //
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ResizeRedraw = true;
            Size = new Size(253, 63);
            Name = "DownloadState";
            Controls.Add(_progressBar);
            MouseClick += OnDownloadState_MouseClick;
            MouseDoubleClick += OnDownloadStateMouseDoubleClick;
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Layout at the default 253-pixel width: the title box starts at x 22 and is 227 wide, the
        /// description starts at x 4 and is 245 wide, and the state icon sits at x 229. The icon's
        /// top matches the bar's top at y 43.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                base.OnPaint(e);
                // DRAW
                if (_selected)
                {
                    using (var brush = new SolidBrush(_downloadStateBoxList.SelectedItemBackColor))
                    {
                        e.Graphics.FillRectangle(brush, e.ClipRectangle);
                    }

                    using (var pen = new Pen(Color.Black))
                    {
                        pen.DashStyle = DashStyle.Dot;
                        // The dotted frame is inset one pixel so its edges stay inside the client
                        // area.
                        e.Graphics.DrawRectangle(pen, 1, 1, Width - 3, Height - 2);
                    }
                }
                if (_item != null)
                {
                    if (_item.DownloadIcon != null)
                    {
                        e.Graphics.DrawImage(_item.DownloadIcon, 4, 4, _item.DownloadIcon.Width,
                            _item.DownloadIcon.Height);
                    }

                    // DRAW DOWNLOAD TITLE
                    var itemRectangle = new Rectangle(22, 4, ClientSize.Width - 26, 22);
                    // The title starts at x 22, leaving room for the item icon drawn at (4, 4).
                    e.Graphics.DrawString(_item.DownloadTitle, new Font("Arial", 9), Brushes.Black, itemRectangle,
                        _stringFormat);

                    // DRAW DOWNLOAD DESCRIPTION
                    itemRectangle.Location = new Point(4, 24);
                    itemRectangle.Size = new Size(ClientSize.Width - 8, 22);
                    e.Graphics.DrawString(_item.DownloadDesc, new Font("Arial", 9), Brushes.Black, itemRectangle,
                        _stringFormat);

                    // DRAW DOWNLOAD
                    Image icon = null;
                    // Any other state leaves icon null, so no state icon is drawn.
                    switch (_item.DownloadItemState)
                    {
                        case DownloadItemState.New:
                        {
                            icon = _downloadStateBoxList.DownloadNormalIcon;
                            break;
                        }
                        case DownloadItemState.Downloading:
                        {
                            icon = _downloadStateBoxList.DownloadDownloadingIcon;
                            break;
                        }
                        case DownloadItemState.Pause:
                        {
                            icon = _downloadStateBoxList.DownloadPauseIcon;
                            break;
                        }
                        case DownloadItemState.Complete:
                        {
                            icon = _downloadStateBoxList.DownloadCompleteIcon;
                            break;
                        }
                        case DownloadItemState.Fail:
                        {
                            icon = _downloadStateBoxList.DownloadFailIcon;
                            break;
                        }
                    }

                    if (icon != null)
                    {
                        // The icon is drawn 24 pixels in from the right edge. The bar initially
                        // ends at x 224, and anchoring keeps that gap as the control resizes.
                        e.Graphics.DrawImage(icon, ClientSize.Width - 24,
                            _progressBar.Location.Y, icon.Width, icon.Height);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        private void OnDownloadStateMouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (_itemMouseDoubleClick != null)
                    _itemMouseDoubleClick(this, e);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        private void OnDownloadState_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Selection is set before the event is raised, so handlers see this entry already
                // selected.
                Selected = true;
                if (_itemMouseClick != null)
                    _itemMouseClick(this, e);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        #region IDownloadState Members

        /// <summary>
        /// Clears selection without the try/catch of the Selected setter; otherwise it has the same
        /// effect as setting Selected to false.
        /// </summary>
        public void ResumeUI()
        {
            _selected = false;
            BackColor = _downloadStateBoxList.ItemBackColor;
            Invalidate();
            Update();
        }

        /// <summary>
        /// ProgressBar.Increment clamps to the bar's range. For example, with Maximum 100, Value 95
        /// and an increment of 10, the value becomes 100 and _downComplete becomes true.
        /// </summary>
        public void Increment(int value)
        {
            _progressBar.Increment(value);
            _downComplete = _progressBar.Value == _progressBar.Maximum;
        }

        public void PerformStep()
        {
            // PerformStep also clamps at Maximum, so the completion check below still matches when
            // the last step overshoots.
            _progressBar.PerformStep();
            _downComplete = _progressBar.Value == _progressBar.Maximum;
        }

        /// <summary>
        /// Repaints synchronously so changed title, description, icons or state are shown
        /// immediately.
        /// </summary>
        public void UpdateState()
        {
            Invalidate();
            Update();
        }

        #endregion
    }
}
