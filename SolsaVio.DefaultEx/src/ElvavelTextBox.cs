/*
 * A WinForms text box exposes itself through the ITextBox, IControl and IThemedControl interfaces,
 * and it draws a theme-colored frame over the native single-line border. Most interface members
 * forward to the inherited TextBox or Control member of the same name. Theme state sits in one
 * ThemeAdapter that the constructor creates. UpdateTheme passes the new theme to that adapter and
 * then reapplies the schema to the control. On paint messages, WndProc lets the native control
 * paint first, then builds a Graphics for the window and hands it to OnDrawBorder, which draws the
 * frame and takes ownership of that Graphics.
 */
namespace SolsaVio.DefaultEx
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    
    /// <summary>
    /// ContextMenu, ContextMenuStrip, Parent, TopLevelControl and Controls are public members with
    /// interface types, so they hide the inherited members of the same name when used through this
    /// class; the remaining interface members are implemented explicitly and reach the control only
    /// through an interface reference.
    /// </summary>
    public class ElvavelTextBox : System.Windows.Forms.TextBox, ITextBox, IControl, IThemedControl
    {
        /// <summary>
        /// Assigned once in the constructor, so it is non-null afterwards; OnDrawBorder reads its
        /// AvailableElement.BorderColor and resolves it through GetColor, so the border shown
        /// depends on what SetTheme and UpdateSchema last stored here.
        /// </summary>
        private ThemeAdapter<ThemeElement> _theme;

        /// <summary>
        /// Returns a device context for the whole window, frame included, rather than only the
        /// client area; every handle obtained here must be handed back with ReleaseDC on the same
        /// window handle, which WndProc does after drawing.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr hWnd);

        /// <summary>
        /// Releases a device context from GetWindowDC; WndProc calls it only when GetWindowDC
        /// actually returned a non-zero handle.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// The control starts with a FixedSingle border, which is the only style for which WndProc
        /// draws the themed frame; setting BorderStyle to anything else later turns the custom
        /// frame off and leaves the native border.
        /// </summary>
        public ElvavelTextBox(string name)
            : base()
        {
            this.Name = name;
            this.DoubleBuffered = true;
            // The adapter is keyed as a "text-box" element; LayoutPath, UpdateTheme and
            // UpdateSchema all work through this one instance.
            _theme = new ThemeAdapter<ThemeElement>("text-box");

            this.BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// The getter yields null unless the assigned WinForms menu also implements IContextMenu;
        /// the setter's cast yields null for an IContextMenu that is not a WinForms ContextMenu,
        /// and assigning that null clears any menu already set.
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
        /// Same cast rules as ContextMenu: a strip that is not a WinForms ContextMenuStrip becomes
        /// null on set, and the getter yields null when the current strip does not implement
        /// IContextMenuStrip.
        /// </summary>
        public IContextMenuStrip ContextMenuStrip
        {
            get
            {
                return base.ContextMenuStrip as IContextMenuStrip;
            }
            set
            {
                base.ContextMenuStrip = value as System.Windows.Forms.ContextMenuStrip;
            }
        }
    
        /// <summary>
        /// Setting an IControl that is not a WinForms Control passes null to the base Parent, which
        /// removes this control from its current container instead of moving it.
        /// </summary>
        public IControl Parent
        {
            get
            {
                return base.Parent as IControl;
            }
            set
            {
                base.Parent = value as System.Windows.Forms.Control;
            }
        }

        /// <summary>
        /// Null when the top-level container, usually the form, does not implement IControl, even
        /// though WinForms itself has a top-level control.
        /// </summary>
        public IControl TopLevelControl
        {
            get
            {
                return base.TopLevelControl as IControl;
            }
        }

        /// <summary>
        /// Hands out the live WinForms control collection as an IList, so adding or removing
        /// through it changes the real child controls rather than a copy.
        /// </summary>
        public IList Controls
        {
            get 
            { 
                return base.Controls; 
            }
        }

        /// <summary>
        /// Lets callers that only hold the interface get the underlying WinForms control, for
        /// example to pass it to APIs that need a Control.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }

        public string LayoutPath
        {
            get
            {
                return _theme.LayoutPath;
            }
        }

        /// <summary>
        /// SetTheme must run before UpdateSchema so the schema is applied from the theme just set
        /// rather than the previous one.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            _theme.SetTheme(theme, parent, this);
            this.UpdateSchema();
        }

        public void UpdateSchema()
        {
            _theme.UpdateSchema(this);
        }

        /// <summary>
        /// Owns the Graphics it receives and disposes it before returning, on every non-null path;
        /// an override that does not call this base method must dispose the Graphics itself.
        /// </summary>
        protected virtual void OnDrawBorder(Graphics g)
        {
            if (g == null)
            {
                return;
            }

            // A BorderColor of 0 means nothing is drawn, yet the Graphics is still disposed at the
            // end.
            if (_theme.AvailableElement.BorderColor != 0)
            {
                using (Pen pen = new Pen (_theme.GetColor(_theme.AvailableElement.BorderColor)))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    // The rectangle is shrunk by one pixel because a one-pixel pen draws on the
                    // right and bottom coordinates inclusively: for a 100 by 20 control the
                    // rectangle runs 0..99 and 0..19, putting the lines on the last pixel column
                    // and row instead of just outside the window.
                    g.DrawRectangle(pen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                }
            }

            g.Dispose();
        }

        protected override void WndProc(ref Message m)
        {
            // The native control paints first, so the themed frame drawn afterwards lands on top
            // and is not painted over by the default border.
            base.WndProc(ref m);

            // WM_PAINT or WM_CTLCOLOREDIT
            if (15 == m.Msg || 307 == m.Msg)
            {
                // Only the FixedSingle style gets the themed frame, which matches the one-pixel
                // line OnDrawBorder draws over the native single border.
                if (BorderStyle.FixedSingle == this.BorderStyle)
                {
                    // This graphics object is disposed inside OnDrawBorder, so it is not used
                    // again after that call.
                    // The window device context covers the whole control, including the frame.
                    // Only Windows has one; elsewhere the client area's graphics are used.
                    IntPtr hdc = Environment.OSVersion.Platform == PlatformID.Win32NT ? GetWindowDC(this.Handle) : IntPtr.Zero;
                    // A Graphics from the window DC has its origin at the window's outer corner,
                    // so OnDrawBorder's rectangle sits on the frame; a Graphics from FromHwnd uses
                    // client coordinates, which start inside the frame, so part of that rectangle
                    // can fall outside its drawable area.
                    Graphics g = hdc != IntPtr.Zero ? Graphics.FromHdc(hdc) : Graphics.FromHwnd(this.Handle);
                    this.OnDrawBorder(g);
                    // Release happens after OnDrawBorder has already disposed the Graphics, so no
                    // drawing is still using the DC; a Graphics made by FromHwnd owns its own DC
                    // and needs no release here.
                    if (hdc != IntPtr.Zero) ReleaseDC(this.Handle, hdc);
                }
            }
        }

        /// <summary>
        /// Inside an explicit implementation, this.AppendText resolves to the inherited public
        /// TextBoxBase method, not to this interface member, so the call forwards instead of
        /// recursing; the other ITextBox methods below rely on the same rule.
        /// </summary>
        void ITextBox.AppendText(string value)
        { 
            this.AppendText(value); 
        }

        void ITextBox.Clear()
        { 
            this.Clear(); 
        }

        void ITextBox.ClearUndo()
        { 
            this.ClearUndo(); 
        }

        void ITextBox.Copy()
        { 
            this.Copy(); 
        }

        void ITextBox.Cut()
        { 
            this.Cut(); 
        }

        void ITextBox.DeselectAll()
        { 
            this.DeselectAll(); 
        }

        /// <summary>
        /// The line number is passed straight to the inherited method, so its handling of lines
        /// beyond the text is what ITextBox callers get.
        /// </summary>
        int ITextBox.GetFirstCharIndexFromLine(int lineNumber)
        {
            return this.GetFirstCharIndexFromLine(lineNumber);
        }
        
        int ITextBox.GetFirstCharIndexOfCurrentLine()
        {
            return this.GetFirstCharIndexOfCurrentLine();
        }
        
        /// <summary>
        /// Calls the inherited Paste directly through base, which does the same as the this-calls
        /// used by the neighbouring members, since this class defines no Paste of its own.
        /// </summary>
        void ITextBox.Paste()
        { 
            base.Paste(); 
        }

        /// <summary>
        /// Start and length are character offsets into Text, as the inherited Select expects.
        /// </summary>
        void ITextBox.Select(int start, int length)
        { 
            this.Select(start, length); 
        }

        void ITextBox.SelectAll()
        { 
            this.SelectAll(); 
        }

        void ITextBox.ScrollToCaret()
        { 
            this.ScrollToCaret(); 
        }

        void ITextBox.Undo()
        { 
            this.Undo(); 
        }

        /// <summary>
        /// Each ITextBox property below reads and writes the inherited TextBox property of the same
        /// name, so a value set through the interface is the same state the designer or direct code
        /// sees.
        /// </summary>
        bool ITextBox.AcceptsReturn
        {
            get { return this.AcceptsReturn; }
            set { this.AcceptsReturn = value; }
        }

        bool ITextBox.AcceptsTab
        {
            get { return this.AcceptsTab; }
            set { this.AcceptsTab = value; }
        }

        AutoCompleteStringCollection ITextBox.AutoCompleteCustomSource
        {
            get { return this.AutoCompleteCustomSource; }
            set { this.AutoCompleteCustomSource = value; }
        }

        AutoCompleteMode ITextBox.AutoCompleteMode
        {
            get { return this.AutoCompleteMode; }
            set { this.AutoCompleteMode = value; }
        }

        AutoCompleteSource ITextBox.AutoCompleteSource
        {
            get { return this.AutoCompleteSource; }
            set { this.AutoCompleteSource = value; }
        }

        bool ITextBox.CanUndo
        {
            get { return this.CanUndo; }
        }

        CharacterCasing ITextBox.CharacterCasing
        {
            get { return this.CharacterCasing; }
            set { this.CharacterCasing = value; }
        }

        /// <summary>
        /// Setting Lines replaces the whole text; the array is handed to the inherited property
        /// unchanged.
        /// </summary>
        string[] ITextBox.Lines
        {
            get { return this.Lines; }
            set { this.Lines = value; }
        }

        /// <summary>
        /// Modified is the inherited dirty flag; setting it through the interface raises
        /// ModifiedChanged like any direct change.
        /// </summary>
        bool ITextBox.Modified
        {
            get { return this.Modified; }
            set { this.Modified = value; }
        }

        char ITextBox.PasswordChar
        {
            get { return this.PasswordChar; }
            set { this.PasswordChar = value; }
        }

        bool ITextBox.ReadOnly
        {
            get { return this.ReadOnly; }
            set { this.ReadOnly = value; }
        }

        ScrollBars ITextBox.ScrollBars
        {
            get { return this.ScrollBars; }
            set { this.ScrollBars = value; }
        }

        /// <summary>
        /// A value set here moves the caret in the real control, which ScrollToCaret then uses.
        /// </summary>
        int ITextBox.SelectionStart
        {
            get { return this.SelectionStart; }
            set { this.SelectionStart = value; }
        }

        HorizontalAlignment ITextBox.TextAlign
        {
            get { return this.TextAlign; }
            set { this.TextAlign = value; }
        }

        bool ITextBox.UseSystemPasswordChar
        {
            get { return this.UseSystemPasswordChar; }
            set { this.UseSystemPasswordChar = value; }
        }
        
        /// <summary>
        /// Handlers added through ITextBox are attached to the control's own event, so the same
        /// delegate can be removed either through the interface or directly on the control.
        /// </summary>
        event EventHandler ITextBox.AcceptsTabChanged
        {
            add { this.AcceptsTabChanged += value; }
            remove { this.AcceptsTabChanged -= value; }
        }

        event EventHandler ITextBox.BorderStyleChanged
        {
            add { this.BorderStyleChanged += value; }
            remove { this.BorderStyleChanged -= value; }
        }

        event EventHandler ITextBox.HideSelectionChanged
        {
            add { this.HideSelectionChanged += value; }
            remove { this.HideSelectionChanged -= value; }
        }

        event EventHandler ITextBox.ModifiedChanged
        {
            add { this.ModifiedChanged += value; }
            remove { this.ModifiedChanged -= value; }
        }

        event EventHandler ITextBox.MultilineChanged
        {
            add { this.MultilineChanged += value; }
            remove { this.MultilineChanged -= value; }
        }

        event EventHandler ITextBox.ReadOnlyChanged
        {
            add { this.ReadOnlyChanged += value; }
            remove { this.ReadOnlyChanged -= value; }
        }

        event EventHandler ITextBox.TextAlignChanged
        {
            add { this.TextAlignChanged += value; } 
            remove { this.TextAlignChanged -= value; }
        }        

        #region implement IControl interface
        #region Methods

        /// <summary>
        /// BeginInvoke queues the delegate onto the thread that owns this control's handle and
        /// returns immediately, so interface holders can update the box from other threads.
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

        /// <summary>
        /// Returns the inherited result, which is false when the control could not take focus, for
        /// example while hidden or disabled.
        /// </summary>
        bool IControl.Focus()
        {
            return this.Focus();
        }

        void IControl.Hide()
        {
            this.Hide();
        }

        /// <summary>
        /// Invalidation schedules a repaint, which runs WndProc again and so redraws the themed
        /// border along with the text.
        /// </summary>
        void IControl.Invalidate()
        {
            this.Invalidate();
        }

        void IControl.Invalidate(Rectangle bounds)
        {
            this.Invalidate(bounds);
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
            this.Select();
        }

        void IControl.SendToBack()
        {
            this.SendToBack();
        }

        void IControl.Show()
        {
            this.Show();
        }

        /// <summary>
        /// Layout suspended here stays suspended until it is resumed on the control itself.
        /// </summary>
        void IControl.SuspendLayout()
        {
            this.SuspendLayout();
        }

        void IControl.Update()
        {
            this.Update();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Bottom is derived from Top plus Height: a box at Top 10 with Height 20 reports 30.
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

        /// <summary>
        /// True only while the control is being disposed; IsDisposed below turns true once disposal
        /// has finished.
        /// </summary>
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

        /// <summary>
        /// Changing Height or Width resizes the window, and the next paint draws the border
        /// rectangle from the new size.
        /// </summary>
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

        /// <summary>
        /// Same property the constructor sets from its name argument.
        /// </summary>
        string IControl.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        /// <summary>
        /// Right is derived from Left plus Width: Left 10 with Width 100 gives 110; it has no
        /// setter.
        /// </summary>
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

        #region Events

        /// <summary>
        /// Each IControl event below adds and removes handlers on the inherited Control event of
        /// the same name, so subscriptions made through the interface behave like direct ones.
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

        /// <summary>
        /// Invalidated fires when part of the control is marked for repaint, ahead of the paint
        /// message that triggers the border redraw.
        /// </summary>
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

        /// <summary>
        /// TextChanged fires for both typed input and text set in code, including AppendText, Clear
        /// and Lines changes made through ITextBox.
        /// </summary>
        event EventHandler IControl.TextChanged
        {
            add { this.TextChanged += value; }
            remove { this.TextChanged -= value; }
        }

        event EventHandler IControl.Validated
        {
            add { this.Validated += value; }
            remove { this.Validated -= value; }
        }

        /// <summary>
        /// A Validating handler that sets Cancel to true keeps focus in this control and stops
        /// Validated from being raised.
        /// </summary>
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
        #endregion
    }
}
