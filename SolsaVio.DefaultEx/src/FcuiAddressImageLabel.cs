/*
 * A WinForms Label that paints only a themed background image, stretched over its whole client
 * area, and presents itself through the ILabel and IControl interfaces. UpdateTheme gives a Theme
 * and parent ThemeObject to a ThemeAdapter, and UpdateSchema then picks the final image from the
 * adapter's object element or its base element. SetForeColor and SetBackColor swap in
 * per-application colors from the same adapter and keep the previous color so the Reset methods
 * can put it back. The explicit IControl members each forward to the inherited Control member, and
 * the ILabel properties cast between WinForms types and the interface types where the two differ.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace SolsaVio.DefaultEx
	{
    /// <summary>
    /// Because OnPaint never calls the base Label painting, the Text property shows nothing on
    /// screen; it still feeds AutoSize, which sizes the label from Text and Font, and that size
    /// decides how far the image is stretched.
    /// </summary>
    public class FcuiAddressImageLabel : Label, ILabel, IThemedControl
        {
        /// <summary>
        /// Adapter keyed by "label"; after UpdateTheme it holds the current theme and supplies the
        /// images, the per-application colors and the layout path used below.
        /// </summary>
        ThemeAdapter<LabelTheme> _theme;
        /// <summary>
        /// Starts true and is reassigned by each UpdateSchema call from whichever theme element the
        /// branch there reads.
        /// </summary>
        bool _showText = true;
        /// <summary>
        /// Saved by SetForeColor and SetBackColor just before they overwrite the color; until the
        /// first such call these hold Color.Empty, which WinForms treats as inherit from the parent
        /// when assigned back.
        /// </summary>
        Color _oldForeColor;
        Color _oldBackColor;

        /// <summary>
        /// Builds a zero-margin, zero-padding, auto-sizing label with a transparent back color, so
        /// the parent shows through wherever no image covers it, for example before any theme has
        /// been applied.
        /// </summary>
        public FcuiAddressImageLabel(string name)
            {
            _theme = new ThemeAdapter<LabelTheme>("label");
            this.Name = name;
            this.AutoSize = true;
            this.BackColor = Color.Transparent;
            this.Margin = new Padding(0);
            this.Padding = new Padding(0);
            }

        /// <summary>
        /// Same setup as the other constructor but lets the caller turn AutoSize off; with autosize
        /// false the label keeps whatever Size it is given, and since OnPaint stretches the image
        /// to Width by Height, that fixed size decides the scaling.
        /// </summary>
        public FcuiAddressImageLabel(string name, bool autosize)
            {
            _theme = new ThemeAdapter<LabelTheme>("label");
            this.Name = name;
            this.AutoSize = autosize;
            this.BackColor = Color.Transparent;
            this.Margin = new Padding(0);
            this.Padding = new Padding(0);
            }
        #region ILabel Members

        /// <summary>
        /// Both directions cast with 'as': the getter yields null when the attached WinForms menu
        /// does not implement IContextMenu, and the setter assigns null, removing any menu, when
        /// the value is not a ContextMenu.
        /// </summary>
        public IContextMenu ContextMenu
            {
            get
                {
                return base.ContextMenu as IContextMenu;
                }
            set
                {
                base.ContextMenu = value as ContextMenu;
                }
            }

        /// <summary>
        /// Same null-on-mismatch casting as ContextMenu, applied to the strip-based menu.
        /// </summary>
        public IContextMenuStrip ContextMenuStrip
            {
            get
                {
                return base.ContextMenuStrip as IContextMenuStrip;
                }
            set
                {
                base.ContextMenuStrip = value as ContextMenuStrip;
                }
            }

        /// <summary>
        /// Setting a value that is not a Control assigns null, which takes the label out of its
        /// current parent's Controls; the getter returns null for a parent that does not implement
        /// IControl.
        /// </summary>
        public IControl Parent
            {
            get
                {
                return base.Parent as IControl;
                }
            set
                {
                base.Parent = value as Control;
                }
            }

        /// <summary>
        /// Null when the label has no top-level control yet or when that control does not implement
        /// IControl.
        /// </summary>
        public IControl TopLevelControl
            {
            get
                {
                return base.TopLevelControl as IControl;
                }
            }

        /// <summary>
        /// Returns the live ControlCollection typed as IList, so adding or removing through it
        /// changes the label's real child controls.
        /// </summary>
        public IList Controls
            {
            get
                {
                return base.Controls;
                }
            }

        /// <summary>
        /// Hands interface-only callers the underlying Label instance so they can reach members the
        /// interfaces do not carry.
        /// </summary>
        public object GetControlObj()
            {
            return this;
            }

        /// <summary>
        /// Saves the current ForeColor, then asks the adapter for the color tied to appID, with the
        /// current color as the second argument. A second call saves the already-themed color, so
        /// ResetDefaultForeColor afterwards returns only to that color, not to the one before the
        /// first call.
        /// </summary>
        public void SetForeColor(string appID)
            {
            _oldForeColor = this.ForeColor;
            this.ForeColor = _theme.GetAppColor(appID, this.ForeColor);
            }

        /// <summary>
        /// Mirrors SetForeColor for BackColor; the first saved value is usually Color.Transparent,
        /// set by the constructors.
        /// </summary>
        public void SetBackColor(string appID)
            {
            _oldBackColor = this.BackColor;
            this.BackColor = _theme.GetAppColor(appID, this.BackColor);
            }

        /// <summary>
        /// Restores whatever SetForeColor last saved; with no earlier SetForeColor call that is
        /// Color.Empty.
        /// </summary>
        public void ResetDefaultForeColor()
            {
            this.ForeColor = _oldForeColor;
            }

        /// <summary>
        /// Restores the back color saved by the latest SetBackColor call, or Color.Empty if there
        /// was none.
        /// </summary>
        public void ResetDefaultBackColor()
            {
            this.BackColor = _oldBackColor;
            }

        public string LayoutPath
            {
            get
                {
                return _theme.LayoutPath;
                }
            }
        /// <summary>
        /// SetTheme runs before any element is read. The AvailableElement image is assigned next,
        /// and then UpdateSchema assigns Image again in both of its branches, so the image left on
        /// the label is the one UpdateSchema picks.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
            {
            _theme.SetTheme(theme, parent, this);
            this.Image = _theme.GetImage(_theme.AvailableElement.BgImage);
			UpdateSchema();
            }

		/// <summary>
		/// Lets the adapter refresh its schema for this control, then picks the image and text
		/// flag. With ShouldMergeTheme the object element's image wins and the base element is only
		/// a fallback: when GetImage returns null for the object element, the base element's image
		/// is used. Without merging only the base element counts, and its image may be null.
		/// </summary>
		public void UpdateSchema()
			{
			_theme.UpdateSchema(this);

			if(_theme.ShouldMergeTheme)
				{
				Image = _theme.GetImage(_theme.ObjElement.BgImage);
				if(Image == null)
					{
					Image = _theme.GetImage(_theme.Element.BgImage);
					}
                // In the merge branch the text flag comes from the object element even when the
                // image fell back to the base element.
                _showText = _theme.ObjElement.ShowText;
					
				}
			else
				{
				this.Image = _theme.GetImage(_theme.Element.BgImage);
                _showText = _theme.Element.ShowText;
				}

			}
         /// <summary>
         /// Draws only the image, scaled to the full client size without keeping its aspect ratio:
         /// a 16x16 image on a 120x24 label is stretched to 120x24. base.OnPaint is not called, so
         /// the Label's text, its own ImageAlign placement of Image and handlers of the Paint event
         /// are skipped; with no Image nothing is drawn over the background.
         /// </summary>
         protected override void OnPaint(PaintEventArgs e)
            {
             Rectangle imgRect = new Rectangle(0, 0, this.Width, this.Height);
             if (this.Image != null)
                 {
                 e.Graphics.DrawImage(this.Image, imgRect);
                 }
            }

      #endregion

        #region ILabel Members


        /// <summary>
        /// Maps onto the inherited Label.Image, the same property UpdateTheme and UpdateSchema
        /// assign, so the next theme update replaces any image set through this interface.
        /// </summary>
        Image ILabel.Image
            {
            get
                {
                return this.Image;
                }
            set
                {
                this.Image = value;
                }
            }

        #region IControl Members

        /// <summary>
        /// From here on each IControl member forwards to the same-named inherited Control member
        /// through base, so a call made through the interface acts exactly like one made on the
        /// Label. BeginInvoke needs a created window handle; WinForms throws when none exists.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate method)
            {
            return base.BeginInvoke(method);
            }

        void IControl.BringToFront()
            {
            base.BringToFront();
            }

        /// <summary>
        /// Renders the control through its paint path into the caller's bitmap at targetBounds, so
        /// the result shows the stretched image from OnPaint rather than label text.
        /// </summary>
        void IControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
            {
            base.DrawToBitmap(bitmap, targetBounds);
            }

        DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects)
            {
            return base.DoDragDrop(data, allowedEffects);
            }

        bool IControl.Focus()
            {
            return base.Focus();
            }

        void IControl.Hide()
            {
            base.Hide();
            }

        /// <summary>
        /// Both overloads queue a repaint that comes back through OnPaint; the rectangle form
        /// limits it to that client-area region.
        /// </summary>
        void IControl.Invalidate()
            {
            base.Invalidate();
            }

        void IControl.Invalidate(Rectangle rc)
            {
            base.Invalidate(rc);
            }

        void IControl.PerformLayout()
            {
            base.PerformLayout();
            }

        Point IControl.PointToClient(Point p)
            {
            return base.PointToClient(p);
            }

        Point IControl.PointToScreen(Point p)
            {
            return base.PointToScreen(p);
            }

        Rectangle IControl.RectangleToClient(Rectangle r)
            {
            return base.RectangleToClient(r);
            }

        Rectangle IControl.RectangleToScreen(Rectangle r)
            {
            return base.RectangleToScreen(r);
            }

        void IControl.Select()
            {
            base.Select();
            }

        void IControl.SendToBack()
            {
            base.SendToBack();
            }

        void IControl.Show()
            {
            base.Show();
            }

        /// <summary>
        /// Layout stays suspended until a matching ResumeLayout is called on the underlying
        /// control.
        /// </summary>
        void IControl.SuspendLayout()
            {
            base.SuspendLayout();
            }

        void IControl.Update()
            {
            base.Update();
            }

        int IControl.Bottom
            {
            get
                {
                return base.Bottom;
                }
            }

        bool IControl.CanFocus
            {
            get
                {
                return base.CanFocus;
                }
            }

        bool IControl.CausesValidation
            {
            get
                {
                return base.CausesValidation;
                }
            set
                {
                base.CausesValidation = value;
                }
            }

        Rectangle IControl.ClientRectangle
            {
            get
                {
                return base.ClientRectangle;
                }
            }

        Size IControl.ClientSize
            {
            get
                {
                return base.ClientSize;
                }
            set
                {
                base.ClientSize = value;
                }
            }

        bool IControl.ContainsFocus
            {
            get
                {
                return base.ContainsFocus;
                }
            }

        bool IControl.Created
            {
            get
                {
                return base.Created;
                }
            }

        /// <summary>
        /// Disposing is true only while disposal is under way, IsDisposed only once it has
        /// finished; both report the base values unchanged.
        /// </summary>
        bool IControl.Disposing
            {
            get
                {
                return base.Disposing;
                }
            }

        bool IControl.Enabled
            {
            get
                {
                return base.Enabled;
                }
            set
                {
                base.Enabled = value;
                }
            }

        bool IControl.HasChildren
            {
            get
                {
                return base.HasChildren;
                }
            }

        /// <summary>
        /// With AutoSize on, the default from the one-argument constructor, WinForms recomputes the
        /// size from Text and Font, so values assigned to Height, Width or Size may not stick.
        /// </summary>
        int IControl.Height
            {
            get
                {
                return base.Height;
                }
            set
                {
                base.Height = value;
                }
            }

        ImeMode IControl.ImeMode
            {
            get
                {
                return base.ImeMode;
                }
            set
                {
                base.ImeMode = value;
                }
            }

        bool IControl.IsDisposed
            {
            get
                {
                return base.IsDisposed;
                }
            }

        int IControl.Left
            {
            get
                {
                return base.Left;
                }
            set
                {
                base.Left = value;
                }
            }

        Point IControl.Location
            {
            get
                {
                return base.Location;
                }
            set
                {
                base.Location = value;
                }
            }

        /// <summary>
        /// This is the same Name both constructors set from their name argument.
        /// </summary>
        string IControl.Name
            {
            get
                {
                return base.Name;
                }
            set
                {
                base.Name = value;
                }
            }

        int IControl.Right
            {
            get
                {
                return base.Right;
                }
            }

        Size IControl.Size
            {
            get
                {
                return base.Size;
                }
            set
                {
                base.Size = value;
                }
            }

        int IControl.TabIndex
            {
            get
                {
                return base.TabIndex;
                }
            set
                {
                base.TabIndex = value;
                }
            }

        bool IControl.TabStop
            {
            get
                {
                return base.TabStop;
                }
            set
                {
                base.TabStop = value;
                }
            }

        object IControl.Tag
            {
            get
                {
                return base.Tag;
                }
            set
                {
                base.Tag = value;
                }
            }

        int IControl.Top
            {
            get
                {
                return base.Top;
                }
            set
                {
                base.Top = value;
                }
            }

        bool IControl.UseWaitCursor
            {
            get
                {
                return base.UseWaitCursor;
                }
            set
                {
                base.UseWaitCursor = value;
                }
            }

        bool IControl.Visible
            {
            get
                {
                return base.Visible;
                }
            set
                {
                base.Visible = value;
                }
            }

        int IControl.Width
            {
            get
                {
                return base.Width;
                }
            set
                {
                base.Width = value;
                }
            }

        /// <summary>
        /// Each event accessor adds or removes the handler on the inherited event, so subscribing
        /// through IControl and directly on the Label share one invocation list, and removing
        /// through either path takes the handler off.
        /// </summary>
        event EventHandler IControl.BackColorChanged
            {
            add
                {
                base.BackColorChanged += value;
                }
            remove
                {
                base.BackColorChanged -= value;
                }
            }

        event EventHandler IControl.BackgroundImageChanged
            {
            add
                {
                base.BackgroundImageChanged += value;
                }
            remove
                {
                base.BackgroundImageChanged -= value;
                }
            }

        event EventHandler IControl.BackgroundImageLayoutChanged
            {
            add
                {
                base.BackgroundImageLayoutChanged += value;
                }
            remove
                {
                base.BackgroundImageLayoutChanged -= value;
                }
            }

        event EventHandler IControl.Click
            {
            add
                {
                base.Click += value;
                }
            remove
                {
                base.Click -= value;
                }
            }

        event EventHandler IControl.ClientSizeChanged
            {
            add
                {
                base.ClientSizeChanged += value;
                }
            remove
                {
                base.ClientSizeChanged -= value;
                }
            }

        event EventHandler IControl.ContextMenuChanged
            {
            add
                {
                base.ContextMenuChanged += value;
                }
            remove
                {
                base.ContextMenuChanged -= value;
                }
            }

        event EventHandler IControl.CursorChanged
            {
            add
                {
                base.CursorChanged += value;
                }
            remove
                {
                base.CursorChanged -= value;
                }
            }

        event EventHandler IControl.DockChanged
            {
            add
                {
                base.DockChanged += value;
                }
            remove
                {
                base.DockChanged -= value;
                }
            }

        event EventHandler IControl.DoubleClick
            {
            add
                {
                base.DoubleClick += value;
                }
            remove
                {
                base.DoubleClick -= value;
                }
            }

        event DragEventHandler IControl.DragDrop
            {
            add
                {
                base.DragDrop += value;
                }
            remove
                {
                base.DragDrop -= value;
                }
            }

        event DragEventHandler IControl.DragEnter
            {
            add
                {
                base.DragEnter += value;
                }
            remove
                {
                base.DragEnter -= value;
                }
            }

        event EventHandler IControl.DragLeave
            {
            add
                {
                base.DragLeave += value;
                }
            remove
                {
                base.DragLeave -= value;
                }
            }

        event DragEventHandler IControl.DragOver
            {
            add
                {
                base.DragOver += value;
                }
            remove
                {
                base.DragOver -= value;
                }
            }

        event EventHandler IControl.EnabledChanged
            {
            add
                {
                base.EnabledChanged += value;
                }
            remove
                {
                base.EnabledChanged -= value;
                }
            }

        event EventHandler IControl.Enter
            {
            add
                {
                base.Enter += value;
                }
            remove
                {
                base.Enter -= value;
                }
            }

        event EventHandler IControl.FontChanged
            {
            add
                {
                base.FontChanged += value;
                }
            remove
                {
                base.FontChanged -= value;
                }
            }

        event EventHandler IControl.ForeColorChanged
            {
            add
                {
                base.ForeColorChanged += value;
                }
            remove
                {
                base.ForeColorChanged -= value;
                }
            }

        event GiveFeedbackEventHandler IControl.GiveFeedback
            {
            add
                {
                base.GiveFeedback += value;
                }
            remove
                {
                base.GiveFeedback -= value;
                }
            }

        event EventHandler IControl.GotFocus
            {
            add
                {
                base.GotFocus += value;
                }
            remove
                {
                base.GotFocus -= value;
                }
            }

        event HelpEventHandler IControl.HelpRequested
            {
            add
                {
                base.HelpRequested += value;
                }
            remove
                {
                base.HelpRequested -= value;
                }
            }

        event InvalidateEventHandler IControl.Invalidated
            {
            add
                {
                base.Invalidated += value;
                }
            remove
                {
                base.Invalidated -= value;
                }
            }

        event KeyEventHandler IControl.KeyDown
            {
            add
                {
                base.KeyDown += value;
                }
            remove
                {
                base.KeyDown -= value;
                }
            }

        event KeyEventHandler IControl.KeyUp
            {
            add
                {
                base.KeyUp += value;
                }
            remove
                {
                base.KeyUp -= value;
                }
            }

        event KeyPressEventHandler IControl.KeyPress
            {
            add
                {
                base.KeyPress += value;
                }
            remove
                {
                base.KeyPress -= value;
                }
            }

        event EventHandler IControl.Leave
            {
            add
                {
                base.Leave += value;
                }
            remove
                {
                base.Leave -= value;
                }
            }

        event EventHandler IControl.LostFocus
            {
            add
                {
                base.LostFocus += value;
                }
            remove
                {
                base.LostFocus -= value;
                }
            }

        event MouseEventHandler IControl.MouseClick
            {
            add
                {
                base.MouseClick += value;
                }
            remove
                {
                base.MouseClick -= value;
                }
            }

        event MouseEventHandler IControl.MouseDoubleClick
            {
            add
                {
                base.MouseDoubleClick += value;
                }
            remove
                {
                base.MouseDoubleClick -= value;
                }
            }

        event EventHandler IControl.MouseEnter
            {
            add
                {
                base.MouseEnter += value;
                }
            remove
                {
                base.MouseEnter -= value;
                }
            }

        event MouseEventHandler IControl.MouseDown
            {
            add
                {
                base.MouseDown += value;
                }
            remove
                {
                base.MouseDown -= value;
                }
            }

        event MouseEventHandler IControl.MouseUp
            {
            add
                {
                base.MouseUp += value;
                }
            remove
                {
                base.MouseUp -= value;
                }
            }

        event EventHandler IControl.MouseHover
            {
            add
                {
                base.MouseHover += value;
                }
            remove
                {
                base.MouseHover -= value;
                }
            }

        event EventHandler IControl.MouseLeave
            {
            add
                {
                base.MouseLeave += value;
                }
            remove
                {
                base.MouseLeave -= value;
                }
            }

        event MouseEventHandler IControl.MouseMove
            {
            add
                {
                base.MouseMove += value;
                }
            remove
                {
                base.MouseMove -= value;
                }
            }

        event MouseEventHandler IControl.MouseWheel
            {
            add
                {
                base.MouseWheel += value;
                }
            remove
                {
                base.MouseWheel -= value;
                }
            }

        event EventHandler IControl.ParentChanged
            {
            add
                {
                base.ParentChanged += value;
                }
            remove
                {
                base.ParentChanged -= value;
                }
            }

        event EventHandler IControl.RegionChanged
            {
            add
                {
                base.RegionChanged += value;
                }
            remove
                {
                base.RegionChanged -= value;
                }
            }

        /// <summary>
        /// Resize and SizeChanged also fire when AutoSize recomputes the size from Text, and every
        /// size change alters how far OnPaint stretches the image.
        /// </summary>
        event EventHandler IControl.Resize
            {
            add
                {
                base.Resize += value;
                }
            remove
                {
                base.Resize -= value;
                }
            }

        event EventHandler IControl.SizeChanged
            {
            add
                {
                base.SizeChanged += value;
                }
            remove
                {
                base.SizeChanged -= value;
                }
            }

        event EventHandler IControl.TabIndexChanged
            {
            add
                {
                base.TabIndexChanged += value;
                }
            remove
                {
                base.TabIndexChanged -= value;
                }
            }

        event EventHandler IControl.TabStopChanged
            {
            add
                {
                base.TabStopChanged += value;
                }
            remove
                {
                base.TabStopChanged -= value;
                }
            }

        /// <summary>
        /// TextChanged still fires when Text changes even though OnPaint never draws the text; only
        /// the auto-sized dimensions react to it.
        /// </summary>
        event EventHandler IControl.TextChanged
            {
            add
                {
                base.TextChanged += value;
                }
            remove
                {
                base.TextChanged -= value;
                }
            }

        event EventHandler IControl.Validated
            {
            add
                {
                base.Validated += value;
                }
            remove
                {
                base.Validated -= value;
                }
            }

        event System.ComponentModel.CancelEventHandler IControl.Validating
            {
            add
                {
                base.Validating += value;
                }
            remove
                {
                base.Validating -= value;
                }
            }

        /// <summary>
        /// Like the other forwarded events, VisibleChanged adds no logic of its own; hiding the
        /// label simply stops OnPaint from being called.
        /// </summary>
        event EventHandler IControl.VisibleChanged
            {
            add
                {
                base.VisibleChanged += value;
                }
            remove
                {
                base.VisibleChanged -= value;
                }
            }

        #endregion

        #endregion
        }
    }
