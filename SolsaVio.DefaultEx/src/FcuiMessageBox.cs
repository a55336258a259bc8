/*
 * A themed modal message box that offers the same button sets and icons as the WinForms
 * MessageBox. Show picks an icon from the theme, fills the caption and message label, and hands
 * off to a helper for the chosen button set. That helper positions and reveals the matching
 * buttons, then blocks in ShowDialog until one of them sets DialogResult. The seven buttons and
 * the label are built once in the constructor, start hidden, and each button carries its
 * DialogResult in Tag, which _btnClick copies to the form. Show must read the anchor points and
 * hide every button before a helper runs, and AdjustLayout must run after the text is set. The
 * remaining members forward IMessageBox and IControl to the underlying form's own properties and
 * events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SolsaVio.DefaultEx
{
	/// <summary>
	/// A fixed-size, topmost window. Several of its interface members are explicit implementations,
	/// so they map onto the inherited Form members of the same name without clashing with them.
	/// </summary>
	public class FcuiMessageBox : FcuiCompactWindow , IMessageBox, IControl
	{
		/// <summary>
		/// Explicit implementation, so the interface's Name reads and writes the control's own
		/// Name.
		/// </summary>
		string IMessageBox.Name
		{
			get
			{
				return this.Name;
			} 
			set
			{
				this.Name = value;
			}
		}  

		/// <summary>
		/// One button per DialogResult the box can return. Only the buttons of the current set are
		/// made visible.
		/// </summary>
		private ElvavelButton _btnAbort = null;
		private ElvavelButton _btnRetry = null;
		private ElvavelButton _btnIgnore = null;
		private ElvavelButton _btnOK = null;
		private ElvavelButton _btnCancel = null;
		private ElvavelButton _btnYes = null;
		private ElvavelButton _btnNo = null;
		/// <summary>
		/// Anchor points for the right, centre and left slots. GetDefaultLocation reads them from
		/// the Ignore, Retry and Abort buttons at the start of every Show.
		/// </summary>
		private Point _locationRight = Point.Empty;
		private Point _locationCenter = Point.Empty;
		private Point _locationLeft = Point.Empty;
		/// <summary>
		/// Message text. AdjustLayout sets its height to fit the wrapped text.
		/// </summary>
		private FcuiLabel _labMsg = null;
		private MessageBoxButtons _currentBtns;
		/// <summary>
		/// Builds every child once. Show later changes only visibility, positions, handlers and
		/// text, so one instance can be shown with any button set.
		/// </summary>
		public FcuiMessageBox(IThemeManager themeMgr, string name)
			: base(themeMgr, "message-box", name)
		{
			this.TopMost = true;

			_btnAbort = new ElvavelButton("message-box-btn-abort");
			_btnAbort.Text = "放  弃";
			_btnAbort.Visible = false;
			// Tag holds the result _btnClick hands back for this button, and the six buttons below
			// follow the same pattern.
			_btnAbort.Tag = DialogResult.Abort;

			_btnRetry = new ElvavelButton("message-box-btn-retry");
			_btnRetry.Text = "重  试";
			_btnRetry.Visible = false;
			_btnRetry.Tag = DialogResult.Retry;

			_btnIgnore = new ElvavelButton("message-box-btn-ignore");
			_btnIgnore.Text = "忽  略";
			_btnIgnore.Visible = false;
			_btnIgnore.Tag = DialogResult.Ignore;

			_btnOK = new ElvavelButton("message-box-btn-ok");
			_btnOK.Text = "确  定";
			_btnOK.Visible = false;
			_btnOK.Tag = DialogResult.OK;

			_btnCancel = new ElvavelButton("message-box-btn-cancel");
			_btnCancel.Text = "取  消";
			_btnCancel.Visible = false;
			_btnCancel.Tag = DialogResult.Cancel;

			_btnYes = new ElvavelButton("message-box-btn-yes");
			_btnYes.Text = "是";
			_btnYes.Visible = false;
			_btnYes.Tag = DialogResult.Yes;

			_btnNo = new ElvavelButton("message-box-btn-no");
			_btnNo.Text = "否";
			_btnNo.Visible = false;
			_btnNo.Tag = DialogResult.No;

			this._labMsg = new FcuiLabel("message-box-lbl-msg");
			// With AutoSize off, the label keeps the width it is given and AdjustLayout sets its
			// height explicitly.
			this._labMsg.AutoSize = false;

			// The label is added first. All seven buttons stay children of the window even while
			// hidden.
			this.AddChild(_labMsg);
			this.AddChild(_btnAbort);
			this.AddChild(_btnRetry);
			this.AddChild(_btnIgnore);
			this.AddChild(_btnOK);
			this.AddChild(_btnCancel);
			this.AddChild(_btnYes);
			this.AddChild(_btnNo);
			// Resizing is switched off through the base, so the window's size changes only in
			// code, from AdjustLayout.
			base.EnabelResize = false;
		}

		/// <summary>
		/// Loads the theme image for the icon into the inherited _appImage. MessageBoxIcon.Error
		/// and Hand share Stop's value, Exclamation shares Warning's, and Asterisk shares
		/// Information's, so each takes the same branch as its partner. None and any other value
		/// fall to default and get the Information image.
		/// </summary>
		private void DisplayIcon(MessageBoxIcon icon)
		{
			switch (icon)
			{
				case MessageBoxIcon.Information:
					_appImage = _theme.GetAppImage("Information", null);
					break;
				case MessageBoxIcon.Stop:
					_appImage = _theme.GetAppImage("Hand", null);
					break;
				case MessageBoxIcon.Warning:
					_appImage = _theme.GetAppImage("Warning", null);
					break;
				case MessageBoxIcon.Question:
					_appImage = _theme.GetAppImage("Question", null);
					break;
				default:
					_appImage = _theme.GetAppImage("Information", null);
					break;
			}//end switch
		}

		/// <summary>
		/// Resizes the label to the height its text needs at its current width and grows the window
		/// by the same amount. It never shrinks the window.
		/// </summary>
		private void AdjustLayout()
		{
			// Taken before the label is resized below.
			Size size = _labMsg.Size;
			// Caps the measured height at 1024.
			_labMsg.MaximumSize = new Size(_labMsg.Size.Width, 1024);                               
            // The wrapped height is asked for at the label's width, with AutoSize left off: Mono's
            // PreferredSize, and AutoSize with it, keep the text on one line cut at that width.
            _labMsg.Size = new Size(size.Width, _labMsg.GetPreferredSize(new Size(size.Width, 0)).Height);
			// Example: a label 40 high whose text wraps to 100 gives diff 60, so the window
			// becomes 60 taller. A short message needing only 20 makes diff negative, so the
			// window keeps its size while the label itself shrinks.
			int diff = _labMsg.Size.Height - size.Height;
			if (diff > 0)
			{
				this.Size = new Size(Width, Height + diff);
			}
		}
		/// <summary>
		/// The Abort, Retry and Ignore buttons are not moved here. Their current spots are the
		/// left, centre and right anchors themselves.
		/// </summary>
		private DialogResult ShowAbortRetryIgnore(string caption,
			string text)
		{
			base.Text = caption;
			this._labMsg.Text = text;
			// Handlers are attached when the box is shown, not in the constructor. A click sets
			// the form's DialogResult, and Escape in a focused button closes the form.
			_btnAbort.Click += new EventHandler(_btnClick);
			_btnRetry.Click += new EventHandler(_btnClick);
			_btnIgnore.Click += new EventHandler(_btnClick);
			_btnAbort.KeyDown += new KeyEventHandler(OnKeyDown);
			_btnRetry.KeyDown += new KeyEventHandler(OnKeyDown);
			_btnIgnore.KeyDown += new KeyEventHandler(OnKeyDown);
			_btnAbort.Visible = true;
			_btnRetry.Visible = true;
			_btnIgnore.Visible = true;
			// CancelButton sends the form's cancel key to Ignore, so cancelling yields
			// DialogResult.Ignore through _btnClick.
			this.CancelButton = _btnIgnore;
			// Retry starts with focus as the preselected choice.
			_btnRetry.Select();
			// Must follow the text assignment, because AdjustLayout measures the label's new text.
			this.AdjustLayout();
			this.TopMost = true; 
			// Blocks until a button sets DialogResult or the window closes, then returns that
			// result.
			return base.ShowDialog();
		}

		/// <summary>
		/// OK is moved to the centre anchor and also serves as CancelButton, so cancelling still
		/// returns OK.
		/// </summary>
		private DialogResult ShowOK(string caption, string text)
		{
			base.Text = caption;
			this._labMsg.Text = text;
			_btnOK.Location = _locationCenter;
			_btnOK.Click += new EventHandler(_btnClick);
			_btnOK.KeyDown += new KeyEventHandler(OnKeyDown);
			_btnOK.Visible = true;
			this.CancelButton = _btnOK;
			_btnOK.Select();
			this.AdjustLayout();
			this.TopMost = true; 
			return base.ShowDialog();
		}

		/// <summary>
		/// OK takes the centre anchor and Cancel the right one. Cancel is the cancel target, and OK
		/// starts focused.
		/// </summary>
		private DialogResult ShowOKCancel(string caption, string text)
		{
			base.Text = caption;
			this._labMsg.Text = text;
			_btnCancel.Location = _locationRight;
			_btnOK.Location = _locationCenter;
			_btnOK.Click += new EventHandler(_btnClick);
			_btnCancel.Click += new EventHandler(_btnClick);
			_btnOK.KeyDown += new KeyEventHandler(OnKeyDown);
			_btnCancel.KeyDown += new KeyEventHandler(OnKeyDown);
			_btnOK.Visible = true;
			_btnCancel.Visible = true;
			this.CancelButton = _btnCancel;
			_btnOK.Select();
			this.AdjustLayout();
			this.TopMost = true; 
			return base.ShowDialog();
		}

		/// <summary>
		/// Retry is moved to the centre anchor, which was read from Retry itself, so in effect it
		/// stays put. Cancel takes the right slot.
		/// </summary>
		private DialogResult ShowRetryCancel(string caption, string text)
		{
			base.Text = caption;
			this._labMsg.Text = text;
			_btnCancel.Location = _locationRight;
			_btnRetry.Location = _locationCenter;
			_btnRetry.Click += new EventHandler(_btnClick);
			_btnCancel.Click += new EventHandler(_btnClick);
			_btnRetry.KeyDown += new KeyEventHandler(OnKeyDown);
			_btnCancel.KeyDown += new KeyEventHandler(OnKeyDown);
			_btnRetry.Visible = true;
			_btnCancel.Visible = true;
			this.CancelButton = _btnCancel;
			_btnRetry.Select();
			this.AdjustLayout();
			this.TopMost = true; 
			return base.ShowDialog();
		}

		/// <summary>
		/// Yes goes in the centre and No on the right. No is the cancel target, so cancelling
		/// returns No.
		/// </summary>
		private DialogResult ShowYesNo(string caption, string text)
		{
			base.Text = caption;
			this._labMsg.Text = text;
			_btnNo.Location = _locationRight;
			_btnYes.Location = _locationCenter;
			_btnYes.Click += new EventHandler(_btnClick);
			_btnNo.Click += new EventHandler(_btnClick);
			_btnYes.KeyDown += new KeyEventHandler(OnKeyDown);
			_btnNo.KeyDown += new KeyEventHandler(OnKeyDown);
			_btnYes.Visible = true;
			_btnNo.Visible = true;
			this.CancelButton = _btnNo;
			_btnYes.Select();
			this.AdjustLayout();
			this.TopMost = true; 
			return base.ShowDialog();
		}
		
		/// <summary>
		/// All three anchors are used here: Yes on the left, No in the centre, Cancel on the right.
		/// </summary>
		private DialogResult ShowYesNoCancel(string caption, string text)
		{
			base.Text = caption;
			this._labMsg.Text = text;
			_btnCancel.Location = _locationRight;
			_btnNo.Location = _locationCenter;
			_btnYes.Location = _locationLeft;
			_btnYes.Click += new EventHandler(_btnClick);
			_btnNo.Click += new EventHandler(_btnClick);
			_btnCancel.Click += new EventHandler(_btnClick);
			_btnYes.KeyDown += new KeyEventHandler(OnKeyDown);
			_btnNo.KeyDown += new KeyEventHandler(OnKeyDown);
			_btnCancel.KeyDown += new KeyEventHandler(OnKeyDown);
			_btnYes.Visible = true;
			_btnNo.Visible = true;
			_btnCancel.Visible = true;
			this.CancelButton = _btnCancel;
			_btnYes.Select();
			this.AdjustLayout();
			this.TopMost = true; 
			return base.ShowDialog();
		}

		/// <summary>
		/// Masking with Keys.KeyCode drops the modifier bits, so Shift+Escape or Ctrl+Escape also
		/// closes the box.
		/// </summary>
		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if ((e.KeyData & Keys.KeyCode) == Keys.Escape)
			{
				this.Close();
			}
		}

		/// <summary>
		/// Copies the clicked button's Tag into the form's DialogResult. On a form shown with
		/// ShowDialog this ends the modal loop, and ShowDialog returns the value. The cast requires
		/// the sender to be a Button whose Tag is a DialogResult, which holds for the seven buttons
		/// wired to this handler.
		/// </summary>
		private void _btnClick(object sender, EventArgs e)
		{
			DialogResult = (DialogResult)((Button)sender).Tag;
		}

		#region "IMessageBox 成员"

		/// <summary>
		/// IMessageBox spelling of the resize switch; it forwards to EnableResize.
		/// </summary>
		public bool EnabelResize
		{
			get
			{
				return this.EnableResize;
			}
			set
			{
				this.EnableResize = value;
			}
		}

		public IContextMenu ContextMenu
		{
			get
			{
				return base.ContextMenu;
			}
			// The as-cast yields null for any value that is not a WinForms ContextMenu, so such a
			// value clears the menu instead of throwing.
			set
			{
				((Form)this).ContextMenu = value as ContextMenu;
			}
		}

		public IContextMenuStrip ContextMenuStrip
		{
			get
			{
				return base.ContextMenuStrip;
			}
			// As with ContextMenu, anything that is not a ContextMenuStrip becomes null.
			set
			{
				((Form)this).ContextMenuStrip = value as ContextMenuStrip;
			}
		}

		public IControl Parent
		{
			get
			{
				return base.Parent;
			}
			// A value that is not a Control reaches the form as a null Parent.
			set
			{
				((Form)this).Parent = value as Control;
			}
		}

		public IControl TopLevelControl
		{
			get
			{
				return base.TopLevelControl;
			}
		}

		/// <summary>
		/// Exposes the form's ControlCollection through its non-generic IList interface.
		/// </summary>
		public IList Controls
		{
			get 
			{
				return base.Controls;
			}
		}

		public bool DoubleBuffered
		{
			get
			{
				return base.DoubleBuffered;
			}
			set
			{
				base.DoubleBuffered = value;
			}
		}

		/// <summary>
		/// Entry point for IMessageBox. It resets the shared window state, then returns whatever
		/// the helper for the requested button set gets back from ShowDialog.
		/// </summary>
		public DialogResult Show(string title,
			string text,
			MessageBoxButtons buttons,
			MessageBoxIcon icon)
		{
			// Anchors are read before any helper moves buttons. Abort and Ignore are never moved
			// and Retry only moves to its own spot, so the anchors stay the same on later calls.
			this.GetDefaultLocation();
			// Hides every button so that only the set chosen below shows, even when this instance
			// was shown earlier with another set.
			_btnAbort.Visible = false;
			_btnRetry.Visible = false;
			_btnIgnore.Visible = false;
			_btnOK.Visible = false;
			_btnCancel.Visible = false;
			_btnYes.Visible = false;
			_btnNo.Visible = false;
			DisplayIcon(icon);
			// Every branch of the switch overwrites this initial OK.
			DialogResult result = DialogResult.OK;
			this._currentBtns = buttons;
			switch (buttons)
			{
				case MessageBoxButtons.AbortRetryIgnore:
					result = ShowAbortRetryIgnore(title, text);
					break;
				case MessageBoxButtons.OK:
					result = ShowOK(title, text);
					break;
				case MessageBoxButtons.OKCancel:
					result = ShowOKCancel(title, text);
					break;
				case MessageBoxButtons.RetryCancel:
					result = ShowRetryCancel(title, text);
					break;
				case MessageBoxButtons.YesNo:
					result = ShowYesNo(title, text);
					break;
				case MessageBoxButtons.YesNoCancel:
					result = ShowYesNoCancel(title, text);
					break;
				// Values outside the six named sets get the single-OK layout.
				default:
					result = ShowOK(title, text);
					break;
			}
			return result;
		}


		#endregion

		/// <summary>
		/// Both theme overrides only defer to the base implementation.
		/// </summary>
		protected override void UpdateThemeFromBoth()
		{
			base.UpdateThemeFromBoth();
		}

		protected override void UpdateThemeFromTheme(WindowTheme wt)
		{
			base.UpdateThemeFromTheme(wt);
		}

		/// <summary>
		/// The right, centre and left anchors come from Ignore, Retry and Abort, in that order.
		/// </summary>
		private void GetDefaultLocation()
		{
			this._locationRight = this._btnIgnore.Location;
			this._locationCenter = this._btnRetry.Location;
			this._locationLeft = this._btnAbort.Location;
		}
		#region IControl 成员

        /// <summary>
        /// The IControl members below are explicit implementations. Each property forwards to the
        /// form's own property, and each event's add and remove forward to the form's event. So a
        /// handler attached through IControl fires on the window's own events and is removed the
        /// same way.
        /// </summary>
        int IControl.Bottom
        {
            get { return Bottom; }
        }

        bool IControl.CanFocus
        {
            get { return CanFocus; }
        }

        bool IControl.CausesValidation
        {
            get
            {
                return CausesValidation;
            }
            set
            {
                CausesValidation = value;
            }
        }

        event EventHandler IControl.BackColorChanged
        {
            add { BackColorChanged += value; }
            remove { BackColorChanged -= value; }
        }

        event EventHandler IControl.BackgroundImageChanged
        {
            add { BackgroundImageChanged += value; }
            remove { BackgroundImageChanged -= value; }
        }

        event EventHandler IControl.BackgroundImageLayoutChanged
        {
            add
            {
                BackgroundImageLayoutChanged += value;
            }
            remove
            {
                BackgroundImageLayoutChanged -= value;
            }
        }

        event EventHandler IControl.Click
        {
            add { Click += value; }
            remove { Click -= value; }
        }

        event EventHandler IControl.ClientSizeChanged
        {
            add { ClientSizeChanged += value; }
            remove { ClientSizeChanged -= value; }
        }

        event EventHandler IControl.ContextMenuChanged
        {
            add { ContextMenuChanged += value; }
            remove { ContextMenuChanged -= value; }
        }

        event EventHandler IControl.CursorChanged
        {
            add { CursorChanged += value; }
            remove { CursorChanged -= value; }
        }

        event EventHandler IControl.DockChanged
        {
            add { DockChanged += value; }
            remove { DockChanged -= value; }
        }

        event EventHandler IControl.DoubleClick
        {
            add { DoubleClick += value; }
            remove { DoubleClick -= value; }
        }

        event DragEventHandler IControl.DragDrop
        {
            add { DragDrop += value; }
            remove { DragDrop -= value; }
        }

        event DragEventHandler IControl.DragEnter
        {
            add { DragEnter += value; }
            remove { DragEnter -= value; }
        }

        event EventHandler IControl.DragLeave
        {
            add { DragLeave += value; }
            remove { DragLeave -= value; }
        }

        event DragEventHandler IControl.DragOver
        {
            add { DragOver += value; }
            remove { DragOver -= value; }
        }

        event EventHandler IControl.EnabledChanged
        {
            add { EnabledChanged += value; }
            remove { EnabledChanged -= value; }
        }

        event EventHandler IControl.Enter
        {
            add { Enter += value; }
            remove { Enter -= value; }
        }

        event EventHandler IControl.FontChanged
        {
            add { FontChanged += value; }
            remove { FontChanged -= value; }
        }

        event EventHandler IControl.ForeColorChanged
        {
            add { ForeColorChanged += value; }
            remove { ForeColorChanged -= value; }
        }

        event GiveFeedbackEventHandler IControl.GiveFeedback
        {
            add { GiveFeedback += value; }
            remove { GiveFeedback -= value; }
        }

        event EventHandler IControl.GotFocus
        {

            add { GotFocus += value; }
            remove { GotFocus -= value; }
        }

        event HelpEventHandler IControl.HelpRequested
        {
            add { HelpRequested += value; }
            remove { HelpRequested -= value; }
        }

        event InvalidateEventHandler IControl.Invalidated
        {
            add { Invalidated += value; }
            remove { Invalidated -= value; }
        }

        event KeyEventHandler IControl.KeyDown
        {
            add { KeyDown += value; }
            remove { KeyDown -= value; }
        }

        event KeyEventHandler IControl.KeyUp
        {
            add
            {
                KeyUp += value;
            }
            remove
            {
                KeyUp -= value;
            }
        }

        event KeyPressEventHandler IControl.KeyPress
        {
            add { KeyPress += value; }
            remove { KeyPress -= value; }
        }

        event EventHandler IControl.Leave
        {
            add
            {
                Leave += value;
            }
            remove
            {
                Leave -= value;
            }
        }

        event EventHandler IControl.LostFocus
        {
            add
            {
                LostFocus += value;
            }
            remove
            {
                LostFocus -= value;
            }
        }

        event MouseEventHandler IControl.MouseClick
        {
            add { MouseClick += value; }
            remove { MouseClick -= value; }
        }

        event MouseEventHandler IControl.MouseDoubleClick
        {
            add
            {
                MouseDoubleClick += value;
            }
            remove
            {
                MouseDoubleClick -= value;
            }
        }

        event EventHandler IControl.MouseEnter
        {
            add { MouseEnter += value; }
            remove { MouseEnter -= value; }
        }

        event MouseEventHandler IControl.MouseDown
        {
            add { MouseDown += value; }
            remove { MouseDown -= value; }
        }

        event MouseEventHandler IControl.MouseUp
        {
            add { MouseUp += value; }
            remove { MouseUp -= value; }
        }

        event EventHandler IControl.MouseHover
        {
            add { MouseHover += value; }
            remove { MouseHover -= value; }
        }

        event EventHandler IControl.MouseLeave
        {
            add { MouseLeave += value; }
            remove { MouseLeave -= value; }
        }

        event MouseEventHandler IControl.MouseMove
        {
            add
            {
                MouseMove += value;
            }
            remove
            {
                MouseMove -= value;
            }
        }

        event MouseEventHandler IControl.MouseWheel
        {
            add { MouseWheel += value; }
            remove { MouseWheel -= value; }
        }

        event EventHandler IControl.ParentChanged
        {
            add { ParentChanged += value; }
            remove { ParentChanged -= value; }
        }

        event EventHandler IControl.RegionChanged
        {
            add { RegionChanged += value; }
            remove { RegionChanged -= value; }
        }

        event EventHandler IControl.Resize
        {
            add { Resize += value; }
            remove { Resize -= value; }
        }

        event EventHandler IControl.SizeChanged
        {
            add { SizeChanged += value; }
            remove { SizeChanged -= value; }
        }

        event EventHandler IControl.TabIndexChanged
        {
            add
            {
                TabIndexChanged += value;
            }
            remove
            {
                TabIndexChanged -= value;
            }
        }

        event EventHandler IControl.TabStopChanged
        {
            add
            {
                TabStopChanged += value;
            }
            remove
            {
                TabStopChanged -= value;
            }
        }

        event EventHandler IControl.TextChanged
        {
            add { TextChanged += value; }
            remove { TextChanged -= value; }
        }

        event EventHandler IControl.Validated
        {
            add { Validated += value; }
            remove { Validated -= value; }
        }

        event CancelEventHandler IControl.Validating
        {
            add { Validating += value; }
            remove { Validating -= value; }
        }

        event EventHandler IControl.VisibleChanged
        {
            add { VisibleChanged += value; }
            remove { VisibleChanged -= value; }
        }


        /// <summary>
        /// These read-only state flags pass straight through from the form.
        /// </summary>
        bool IControl.ContainsFocus
        {
            get { return ContainsFocus; }
        }

        bool IControl.Created
        {
            get { return Created; }
        }

        bool IControl.Disposing
        {
            get { return Disposing; }
        }

        bool IControl.Enabled
        {
            get
            {
                return Enabled;
            }
            set
            {
                Enabled = value;
            }
        }

        bool IControl.HasChildren
        {
            get { return HasChildren; }
        }

        /// <summary>
        /// Size and position setters act on the window itself. Growth made by AdjustLayout shows up
        /// in these values.
        /// </summary>
        int IControl.Height
        {
            get
            {
                return Height;
            }
            set
            {
                Height = value;
            }
        }

        ImeMode IControl.ImeMode
        {
            get { return ImeMode; }
            set { ImeMode = value; }
        }

        bool IControl.IsDisposed
        {
            get { return IsDisposed; }
        }

        int IControl.Left
        {
            get
            {
                return Left;
            }
            set
            {
                Left = value;
            }
        }

        Rectangle IControl.ClientRectangle
        {
            get { return ClientRectangle; }
        }

        Size IControl.ClientSize
        {
            get
            {
                return ClientSize;
            }
            set
            {
                ClientSize = value;
            }
        }

        Point IControl.Location
        {
            get
            {
                return Location;
            }
            set
            {
                Location = value;
            }
        }

        string IControl.Name
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        int IControl.Right
        {
            get { return Right; }
        }

        Size IControl.Size
        {
            get
            {
                return Size;
            }
            set
            {
                Size = value;
            }
        }

        int IControl.TabIndex
        {
            get
            {
                return TabIndex;
            }
            set
            {
                TabIndex = value;
            }
        }

        bool IControl.TabStop
        {
            get
            {
                return TabStop;
            }
            set
            {
                TabStop = value;
            }
        }

        /// <summary>
        /// This is the window's own Tag, not the button Tags that _btnClick reads.
        /// </summary>
        object IControl.Tag
        {
            get
            {
                return Tag;
            }
            set
            {
                Tag = value;
            }
        }

        int IControl.Top
        {
            get
            {
                return Top;
            }
            set
            {
                Top = value;
            }
        }

        bool IControl.UseWaitCursor
        {
            get
            {
                return UseWaitCursor;
            }
            set
            {
                UseWaitCursor = value;
            }
        }

        /// <summary>
        /// Setting Visible shows or hides the window directly, outside the Show and ShowDialog
        /// path.
        /// </summary>
        bool IControl.Visible
        {
            get
            {
                return Visible;
            }
            set
            {
                Visible = value;
            }
        }

        int IControl.Width
        {
            get
            {
                return Width;
            }
            set
            {
                Width = value;
            }
        }

        #endregion
    }
}
