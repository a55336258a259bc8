/*
 * Wraps a WinForms PictureBox so callers can drive it through the IPictureBox, IControl and
 * IThemedControl abstractions instead of concrete framework types. Nearly every interface member
 * is an explicit implementation that forwards straight to the inherited PictureBox or Control
 * member, so behaviour, events and threading rules are those of the base control. Members typed by
 * the abstractions convert with the as operator, which yields null whenever the object on the
 * other side is not of the expected type. Theming goes through one ThemeAdapter created at
 * construction; UpdateTheme hands it a theme and parent, then reapplies the schema to this
 * control.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// The explicit implementations are reached only when the instance is seen through an
    /// interface; code holding the concrete type sees the ordinary PictureBox members plus the new
    /// Parent, TopLevelControl and Controls declared here.
    /// </summary>
    public class ElvavelPictureBox : PictureBox, IPictureBox, IControl, IThemedControl
	{
        /// <summary>
        /// Created in the constructor and never reassigned, so whatever UpdateTheme gives it stays
        /// with this control; LayoutPath and both update methods read from it.
        /// </summary>
        private ThemeAdapter<ThemeElement> _theme;

		/// <summary>
		/// The name goes into Control.Name, and every instance builds its adapter with the same
		/// fixed key "picture-box", whatever its name.
		/// </summary>
		public ElvavelPictureBox(string name)
		{
            Name = name;
            _theme = new ThemeAdapter<ThemeElement>("picture-box");
		}

        /// <summary>
        /// Reading gives null when there is no base menu or it does not implement IContextMenu;
        /// assigning an IContextMenu that is not a WinForms ContextMenu sets the base menu to null
        /// instead of throwing.
        /// </summary>
        public IContextMenu ContextMenu
        {
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as ContextMenu; }
        }
        /// <summary>
        /// Same conversion rules as ContextMenu: a value that is not a ContextMenuStrip removes the
        /// current strip.
        /// </summary>
        public IContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as ContextMenuStrip; }
        }
        /// <summary>
        /// Hides Control.Parent. Setting an IControl that is not a Control assigns null, which
        /// detaches this control from its current parent; reading gives null when the parent does
        /// not implement IControl, even though a parent exists.
        /// </summary>
        public new IControl Parent
        {
            get { return base.Parent as IControl; }
            set { base.Parent = value as Control; }
        }
        /// <summary>
        /// Null both when there is no top-level control and when it does not implement IControl.
        /// </summary>
        public new IControl TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }
        /// <summary>
        /// Returns the live child collection itself, not a copy, so changes made through this list
        /// change the control's children.
        /// </summary>
        public new IList Controls
        {
            get { return base.Controls; }
        }
        /// <summary>
        /// Returns the instance itself, giving interface-only callers the concrete PictureBox
        /// behind the abstractions.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }
    
        /// <summary>
        /// Read from the adapter on every access, so it follows the adapter's current state rather
        /// than a value cached here.
        /// </summary>
        public string LayoutPath { get { return _theme.LayoutPath;} }
		
		/// <summary>
		/// Order matters: the adapter receives the new theme and parent first, and only then is the
		/// schema reapplied, so UpdateSchema works against the theme just set.
		/// </summary>
		public void UpdateTheme(Theme theme, ThemeObject parent)
		{
			_theme.SetTheme(theme, parent, this);
			UpdateSchema();
		}

		/// <summary>
		/// Can be called alone to reapply the current schema to this control without changing the
		/// theme.
		/// </summary>
		public void UpdateSchema()
		{
            _theme.UpdateSchema(this);
		}

        /// <summary>
        /// Load() reads the current ImageLocation; Load(string) sets ImageLocation to the argument
        /// and then loads synchronously.
        /// </summary>
        void IPictureBox.Load()
        { Load(); }
        void IPictureBox.Load(string c)
        { Load(c); }
        /// <summary>
        /// Asynchronous loads report through LoadProgressChanged and LoadCompleted, which the
        /// interface events below subscribe to on the base control.
        /// </summary>
        void IPictureBox.LoadAsync()
        { LoadAsync(); }
        void IPictureBox.LoadAsync(string c)
        { LoadAsync(c); }
        BorderStyle IPictureBox.BorderStyle { get { return BorderStyle; } set { BorderStyle = value; } }
        Image IPictureBox.ErrorImage { get { return ErrorImage; } set { ErrorImage = value; }}
        Image IPictureBox.Image { get { return Image; } set { Image = value; }}
        string IPictureBox.ImageLocation { get { return ImageLocation; } set { ImageLocation = value; } }
        Image IPictureBox.InitialImage { get { return InitialImage; } set { InitialImage = value; } }
        PictureBoxSizeMode IPictureBox.SizeMode { get { return SizeMode; } set { SizeMode = value; } }
        /// <summary>
        /// When true, the base control loads synchronously even through LoadAsync.
        /// </summary>
        bool IPictureBox.WaitOnLoad { get { return WaitOnLoad; } set { WaitOnLoad = value; } }
        event AsyncCompletedEventHandler IPictureBox.LoadCompleted { add { LoadCompleted += value; } remove { LoadCompleted -= value; } }
        event ProgressChangedEventHandler IPictureBox.LoadProgressChanged { add { LoadProgressChanged += value; } remove { LoadProgressChanged -= value; } }
        /// <summary>
        /// Bound through base.Paint so handlers attach to the inherited Control event.
        /// </summary>
        event PaintEventHandler IPictureBox.Paint { add { base.Paint += value; } remove { base.Paint -= value; } }
        /// <summary>
        /// Forwards to Control.BeginInvoke, which queues the delegate onto the thread owning the
        /// control's handle and returns without waiting for it to run.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate c){ return BeginInvoke(c);}
        void IControl.BringToFront(){ BringToFront();}
        void IControl.DrawToBitmap(Bitmap c, Rectangle e){ DrawToBitmap(c,e);}
        DragDropEffects IControl.DoDragDrop(object c, DragDropEffects e){ return DoDragDrop(c,e);}
        bool IControl.Focus(){ return Focus();}
        void IControl.Hide(){ Hide();}
        void IControl.Invalidate(){ Invalidate();}
        void IControl.Invalidate(Rectangle c){ Invalidate(c);}
        void IControl.PerformLayout(){ PerformLayout();}
        Point IControl.PointToClient(Point c){ return PointToClient(c);}
        Point IControl.PointToScreen(Point c){ return PointToScreen(c);}
        Rectangle IControl.RectangleToClient(Rectangle c){ return RectangleToClient(c);}
        Rectangle IControl.RectangleToScreen(Rectangle c){ return RectangleToScreen(c);}
        void IControl.Select(){ Select();}
        void IControl.SendToBack(){ SendToBack();}
        void IControl.Show(){ Show();}
        void IControl.SuspendLayout(){ SuspendLayout();}
        /// <summary>
        /// Update repaints already invalidated regions immediately, whereas Invalidate only marks
        /// them for a later paint.
        /// </summary>
        void IControl.Update(){ Update();}
        /// <summary>
        /// Bottom and Right are computed by the base control as Top + Height and Left + Width, for
        /// example Top 10 and Height 40 give Bottom 50, so they have no setters.
        /// </summary>
        int IControl.Bottom { get { return Bottom; } }
        bool IControl.CanFocus { get { return CanFocus; } }
        bool IControl.CausesValidation { get { return CausesValidation; } set { CausesValidation = value; } }
        Rectangle IControl.ClientRectangle { get { return ClientRectangle; } }
        Size IControl.ClientSize { get { return ClientSize; } set { ClientSize = value; } }
        bool IControl.ContainsFocus { get { return ContainsFocus; } }
        bool IControl.Created { get { return Created; } }
        /// <summary>
        /// Disposing is true only while disposal is in progress; IsDisposed stays true once it has
        /// finished.
        /// </summary>
        bool IControl.Disposing { get { return Disposing; } }
        bool IControl.Enabled { get { return Enabled; } set { Enabled = value; } }
        bool IControl.HasChildren { get { return HasChildren; } }
        int IControl.Height { get { return Height; } set { Height = value; } }
        ImeMode IControl.ImeMode { get { return ImeMode; } set { ImeMode = value; } }
        bool IControl.IsDisposed { get { return IsDisposed; } }
        int IControl.Left { get { return Left; } set { Left = value; } }
        Point IControl.Location { get { return Location; } set { Location = value; } }
        string IControl.Name { get { return Name; } set { Name = value; } }
        int IControl.Right { get { return Right; } }
        Size IControl.Size { get { return Size; } set { Size = value; } }
        int IControl.TabIndex { get { return TabIndex; } set { TabIndex = value; } }
        bool IControl.TabStop { get { return TabStop; } set { TabStop = value; } }
        object IControl.Tag { get { return Tag; } set { Tag = value; } }
        int IControl.Top { get { return Top; } set { Top = value; } }
        bool IControl.UseWaitCursor { get { return UseWaitCursor; } set { UseWaitCursor = value; } }
        bool IControl.Visible { get { return Visible; } set { Visible = value; } }
        int IControl.Width { get { return Width; } set { Width = value; } }
        /// <summary>
        /// Each accessor adds or removes the handler on the same-named inherited event, so a
        /// handler attached through IControl and one attached directly form the same subscription
        /// and either route can remove it.
        /// </summary>
        event EventHandler IControl.BackColorChanged { add { BackColorChanged += value; } remove { BackColorChanged -= value; } }
        event EventHandler IControl.BackgroundImageChanged { add { BackgroundImageChanged += value; } remove { BackgroundImageChanged -= value; } }
        event EventHandler IControl.BackgroundImageLayoutChanged { add { BackgroundImageLayoutChanged += value; } remove { BackgroundImageLayoutChanged -= value; } }
        event EventHandler IControl.Click { add { Click += value; } remove { Click -= value; } }
        event EventHandler IControl.ClientSizeChanged { add { ClientSizeChanged += value; } remove { ClientSizeChanged -= value; } }
        event EventHandler IControl.ContextMenuChanged { add { ContextMenuChanged += value; } remove { ContextMenuChanged -= value; } }
        event EventHandler IControl.CursorChanged { add { CursorChanged += value; } remove { CursorChanged -= value; } }
        event EventHandler IControl.DockChanged { add { DockChanged += value; } remove { DockChanged -= value; } }
        event EventHandler IControl.DoubleClick { add { DoubleClick += value; } remove { DoubleClick -= value; } }
        event DragEventHandler IControl.DragDrop { add { DragDrop += value; } remove { DragDrop -= value; } }
        event DragEventHandler IControl.DragEnter { add { DragEnter += value; } remove { DragEnter -= value; } }
        event EventHandler IControl.DragLeave { add { DragLeave += value; } remove { DragLeave -= value; } }
        event DragEventHandler IControl.DragOver { add { DragOver += value; } remove { DragOver -= value; } }
        event EventHandler IControl.EnabledChanged { add { EnabledChanged += value; } remove { EnabledChanged -= value; } }
        event EventHandler IControl.Enter { add { Enter += value; } remove { Enter -= value; } }
        event EventHandler IControl.FontChanged { add { FontChanged += value; } remove { FontChanged -= value; } }
        event EventHandler IControl.ForeColorChanged { add { ForeColorChanged += value; } remove { ForeColorChanged -= value; } }
        event GiveFeedbackEventHandler IControl.GiveFeedback { add { GiveFeedback += value; } remove { GiveFeedback -= value; } }
        event EventHandler IControl.GotFocus { add { GotFocus += value; } remove { GotFocus -= value; } }
        event HelpEventHandler IControl.HelpRequested { add { HelpRequested += value; } remove { HelpRequested-= value; } }
        event InvalidateEventHandler IControl.Invalidated { add { Invalidated += value; } remove { Invalidated-= value; } }
        event KeyEventHandler IControl.KeyDown { add { KeyDown += value; } remove { KeyDown -= value; } }
        event KeyEventHandler IControl.KeyUp { add { KeyUp += value; } remove { KeyUp -= value; } }
        event KeyPressEventHandler IControl.KeyPress { add { KeyPress += value; } remove { KeyPress -= value; } }
        event EventHandler IControl.Leave { add { Leave += value; } remove { Leave -= value; } }
        event EventHandler IControl.LostFocus { add { LostFocus += value; } remove { LostFocus -= value; } }
        event MouseEventHandler IControl.MouseClick { add { MouseClick += value; } remove { MouseClick -= value; } }
        event MouseEventHandler IControl.MouseDoubleClick { add { MouseDoubleClick += value; } remove { MouseDoubleClick -= value; } }
        event EventHandler IControl.MouseEnter { add { MouseEnter += value; } remove { MouseEnter -= value; } }
        event MouseEventHandler IControl.MouseDown { add { MouseDown += value; } remove { MouseDown -= value; } }
        event MouseEventHandler IControl.MouseUp { add { MouseUp += value; } remove { MouseUp -= value; } }
        event EventHandler IControl.MouseHover { add { MouseHover += value; } remove { MouseHover -= value; } }
        event EventHandler IControl.MouseLeave { add { MouseLeave += value; } remove { MouseLeave -= value; } }
        event MouseEventHandler IControl.MouseMove { add { MouseMove += value; } remove { MouseMove -= value; } }
        event MouseEventHandler IControl.MouseWheel { add { MouseWheel += value; } remove { MouseWheel -= value; } }
        event EventHandler IControl.ParentChanged { add { ParentChanged += value; } remove { ParentChanged -= value; } }
        event EventHandler IControl.RegionChanged { add { RegionChanged += value; } remove { RegionChanged -= value; } }
        event EventHandler IControl.Resize { add { Resize += value; } remove { Resize -= value; } }
        event EventHandler IControl.SizeChanged { add { SizeChanged += value; } remove { SizeChanged -= value; } }
        event EventHandler IControl.TabIndexChanged { add { TabIndexChanged += value; } remove { TabIndexChanged -= value; } }
        event EventHandler IControl.TabStopChanged { add { TabStopChanged += value; } remove { TabStopChanged -= value; } }
        event EventHandler IControl.TextChanged { add { TextChanged += value; } remove { TextChanged -= value; } }
        event EventHandler IControl.Validated { add { Validated += value; } remove { Validated -= value; } }
        event CancelEventHandler IControl.Validating { add { Validating += value; } remove { Validating -= value; } }
        event EventHandler IControl.VisibleChanged { add { VisibleChanged += value; } remove { VisibleChanged -= value; } }
	}
}
