/*
 * Provides a themed window of fixed size that draws its own close box and exposes its Form
 * behaviour through the ICompactWindow and IControl interfaces. Both constructors create the close
 * box first and then turn resizing off. A theme change reaches ThemeMgrThemeChanged, which loads
 * the new theme into _theme and then calls UpdateTheme and UpdateSchema. The Update*From*
 * overrides here read _theme: they place the close box from the theme's rectangle and load its
 * three state images and the background colour. Clicking the close box passes a close system
 * command through WndProc and then closes the form, while most interface members simply forward to
 * the inherited Form and Control members.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Runtime.InteropServices;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Most interface members are explicit implementations, so they can only be reached through a
    /// reference typed as the interface. A variable typed FcuiCompactWindow sees the ordinary Form
    /// members, or the few public ones declared here.
    /// </summary>
    public class FcuiCompactWindow : FcuiBaseForm, ICompactWindow, IDialog, IControl
    {
        [DllImport("User32.dll")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam,
           int lParam);

        #region Variables

        // The close box
        private ElvavelHoverableLabel _closeBox;

        #endregion

        #region Constructors

        /// <summary>
        /// Gives the base form the fixed type key "compact-window". The overrides below cast the
        /// theme elements to CompactWindowTheme, so the element for that key must be of that type.
        /// </summary>
        public FcuiCompactWindow(IThemeManager themeMgr, string name)
            : base(themeMgr, "compact-window", name)
        {
            // Create the close box
            CreateCloseBox();

            // Always refresh on resize
            this.ResizeRedraw = true;

            //禁止改变大小
            this.EnableResize = false;
            // EnableResizeV is a separate flag from EnableResize, so both are cleared. The
            // EnabelResize property further down only reads and writes the first one.
            this.EnableResizeV = false;
        }

        /// <summary>
        /// Does the same setup as the constructor above, except that the caller picks the type key
        /// passed to the base form. The CompactWindowTheme casts in the overrides still require the
        /// theme element for that key to be a CompactWindowTheme, or they throw
        /// InvalidCastException.
        /// </summary>
        public FcuiCompactWindow(IThemeManager themeMgr, string type,
            string name)
            : base(themeMgr, type, name)
        {
            // Create the close box
            CreateCloseBox();

            // Always refresh on resize
            this.ResizeRedraw = true;

            //禁止改变大小
            this.EnableResize = false;
            this.EnableResizeV = false;
        }

        #endregion

        #region Override Methods

        protected override void UpdateThemeFromBoth()
        {
            // The base update runs first, and the close box placement below then reads _theme and
            // _marginRect.
            base.UpdateThemeFromBoth();

            // Update the positioning of the close box
            Rectangle rect =
                ((CompactWindowTheme)_theme.ObjElement).CloseBoxRect;
            // The object-specific element's rectangle wins unless it equals Rectangle.Empty,
            // meaning X, Y, width and height are all zero. In that case the generic element's
            // rectangle is used. A rectangle at (0,0) with a non-zero size is kept as it is.
            if (rect == Rectangle.Empty)
                rect = ((CompactWindowTheme)_theme.Element).CloseBoxRect;

            // The theme rectangle is offset by the margin. For example, a close box rect of
            // (5,3,16,16) with _marginRect.Right of 10 and _marginRect.Top of 4 ends up at
            // location (15,7) with size 16x16.
            rect.X += _marginRect.Right;
            rect.Y += _marginRect.Top;

            // The offset rectangle is split into Location and Size. The Top|Right anchor from
            // CreateCloseBox then keeps the box's distance to the right edge if the width changes
            // afterwards.
            _closeBox.Location = rect.Location;
            _closeBox.Size = rect.Size;
        }

        protected override void UpdateThemeFromTheme(WindowTheme wt)
        {
            base.UpdateThemeFromTheme(wt);

            // Update the positioning of the close box
            Rectangle rect = ((CompactWindowTheme)wt).CloseBoxRect;
            // Uses the same margin offset as UpdateThemeFromBoth, but takes the rectangle only
            // from the given theme. There is no fallback here, so an empty rectangle gives a
            // zero-sized close box at the margin offset.
            rect.X += _marginRect.Right;
            rect.Y += _marginRect.Top;

            _closeBox.Location = rect.Location;
            _closeBox.Size = rect.Size;
        }

        protected override void UpdateSchemaFromBoth()
        {
            base.UpdateSchemaFromBoth();

            // Get the theme
            CompactWindowTheme cwt = (CompactWindowTheme) _theme.ObjElement;
            // Only CloseBox is tested. When it is 0, all three images (normal, hover, push) come
            // from the generic element, so an object element that sets only the hover or push
            // image has no effect.
            if (cwt.CloseBox == 0)
                cwt = (CompactWindowTheme) _theme.Element;

            // Update the close box
            _closeBox.ImageNormal = _theme.GetImage(cwt.CloseBox);
            _closeBox.ImageHover = _theme.GetImage(cwt.CloseBoxH);
            _closeBox.ImagePush = _theme.GetImage(cwt.CloseBoxP);
            // Image is reset to the normal-state image so that the box shows the new theme's image
            // straight away rather than one left over from the previous theme.
            _closeBox.Image = _closeBox.ImageNormal;

            // Update the transparent colour
            Color transparent =
                _theme.GetColor(_theme.ObjElement.BgColor == 0
                ? _theme.Element.BgColor
                : _theme.ObjElement.BgColor);
                
            // A BgColor of 0 on the object element falls back to the generic element's value. If
            // the looked-up colour is Color.Empty, the current BackColor is kept.
            if (transparent != Color.Empty)
                this.BackColor = transparent;



        }

        /// <summary>
        /// This is the single-theme counterpart of UpdateSchemaFromBoth: the images and colour all
        /// come from wt, with no fallback between elements.
        /// </summary>
        protected override void UpdateSchemaFromTheme(WindowTheme wt)
        {
            base.UpdateSchemaFromTheme(wt);

            // Update the close box
            CompactWindowTheme cwt = (CompactWindowTheme)wt;
            // The image ids come from wt, but they are resolved through _theme.GetImage, so _theme
            // must already hold the theme that wt belongs to.
            _closeBox.ImageNormal = _theme.GetImage(cwt.CloseBox);
            _closeBox.ImageHover = _theme.GetImage(cwt.CloseBoxH);
            _closeBox.ImagePush = _theme.GetImage(cwt.CloseBoxP);
            _closeBox.Image = _closeBox.ImageNormal;

            // Update the transparent colour
            Color transparent = _theme.GetColor(cwt.BgColor);
            if (transparent != Color.Empty)
                this.BackColor = transparent;
        }

        protected override void ThemeMgrThemeChanged(Theme theme)
        {
            try
            {
                // Suspend layout while updating themes to prevent flicker
                this.SuspendLayout();

                // The new theme is stored in _theme before the two update calls, because both of
                // them read it. The ThemeObject argument is passed as a typed null.
                _theme.SetTheme(theme, (ThemeObject)null, this, true);

                // UpdateTheme runs before UpdateSchema, and both run while layout is suspended, so
                // child controls are not laid out between the two steps.
                UpdateTheme();

                UpdateSchema();

                // Resume layout again
                this.ResumeLayout(false);
                // ResumeLayout(false) resumes without running the pending layout, and
                // PerformLayout then runs it once, after all the theme changes are in place.
                this.PerformLayout();
            }
            catch (Exception ex)
            {
                // Any exception raised while applying the theme is written to Trace and swallowed,
                // so it does not leave this handler.
                Trace.WriteLine(ex.ToString());
            }
        }

        #endregion

        #region Private Methods

        private void OnCloseBoxClick(object sender, EventArgs e)
        {
            // WM_SYSCOMMAND SC_CLOSE goes straight to this window's WndProc (what a SendMessage to
            // the own handle does; user32's SendMessage is a no-op under Mono), so it is fully
            // processed before Close is called.
            Message m = Message.Create(Handle, WM_SYSCOMMAND, (IntPtr)SC_CLOSE, IntPtr.Zero);
            WndProc(ref m);
            
            // Close runs after the SC_CLOSE message has been handled, and it raises the form's
            // usual FormClosing and FormClosed events.
            this.Close();
        }

        /// <summary>
        /// Must run before any Update* override, since they all dereference _closeBox. Both
        /// constructors call it as their first step.
        /// </summary>
        private void CreateCloseBox()
        {
            _closeBox = new ElvavelHoverableLabel("close-box");
            // The Top|Right anchor keeps the box at a fixed distance from the window's right edge
            // whenever the form's width changes.
            _closeBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Clicking the box follows the system close path in OnCloseBoxClick instead of just
            // hiding the form.
            _closeBox.Click += OnCloseBoxClick;
            // Controls here is the IList property declared below, which returns base.Controls. The
            // label is therefore added through the control collection's IList.Add.
            this.Controls.Add(_closeBox);
        }

        #endregion

        #region ICompactWindow Members

        /// <summary>
        /// Public entry point that forwards to the base form's SetThemeInternal without doing any
        /// work of its own.
        /// </summary>
        public void SetTheme()
        {
            this.SetThemeInternal();
        }

        /// <summary>
        /// Both accessors use hard casts. Reading it throws InvalidCastException if the form's
        /// AcceptButton is not an IButton, and setting a value that is not a Button throws as well.
        /// </summary>
        IButton ICompactWindow.AcceptButton
        {
            get { return (IButton)AcceptButton; }
            set { AcceptButton = (Button)value; }
        }

        /// <summary>
        /// This follows the same casting rules as AcceptButton, applied to the form's CancelButton.
        /// </summary>
        IButton ICompactWindow.CancelButton
        {
            get { return (IButton)CancelButton; }
            set { CancelButton = (Button)value; }
        }

        /// <summary>
        /// This property hides Form.MainMenuStrip. Its hard casts throw if the stored strip is not
        /// an IMenuStrip, or if the value assigned is not a MenuStrip.
        /// </summary>
        public IMenuStrip MainMenuStrip
        {
            get
            {
                return (IMenuStrip)base.MainMenuStrip;
            }
            set
            {
                base.MainMenuStrip = (MenuStrip)value;
            }
        }

        /// <summary>
        /// This property hides Form.Menu with the same hard-cast rules: a null value passes through
        /// both casts unchanged.
        /// </summary>
        public IMainMenu Menu
        {
            get
            {
                return (IMainMenu)base.Menu;
            }
            set
            {
                base.Menu = (MainMenu)value;
            }
        }


        /// <summary>
        /// Takes an IControl but casts it to Form, so passing a control that is not a Form throws
        /// InvalidCastException.
        /// </summary>
        public void AddOwnedForm(IControl ownedForm)
        { 
            base.AddOwnedForm((Form)ownedForm);
        }

        /// <summary>
        /// The same cast applies as in AddOwnedForm when removing a form from the owned list.
        /// </summary>
        public void RemoveOwnedForm(IControl ownedForm)
        { 
            base.RemoveOwnedForm((Form)ownedForm);
        }

        /// <summary>
        /// When c is not a Form, including when c is null, no dialog is shown and DialogResult.None
        /// is returned at once.
        /// </summary>
        public DialogResult ShowDialog(IControl c)
        {
            if (c is Form)
                return base.ShowDialog(c as Form);
            return DialogResult.None;
        }
      
        /// <summary>
        /// Unlike the properties above, this one converts with as. A stored menu that is not an
        /// IContextMenu reads back as null, and assigning a value that is not a ContextMenu clears
        /// the menu.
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
        /// Uses the same as-conversion as ContextMenu, so a mismatched type gives null instead of
        /// throwing.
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
        /// The setter converts with as, so assigning an IControl that is not a WinForms Control
        /// sets Parent to null.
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
        /// Reads back as null when the top-level control does not implement IControl.
        /// </summary>
        public IControl TopLevelControl
        {
            get
            {
                return base.TopLevelControl as IControl;
            }
        }

        /// <summary>
        /// This property hides Control.Controls. It returns the same ControlCollection typed as
        /// IList, so items added through it must still be Controls.
        /// </summary>
        public IList Controls
        {
            get 
            {
                return base.Controls;
            }
        }

        /// <summary>
        /// Returns the window itself, giving interface-based callers a way back to the concrete
        /// form object.
        /// </summary>
        public object GetControlObj() { return this; }

        /// <summary>
        /// Forwards to EnableResize only. EnableResizeV, which the constructors also clear, is not
        /// touched here.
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
        /// <summary>
        /// The explicit ICompactWindow members from here on forward to the inherited Form members
        /// of the same name.
        /// </summary>
        void ICompactWindow.Activate()
        {
            base.Activate();
        }

        /// <summary>
        /// Closing through the interface calls Form.Close directly. It skips the SC_CLOSE message
        /// that the close box sends first.
        /// </summary>
        void ICompactWindow.Close()
        {
            base.Close();
        }

        /// <summary>
        /// Shows the form modally with no owner and returns the DialogResult the form ends with.
        /// </summary>
        DialogResult ICompactWindow.ShowDialog()
        {
            return base.ShowDialog();
        }
 
 
        /// <summary>
        /// The value is stored on the form as it is; this wrapper applies no theme-specific
        /// handling.
        /// </summary>
        bool ICompactWindow.AllowTransparency
        {
            get { return
                base.AllowTransparency;
            }
            set
            {
                base.AllowTransparency = value;
            }
        }

        bool ICompactWindow.HelpButton
        {
            get { return base.HelpButton; }
            set { base.HelpButton = value; }
        }

        Icon ICompactWindow.Icon
        {
            get { return base.Icon; }
            set { base.Icon = value; }
        }

        bool ICompactWindow.KeyPreview
        {
            get { return base.KeyPreview; }
            set { base.KeyPreview = value; }
        }

        bool ICompactWindow.MaximizeBox
        {
            get { return base.MaximizeBox; }
            set { base.MaximizeBox = value; }
        }

        bool ICompactWindow.MinimizeBox
        {
            get { return base.MinimizeBox; }
            set { base.MinimizeBox = value; }
        }

        /// <summary>
        /// The opacity value is passed straight to Form.Opacity, where it affects the whole window.
        /// </summary>
        double ICompactWindow.Opacity
        {
            get { return base.Opacity; }
            set { base.Opacity = value; }
        }

        /// <summary>
        /// There is no setter here, because Form.RestoreBounds is read-only.
        /// </summary>
        Rectangle ICompactWindow.RestoreBounds
        {
            get { return base.RestoreBounds; }
        }

        bool ICompactWindow.ShowIcon
        {
            get { return base.ShowIcon; }
            set { base.ShowIcon = value; }
        }

        bool ICompactWindow.ShowInTaskbar
        {
            get { return base.ShowInTaskbar; }
            set { base.ShowInTaskbar = value; }
        }

        FormStartPosition ICompactWindow.StartPosition
        {
            get { return base.StartPosition; }
            set { base.StartPosition = value; }
        }

        bool ICompactWindow.TopLevel
        {
            get { return base.TopLevel; }
            set { base.TopLevel = value; }
        }

        bool ICompactWindow.TopMost
        {
            get { return base.TopMost; }
            set { base.TopMost = value; }
        }

        FormWindowState ICompactWindow.WindowState
        {
            get { return base.WindowState; }
            set { base.WindowState = value; }
        }

        /// <summary>
        /// On a form shown with ShowDialog, setting a value other than None through this property
        /// ends the modal loop and closes the form.
        /// </summary>
        DialogResult ICompactWindow.DialogResult
        {
            get { return base.DialogResult; }
            set { base.DialogResult = value; }
        }

        /// <summary>
        /// The interface event accessors attach the handler to the matching Form event. Removing
        /// the same delegate through the interface detaches it again.
        /// </summary>
        event EventHandler ICompactWindow.Activated
        {
            add { base.Activated += value; }
            remove { base.Activated -= value; }
        }

        /// <summary>
        /// Both the Closed/Closing pair and the FormClosed/FormClosing pair are exposed, each
        /// forwarding to its own Form event.
        /// </summary>
        event EventHandler ICompactWindow.Closed
        {
            add { base.Closed += value; }
            remove { base.Closed -= value; }
        }

        event CancelEventHandler ICompactWindow.Closing
        {
            add { base.Closing += value; }
            remove { base.Closing -= value; }
        }

        event EventHandler ICompactWindow.Deactivate
        {
            add { base.Deactivate += value; }
            remove { base.Deactivate -= value; }
        }

        event FormClosedEventHandler ICompactWindow.FormClosed
        {
            add { base.FormClosed += value; }
            remove { base.FormClosed -= value; }
        }

        event FormClosingEventHandler ICompactWindow.FormClosing
        {
            add { base.FormClosing += value; }
            remove { base.FormClosing -= value; }
        }

        event CancelEventHandler ICompactWindow.HelpButtonClicked
        {
            add { base.HelpButtonClicked += value; }
            remove { base.HelpButtonClicked -= value; }
        }

        event EventHandler ICompactWindow.Load
        {
            add { base.Load += value; }
            remove { base.Load -= value; }
        }

        event EventHandler ICompactWindow.Shown
        {
            add { base.Shown += value; }
            remove { base.Shown -= value; }
        }

        #endregion


        #region IControl Members

        /// <summary>
        /// The IControl members from here on forward to the inherited Control members, which lets
        /// the window be handled like any other IControl.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate c) 
        {
            return base.BeginInvoke(c);
        }

        /// <summary>
        /// Inside an explicit implementation, this.BringToFront() binds to the inherited
        /// Control.BringToFront and not back to this member, because explicit interface members
        /// cannot be reached through this.
        /// </summary>
        void IControl.BringToFront() 
        {
            this.BringToFront();
        }

        /// <summary>
        /// Renders the form into the given bitmap within the rectangle e, using the inherited
        /// Control.DrawToBitmap.
        /// </summary>
        void IControl.DrawToBitmap(Bitmap c, Rectangle e) 
        {
            base.DrawToBitmap(c, e);
        }

        DragDropEffects IControl.DoDragDrop(object c, DragDropEffects e) 
        {
            return base.DoDragDrop(c, e);
        }

        bool IControl.Focus() 
        {
            return base.Focus();
        }

        void IControl.Hide() 
        {
            base.Hide();
        }
        void IControl.Invalidate() 
        {
            base.Invalidate();
        }
        /// <summary>
        /// This overload invalidates only the given rectangle, in client coordinates, rather than
        /// the whole form.
        /// </summary>
        void IControl.Invalidate(Rectangle c) 
        {
            base.Invalidate(c);
        }
        void IControl.PerformLayout() 
        {
            base.PerformLayout();
        }
        Point IControl.PointToClient(Point c) 
        {
            return base.PointToClient(c);
        }
        Point IControl.PointToScreen(Point c)
        {
            return base.PointToScreen(c);
        } 
        Rectangle IControl.RectangleToClient(Rectangle c) 
        {
            return base.RectangleToClient(c);
        }  
        Rectangle IControl.RectangleToScreen(Rectangle c) 
        {
            return base.RectangleToScreen(c);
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
        /// Suspends layout on the form itself. It is paired with PerformLayout above or with the
        /// inherited ResumeLayout.
        /// </summary>
        void IControl.SuspendLayout() 
        {
            base.SuspendLayout();
        }        
        void IControl.Update() 
        {
            base.Update();
        }

        /// <summary>
        /// Read-only geometry and state values come straight from Control, with nothing cached
        /// here.
        /// </summary>
        int IControl.Bottom { get { return base.Bottom; } } 
        bool IControl.CanFocus { get { return base.CanFocus; } } 
        bool IControl.CausesValidation
        {
            get { return base.CausesValidation; }
            set { base.CausesValidation = value; }
        }        

        Rectangle IControl.ClientRectangle { get { return base.ClientRectangle; } }

        /// <summary>
        /// Changing ClientSize resizes the form through the base setter even though resizing is
        /// turned off in the constructors; the flags set there are independent of this setter.
        /// </summary>
        Size IControl.ClientSize { get { return base.ClientSize; } set { base.ClientSize = value; } }

        bool IControl.ContainsFocus { get { return base.ContainsFocus; }  } 
        bool IControl.Created { get { return base.Created; } }  
        bool IControl.Disposing { get { return base.Disposing; } }
        bool IControl.Enabled 
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }
        bool IControl.HasChildren { get { return base.HasChildren; } } 
        int IControl.Height 
        {
            get { return base.Height; }
            set { base.Height = value; }
        }
        ImeMode IControl.ImeMode 
        {
            get { return base.ImeMode; }
            set { base.ImeMode = value; }
        }

        bool IControl.IsDisposed { get { return base.IsDisposed; } }

        int IControl.Left 
        {
            get { return base.Left; }
            set { base.Left = value; }
        }

        Point IControl.Location 
        {
            get { return base.Location; }
            set { base.Location = value; }
        }

        /// <summary>
        /// Writes Control.Name. That is separate from the name string given to the base form's
        /// constructor.
        /// </summary>
        string IControl.Name 
        {
            get { return base.Name; }
            set 
            {
                base.Name = value;
            }
        }
       
        int IControl.Right { get { return base.Right; } }


        Size IControl.Size 
        {            
            get { return base.Size; }
            set { base.Size = value; }
        }
       
        int IControl.TabIndex 
        {
            get { return base.TabIndex; }
            set { base.TabIndex = value; }
        }
      
        bool IControl.TabStop 
        {
            get { return base.TabStop; }
            set { base.TabStop = value; }
        }

        object IControl.Tag 
        {
            get { return base.Tag; }
            set { base.Tag = value; }
        }


        int IControl.Top 
        {           
            get { return base.Top; }
            set { base.Top = value; }
        }

        bool IControl.UseWaitCursor 
        {
            get { return base.UseWaitCursor; }
            set { base.UseWaitCursor = value; }
        }

        /// <summary>
        /// Setting Visible on the form shows it non-modally or hides it, the same as calling Show
        /// or Hide.
        /// </summary>
        bool IControl.Visible 
        {            
            get { return base.Visible; }
            set { base.Visible = value; }
        }

        int IControl.Width 
        {
            get { return base.Width; }
            set { base.Width = value; }
        }

        /// <summary>
        /// The IControl events below forward to the Control event of the same name in the same way
        /// as the ICompactWindow events above.
        /// </summary>
        event EventHandler IControl.BackColorChanged
        {
            add { base.BackColorChanged += value; }
            remove { base.BackColorChanged -= value; }
        }

        event EventHandler IControl.BackgroundImageChanged
        {
            add { base.BackgroundImageChanged += value; }
            remove {  base.BackgroundImageChanged -= value; }
        }

        event EventHandler IControl.BackgroundImageLayoutChanged
        {
            add { base.BackgroundImageLayoutChanged += value; }
            remove { base.BackgroundImageLayoutChanged -= value; }
        }
        event EventHandler IControl.Click 
        {
            add { base.Click += value; }
            remove { base.Click -= value; }
        }
        event EventHandler IControl.ClientSizeChanged 
        {
            add { base.ClientSizeChanged += value; }
            remove { base.ClientSizeChanged -= value; }
        }
        event EventHandler IControl.ContextMenuChanged 
        {
            add { base.ContextMenuChanged += value; }
            remove { base.ContextMenuChanged -= value; }
        }
        event EventHandler IControl.CursorChanged 
        {
            add { base.CursorChanged += value; }
            remove {  base.CursorChanged -= value; }
        }
        event EventHandler IControl.DockChanged 
        {
            add { base.DockChanged += value; }
            remove { base.DockChanged -= value; }
        } 
        event EventHandler IControl.DoubleClick 
        {
            add { base.DoubleClick += value; }
            remove { base.DoubleClick -= value; }
        }
        event DragEventHandler IControl.DragDrop 
        {
            add { base.DragDrop += value; }
            remove { base.DragDrop -= value; }
        }
        event DragEventHandler IControl.DragEnter 
        {
            add { base.DragEnter += value; }
            remove { base.DragEnter -= value; }
        }
        event EventHandler IControl.DragLeave 
        {
            add {  base.DragLeave += value; }
            remove { base.DragLeave -= value; }
        }
        event DragEventHandler IControl.DragOver 
        {
            add { base.DragOver += value; }
            remove { base.DragOver -= value; }
        }
        event EventHandler IControl.EnabledChanged 
        {
            add { base.EnabledChanged += value; }
            remove { base.EnabledChanged -= value; }
        }
        event EventHandler IControl.Enter 
        {
            add { base.Enter += value; }
            remove { base.Enter -= value; }
        }
        event EventHandler IControl.FontChanged 
        {
            add { base.FontChanged += value; }
            remove { base.FontChanged -= value; }
        }
        event EventHandler IControl.ForeColorChanged 
        {
            add { base.ForeColorChanged += value; }
            remove { base.ForeColorChanged -= value; }
        }
        event GiveFeedbackEventHandler IControl.GiveFeedback 
        {
            add { base.GiveFeedback += value; }
            remove { base.GiveFeedback -= value; }
        }
        event EventHandler IControl.GotFocus 
        {
            add { base.GotFocus += value; }
            remove { base.GotFocus -= value; }
        }
        event HelpEventHandler IControl.HelpRequested 
        {
            add { base.HelpRequested += value; }
            remove { base.HelpRequested -= value; }
        }
        /// <summary>
        /// Invalidated handlers receive the invalidated rectangle in an InvalidateEventArgs.
        /// </summary>
        event InvalidateEventHandler IControl.Invalidated 
        {
            add { base.Invalidated += value; }
            remove { base.Invalidated -= value; }
        }
        event KeyEventHandler IControl.KeyDown 
        {
            add { base.KeyDown += value; }
            remove { base.KeyDown -= value; }
        }
        event KeyEventHandler IControl.KeyUp 
        {
            add { base.KeyUp += value; }
            remove { base.KeyUp -= value; }
        }
        event KeyPressEventHandler IControl.KeyPress 
        {
            add { base.KeyPress += value; }
            remove { base.KeyPress -= value; }
        } 
        event EventHandler IControl.Leave 
        {
            add { base.Leave += value; }
            remove { base.Leave -= value; }
        }
        event EventHandler IControl.LostFocus 
        {
            add { base.LostFocus += value; }
            remove { base.LostFocus -= value; }
        }
        event MouseEventHandler IControl.MouseClick 
        {
            add { base.MouseClick += value; }
            remove { base.MouseClick -= value; }
        }
        event MouseEventHandler IControl.MouseDoubleClick 
        {
            add { base.MouseDoubleClick += value; }
            remove { base.MouseDoubleClick -= value; }
        }
        event EventHandler IControl.MouseEnter {
            add { base.MouseEnter += value; }
            remove { base.MouseEnter -= value; }
        }
        event MouseEventHandler IControl.MouseDown {
            add { base.MouseDown += value; }
            remove { base.MouseDown -= value; }
        }
        event MouseEventHandler IControl.MouseUp {
            add { base.MouseUp += value; }
            remove { base.MouseUp -= value; }
        }
        event EventHandler IControl.MouseHover {
            add { base.MouseHover += value; }
            remove { base.MouseHover -= value; }
        }
        event EventHandler IControl.MouseLeave {
            add { base.MouseLeave += value; }
            remove { base.MouseLeave -= value; }
        }
        event MouseEventHandler IControl.MouseMove{
            add { base.MouseMove += value; }
            remove { base.MouseMove -= value; }
        }
        event MouseEventHandler IControl.MouseWheel {
            add { base.MouseWheel += value; }
            remove { base.MouseWheel -= value; }
        }
        event EventHandler IControl.ParentChanged {
            add { base.ParentChanged += value; }
            remove { base.ParentChanged -= value; }
        }
        event EventHandler IControl.RegionChanged {
            add { base.RegionChanged += value; }
            remove { base.RegionChanged -= value; }
        }
        event EventHandler IControl.Resize {
            add { base.Resize += value; }
            remove { base.Resize -= value; }
        }
        event EventHandler IControl.SizeChanged {
            add { base.SizeChanged += value; }
            remove { base.SizeChanged -= value; }
        }
        event EventHandler IControl.TabIndexChanged {
            add { base.TabIndexChanged += value; }
            remove { TabIndexChanged -= value; }
        }
        event EventHandler IControl.TabStopChanged {
            add { base.TabStopChanged += value; }
            remove { base.TabStopChanged -= value; }
        }
        event EventHandler IControl.TextChanged {
            add { base.TextChanged += value; }
            remove { base.TextChanged -= value; }
        }
        event EventHandler IControl.Validated {
            add { base.Validated += value; }
            remove { base.Validated -= value; }
        }
        /// <summary>
        /// Validating handlers get a CancelEventArgs, and setting Cancel there stops validation, as
        /// it does for any Control.
        /// </summary>
        event CancelEventHandler IControl.Validating {
            add { base.Validating += value; }
            remove { base.Validating -= value; }
        }
        event EventHandler IControl.VisibleChanged {
            add { base.VisibleChanged += value; }
            remove { base.VisibleChanged -= value; }
        }
        #endregion
 
    }
}
