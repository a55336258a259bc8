/*
 * A WinForms Label that fills its client area with a tiled themed image and, when the theme
 * allows, draws its normal text on top, while presenting itself through the ILabel and IControl
 * interfaces. UpdateTheme gives a Theme and parent ThemeObject to a ThemeAdapter, and UpdateSchema
 * then chooses both the image and the _showText flag that OnPaint reads. SetForeColor and
 * SetBackColor apply per-application colors from the adapter and remember the prior color for the
 * Reset methods. Dispose detaches the image, and the explicit IControl members each forward to the
 * inherited Control member.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace SolsaVio.DefaultEx
    {
    /// <summary>
    /// The tiling is done in OnPaint, not in OnPaintBackground, so it lands on top of whatever the
    /// background pass painted, including the transparent parent backdrop.
    /// </summary>
    public class FcuiLabel : Label, 
        ILabel, IThemedControl
        {
        /// <summary>
        /// Adapter keyed by "label"; after UpdateTheme it supplies the images, per-application
        /// colors, element flags and layout path used below.
        /// </summary>
        ThemeAdapter<LabelTheme> _theme;
        /// <summary>
        /// Read by OnPaint to decide whether base.OnPaint runs; it is true until the first
        /// UpdateSchema call, so a label that was never themed still shows its text.
        /// </summary>
        bool _showText = true;
        /// <summary>
        /// Colors saved by SetForeColor and SetBackColor just before they are replaced; Color.Empty
        /// until the first such call, which WinForms reads as inherit from the parent when assigned
        /// back.
        /// </summary>
        Color _oldForeColor;
        Color _oldBackColor;

        /// <summary>
        /// The only constructor: it turns AutoSize on and zeroes margin and padding, and the
        /// transparent back color lets the parent show through wherever the tiled image is
        /// transparent or missing.
        /// </summary>
        public FcuiLabel(string name)
            {
            _theme = new ThemeAdapter<LabelTheme>("label");
            this.Name = name;
            this.AutoSize = true;
            this.BackColor = Color.Transparent;
            this.Margin = new Padding(0);
            this.Padding = new Padding(0);
            }

        #region ILabel Members

        /// <summary>
        /// The getter returns null when the attached WinForms menu is not an IContextMenu; the
        /// setter clears the menu when the value is not a ContextMenu, because 'as' yields null.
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
        /// Same null-on-mismatch casting as ContextMenu, for the strip-based menu.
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
        /// Assigning something that is not a Control sets the parent to null, detaching the label;
        /// the getter returns null for a parent that is not an IControl.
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
        /// Null when there is no top-level control or when it does not implement IControl.
        /// </summary>
        public IControl TopLevelControl
            {
            get
                {
                return base.TopLevelControl as IControl;
                }
            }

        /// <summary>
        /// The live ControlCollection typed as IList; changes through it affect the label's real
        /// children.
        /// </summary>
        public IList Controls
            {
            get
                {
                return base.Controls;
                }
            }

        /// <summary>
        /// Lets code that only holds the interfaces reach the concrete Label instance.
        /// </summary>
        public object GetControlObj()
            {
            return this;
            }

        /// <summary>
        /// Stores the current ForeColor, then asks the adapter for the color tied to appID with the
        /// current color as the second argument. Calling it twice stores the already-themed color
        /// the second time, so a later reset goes back only one step.
        /// </summary>
        public void SetForeColor(string appID)
            {
            _oldForeColor = this.ForeColor;
            this.ForeColor = _theme.GetAppColor(appID, this.ForeColor);
            }

        /// <summary>
        /// BackColor counterpart of SetForeColor; the first saved value is normally
        /// Color.Transparent from the constructor.
        /// </summary>
        public void SetBackColor(string appID)
            {
            _oldBackColor = this.BackColor;
            this.BackColor = _theme.GetAppColor(appID, this.BackColor);
            }

        /// <summary>
        /// Puts back the color SetForeColor last saved, or Color.Empty if it was never called.
        /// </summary>
        public void ResetDefaultForeColor()
            {
            this.ForeColor = _oldForeColor;
            }

        /// <summary>
        /// Puts back the color SetBackColor last saved, or Color.Empty if it was never called.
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
        /// SetTheme runs before any element is read; the AvailableElement image set next is then
        /// replaced, because UpdateSchema assigns Image in both of its branches and also sets
        /// _showText.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
            {
            _theme.SetTheme(theme, parent, this);
            this.Image = _theme.GetImage(_theme.AvailableElement.BgImage);
			UpdateSchema();
            }

		/// <summary>
		/// Refreshes the adapter's schema for this control, then picks the image and text flag.
		/// With merging, the object element's image is tried first and a null GetImage result falls
		/// back to the base element's image; without merging only the base element counts, so Image
		/// may end up null and OnPaint then tiles nothing.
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
                // The text flag comes from ObjElement when it sets show-text, else from Element.
                _showText = _theme.ObjElement.AppResources.ContainsKey("show-text") ? _theme.ObjElement.ShowText : _theme.Element.ShowText;
					
				}
			else
				{
				this.Image = _theme.GetImage(_theme.Element.BgImage);
                // Here _showText follows the base element alone; when it is false OnPaint shows
                // just the tiled image and no text.
                _showText = _theme.Element.ShowText;
				}

			}
         /// <summary>
         /// The TextureBrush tiles the image from the client origin: a 16x16 image on a 100x20
         /// label repeats 6 full times plus a 4-pixel slice across, and one full row plus a 4-pixel
         /// strip down, clipped to the client rectangle.
         /// </summary>
         protected override void OnPaint(PaintEventArgs e)
             {
             try
                {
                Rectangle imgRect = new Rectangle(0, 0, this.Width, this.Height);
                // A label with zero width or height skips the fill entirely, so no brush is built
                // for an empty area.
                if (this.Image != null && imgRect.Width > 0 && imgRect.Height > 0)
                    {
                    // A new brush is made from Image on each paint, and the using block disposes
                    // it before the text step runs.
                    using (TextureBrush b = new TextureBrush(this.Image))
                        {
                        e.Graphics.FillRectangle(b, imgRect);
                        }
                    }
                }
            catch (Exception ex)
                {
                // Any exception from building the brush or filling is written to the trace
                // listeners and swallowed, so painting still moves on to the text step instead of
                // failing the paint call.
                Trace.WriteLine(ex.ToString());
                }

             // When the theme shows text, runs after the fill, so text and the Paint event draw
             // over the tiled background.
             if (_showText)
                 {
                 base.OnPaint(e);
                 }
             }

             /// <summary>
             /// Only when disposing is true is Image cleared, before the base Label disposes; the
             /// image object is detached rather than disposed here, so its owner still controls its
             /// lifetime. When disposing is false only the base call runs.
             /// </summary>
             protected override void Dispose(bool disposing)
            {
            if(disposing)
                {
                Image = null;
                }
            base.Dispose(disposing);
            }

        #endregion

        #region ILabel Members


        /// <summary>
        /// Maps onto the inherited Label.Image, the property UpdateSchema and Dispose assign, so a
        /// later theme update or disposal replaces a value set through this interface.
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
        /// From here on each IControl member forwards to the matching inherited Control member
        /// through base, adding no behavior. BeginInvoke needs a created window handle; WinForms
        /// throws when none exists.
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
        /// Renders through the control's paint path, so the bitmap gets the tiled image and, when
        /// _showText is set, the text.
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
        /// Both overloads queue a repaint that returns through OnPaint, which re-tiles the image
        /// and rereads _showText.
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
        /// Layout stays suspended until ResumeLayout is called on the underlying control.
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
        /// With AutoSize on, as the constructor sets it, WinForms recomputes the size from Text and
        /// Font, so assigned Height, Width or Size values may be overridden.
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

        /// <summary>
        /// IsDisposed turns true only after base.Dispose finishes, by which point the Dispose
        /// override above has already cleared Image.
        /// </summary>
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
        /// The same Name the constructor set from its argument.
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
        /// Each event accessor adds or removes the handler on the inherited event, so handlers
        /// attached through IControl and directly on the Label share one invocation list and can be
        /// removed through either path.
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

        /// <summary>
        /// Click and the mouse events reach subscribers whether or not _showText lets the text
        /// draw; the painting choices do not touch input handling.
        /// </summary>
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
        /// A resize changes how many tiles OnPaint lays down; the tile size stays the image's own
        /// size.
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
        /// TextChanged fires on every Text change even when _showText is false and the text is not
        /// painted; with AutoSize on, such a change can also resize the label.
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
        /// The last forwarded event; while the label is hidden OnPaint is not called, so neither
        /// the tiling nor the text step runs.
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
