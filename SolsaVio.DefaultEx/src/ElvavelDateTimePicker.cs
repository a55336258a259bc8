/*
 * Adapts the WinForms DateTimePicker to the program's IControl, IDateTimePicker and IThemedControl
 * interfaces, so code that holds only those interfaces can place the picker, read and set its
 * date, subscribe to its events and restyle it. Most members are explicit implementations that
 * forward to the inherited member of the same name, so the interface view and the control share
 * one state and one set of handler lists. Theming goes through a single ThemeAdapter built in the
 * constructor: UpdateTheme hands it a theme and parent and then asks it to apply the schema, and
 * OnDrawBorder reads its border colour.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// 日期选择器。
    /// </summary>
    internal class ElvavelDateTimePicker : DateTimePicker, IDateTimePicker, IControl, IThemedControl
    {
        #region Theme Colors
        /// <summary>
        /// 主题适配器。
        /// </summary>
        private ThemeAdapter<ThemeElement> _theme;
        #endregion Theme Colors

        /// <summary>
        /// The adapter is created here and never reassigned, so LayoutPath, UpdateTheme,
        /// UpdateSchema and OnDrawBorder all work on this one instance from construction onward.
        /// </summary>
        public ElvavelDateTimePicker(string name)
        {
            _theme = new ThemeAdapter<ThemeElement>("datetime-picker");
            Name = name;
        }

        #region IControl 成员

        /// <summary>
        /// Reading returns null when the attached menu is a plain ContextMenu that does not
        /// implement IContextMenu. Writing stores null for an IContextMenu that is not a WinForms
        /// ContextMenu, which detaches any existing menu. ElvavelContextMenu passes both casts.
        /// </summary>
        public new IContextMenu ContextMenu
        {
            get
            {
                return base.ContextMenu as IContextMenu;
            }
            set
            {
                base.ContextMenu = value as System.Windows.Forms.ContextMenu;
            }
        }

        /// <summary>
        /// Same two-way cast rule as ContextMenu: a value keeps its menu through a set and get only
        /// if it is both an IContextMenuStrip and a WinForms ContextMenuStrip.
        /// </summary>
        public new IContextMenuStrip ContextMenuStrip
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
        /// Assigning an IControl that is not a Control sets the WinForms parent to null, which
        /// removes the picker from its current container. Reading returns null when the real parent
        /// does not implement IControl, even though the picker is parented.
        /// </summary>
        public new IControl Parent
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
        /// Read-only, and null when the top-level container does not implement IControl, whether or
        /// not the picker sits inside one.
        /// </summary>
        public new IControl TopLevelControl
        {
            get
            {
                return base.TopLevelControl as IControl;
            }
        }

        /// <summary>
        /// Returns the picker itself, so callers holding only an interface can cast to the WinForms
        /// type for members the interfaces leave out.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }

        #endregion

        #region IControl 成员

        /// <summary>
        /// Like every explicit member in this region, this one can be called only through an
        /// IControl reference and forwards to the inherited Control member. It queues the delegate
        /// on the thread that owns the window handle and returns at once. The base throws
        /// InvalidOperationException when no handle has been created yet.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate method)
        {
            return BeginInvoke(method);
        }

        /// <summary>
        /// Moves the picker to the top of its parent's z-order; SendToBack below does the reverse.
        /// </summary>
        void IControl.BringToFront()
        {
            BringToFront();
        }

        /// <summary>
        /// targetBounds is given in bitmap coordinates; the picker renders into that part of the
        /// caller's bitmap, which the caller keeps and disposes.
        /// </summary>
        void IControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            DrawToBitmap(bitmap, targetBounds);
        }

        /// <summary>
        /// Blocks until the drag ends and returns the effect the drop target applied, or
        /// DragDropEffects.None when the drop was cancelled.
        /// </summary>
        DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects)
        {
            return DoDragDrop(data, allowedEffects);
        }

        /// <summary>
        /// Returns false without moving focus when CanFocus is false, for example while the picker
        /// is hidden or disabled.
        /// </summary>
        bool IControl.Focus()
        {
            return Focus();
        }

        void IControl.Hide()
        {
            Hide();
        }

        /// <summary>
        /// Only marks the whole client area as needing repaint; the paint happens later on the
        /// message loop unless Update is called.
        /// </summary>
        void IControl.Invalidate()
        {
            Invalidate();
        }

        /// <summary>
        /// Marks only rc, in client coordinates, so a partial repaint leaves the rest of the
        /// control untouched.
        /// </summary>
        void IControl.Invalidate(Rectangle rc)
        {
            Invalidate(rc);
        }

        void IControl.PerformLayout()
        {
            PerformLayout();
        }

        /// <summary>
        /// Converts screen to client coordinates: if the client area's top-left sits at screen
        /// (100, 50), screen point (110, 60) becomes client (10, 10).
        /// </summary>
        Point IControl.PointToClient(Point p)
        {
            return PointToClient(p);
        }

        /// <summary>
        /// Inverse of PointToClient: with the client origin at screen (100, 50), client (10, 10)
        /// maps back to screen (110, 60).
        /// </summary>
        Point IControl.PointToScreen(Point p)
        {
            return PointToScreen(p);
        }

        /// <summary>
        /// Only the rectangle's location is converted; its width and height come back unchanged.
        /// </summary>
        Rectangle IControl.RectangleToClient(Rectangle r)
        {
            return RectangleToClient(r);
        }

        Rectangle IControl.RectangleToScreen(Rectangle r)
        {
            return RectangleToScreen(r);
        }

        /// <summary>
        /// Activates the picker within its container and returns nothing, unlike Focus, which
        /// reports whether focus moved.
        /// </summary>
        void IControl.Select()
        {
            Select();
        }

        void IControl.SendToBack()
        {
            SendToBack();
        }

        void IControl.Show()
        {
            Show();
        }

        /// <summary>
        /// Calls nest, and layout logic stays suspended until each one is matched by ResumeLayout
        /// on the control.
        /// </summary>
        void IControl.SuspendLayout()
        {
            SuspendLayout();
        }

        /// <summary>
        /// Paints any invalidated region synchronously instead of waiting for the message loop to
        /// reach it.
        /// </summary>
        void IControl.Update()
        {
            Update();
        }

        /// <summary>
        /// Derived as Top plus Height, for example Top 10 and Height 21 give 31. It cannot be set,
        /// so move the picker through Top or Location.
        /// </summary>
        int IControl.Bottom
        {
            get { return Bottom; }
        }

        bool IControl.CanFocus
        {
            get { return CanFocus; }
        }

        /// <summary>
        /// Governs whether moving focus onto this picker makes the control that loses focus raise
        /// its Validating and Validated events.
        /// </summary>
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

        /// <summary>
        /// Starts at (0, 0) and excludes the border, so it can be smaller than Size.
        /// </summary>
        Rectangle IControl.ClientRectangle
        {
            get { return ClientRectangle; }
        }

        /// <summary>
        /// Setting it resizes the whole control so that the inner area matches, with the border's
        /// width added back on top.
        /// </summary>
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

        /// <summary>
        /// True when the picker or any of its children has focus, which is wider than checking the
        /// picker alone.
        /// </summary>
        bool IControl.ContainsFocus
        {
            get { return ContainsFocus; }
        }

        bool IControl.Created
        {
            get { return Created; }
        }

        /// <summary>
        /// True only while disposal is in progress; IsDisposed below is the flag that stays true
        /// afterward.
        /// </summary>
        bool IControl.Disposing
        {
            get { return Disposing; }
        }

        /// <summary>
        /// A disabled picker takes no focus and raises no input events until this is set back to
        /// true.
        /// </summary>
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
            get
            {
                return ImeMode;
            }
            set
            {
                ImeMode = value;
            }
        }

        bool IControl.IsDisposed
        {
            get { return IsDisposed; }
        }

        /// <summary>
        /// Changing Left keeps Width, so Right moves by the same amount.
        /// </summary>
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

        /// <summary>
        /// Sets Left and Top in one assignment instead of two.
        /// </summary>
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

        /// <summary>
        /// This is the same Name the constructor assigned from its argument.
        /// </summary>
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

        /// <summary>
        /// Derived as Left plus Width, for example Left 5 and Width 120 give 125. It cannot be set.
        /// </summary>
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

        /// <summary>
        /// Orders Tab-key navigation among controls that share a parent.
        /// </summary>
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

        /// <summary>
        /// When false, the Tab key skips the picker, although it can still gain focus by mouse or
        /// by Focus.
        /// </summary>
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
        /// Holds any object the caller chooses; the picker itself never reads it.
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
        /// Reading can return false after setting true here, because a control also reports hidden
        /// while any ancestor is hidden.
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

        /// <summary>
        /// Each event below forwards add and remove to the inherited event. A handler attached
        /// through IControl can be removed directly on the picker and the other way round, and it
        /// runs in one list with handlers attached either way.
        /// </summary>
        event EventHandler IControl.BackColorChanged
        {
            add
            {
                BackColorChanged += value;
            }
            remove
            {
                BackColorChanged -= value;
            }
        }

        event EventHandler IControl.BackgroundImageChanged
        {
            add
            {
                BackgroundImageChanged += value;
            }
            remove
            {
                BackgroundImageChanged -= value;
            }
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

        /// <summary>
        /// Raised by mouse and also by some keyboard activation; MouseClick below carries the
        /// button and position.
        /// </summary>
        event EventHandler IControl.Click
        {
            add
            {
                Click += value;
            }
            remove
            {
                Click -= value;
            }
        }

        event EventHandler IControl.ClientSizeChanged
        {
            add
            {
                ClientSizeChanged += value;
            }
            remove
            {
                ClientSizeChanged -= value;
            }
        }

        event EventHandler IControl.ContextMenuChanged
        {
            add
            {
                ContextMenuChanged += value;
            }
            remove
            {
                ContextMenuChanged -= value;
            }
        }

        event EventHandler IControl.CursorChanged
        {
            add
            {
                CursorChanged += value;
            }
            remove
            {
                CursorChanged -= value;
            }
        }

        event EventHandler IControl.DockChanged
        {
            add
            {
                DockChanged += value;
            }
            remove
            {
                DockChanged -= value;
            }
        }

        event EventHandler IControl.DoubleClick
        {
            add
            {
                DoubleClick += value;
            }
            remove
            {
                DoubleClick -= value;
            }
        }

        /// <summary>
        /// The drag events are raised only when AllowDrop is true on the picker. DragEnter has to
        /// set an effect other than None before a drop is accepted.
        /// </summary>
        event DragEventHandler IControl.DragDrop
        {
            add
            {
                DragDrop += value;
            }
            remove
            {
                DragDrop -= value;
            }
        }

        event DragEventHandler IControl.DragEnter
        {
            add
            {
                DragEnter += value;
            }
            remove
            {
                DragEnter -= value;
            }
        }

        event EventHandler IControl.DragLeave
        {
            add
            {
                DragLeave += value;
            }
            remove
            {
                DragLeave -= value;
            }
        }

        event DragEventHandler IControl.DragOver
        {
            add
            {
                DragOver += value;
            }
            remove
            {
                DragOver -= value;
            }
        }

        event EventHandler IControl.EnabledChanged
        {
            add
            {
                EnabledChanged += value;
            }
            remove
            {
                EnabledChanged -= value;
            }
        }

        event EventHandler IControl.Enter
        {
            add
            {
                Enter += value;
            }
            remove
            {
                Enter -= value;
            }
        }

        event EventHandler IControl.FontChanged
        {
            add
            {
                FontChanged += value;
            }
            remove
            {
                FontChanged -= value;
            }
        }

        event EventHandler IControl.ForeColorChanged
        {
            add
            {
                ForeColorChanged += value;
            }
            remove
            {
                ForeColorChanged -= value;
            }
        }

        /// <summary>
        /// Raised on the drag source, that is, while a DoDragDrop started from this picker is
        /// running.
        /// </summary>
        event GiveFeedbackEventHandler IControl.GiveFeedback
        {
            add
            {
                GiveFeedback += value;
            }
            remove
            {
                GiveFeedback -= value;
            }
        }

        event EventHandler IControl.GotFocus
        {
            add
            {
                GotFocus += value;
            }
            remove
            {
                GotFocus -= value;
            }
        }

        /// <summary>
        /// Normally raised by pressing F1 while the picker has focus.
        /// </summary>
        event HelpEventHandler IControl.HelpRequested
        {
            add
            {
                HelpRequested += value;
            }
            remove
            {
                HelpRequested -= value;
            }
        }

        /// <summary>
        /// Carries the rectangle that was invalidated, so the same event reports both Invalidate
        /// overloads above.
        /// </summary>
        event InvalidateEventHandler IControl.Invalidated
        {
            add
            {
                Invalidated += value;
            }
            remove
            {
                Invalidated -= value;
            }
        }

        event KeyEventHandler IControl.KeyDown
        {
            add
            {
                KeyDown += value;
            }
            remove
            {
                KeyDown -= value;
            }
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

        /// <summary>
        /// Carries the typed character, not the key, so keys such as the arrows raise KeyDown and
        /// KeyUp but not KeyPress.
        /// </summary>
        event KeyPressEventHandler IControl.KeyPress
        {
            add
            {
                KeyPress += value;
            }
            remove
            {
                KeyPress -= value;
            }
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
            add
            {
                MouseClick += value;
            }
            remove
            {
                MouseClick -= value;
            }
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
            add
            {
                MouseEnter += value;
            }
            remove
            {
                MouseEnter -= value;
            }
        }

        event MouseEventHandler IControl.MouseDown
        {
            add
            {
                MouseDown += value;
            }
            remove
            {
                MouseDown -= value;
            }
        }

        event MouseEventHandler IControl.MouseUp
        {
            add
            {
                MouseUp += value;
            }
            remove
            {
                MouseUp -= value;
            }
        }

        event EventHandler IControl.MouseHover
        {
            add
            {
                MouseHover += value;
            }
            remove
            {
                MouseHover -= value;
            }
        }

        event EventHandler IControl.MouseLeave
        {
            add
            {
                MouseLeave += value;
            }
            remove
            {
                MouseLeave -= value;
            }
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

        /// <summary>
        /// Delivered to the control that has focus, not to the control under the pointer.
        /// </summary>
        event MouseEventHandler IControl.MouseWheel
        {
            add
            {
                MouseWheel += value;
            }
            remove
            {
                MouseWheel -= value;
            }
        }

        event EventHandler IControl.ParentChanged
        {
            add
            {
                ParentChanged += value;
            }
            remove
            {
                ParentChanged -= value;
            }
        }

        event EventHandler IControl.RegionChanged
        {
            add
            {
                RegionChanged += value;
            }
            remove
            {
                RegionChanged -= value;
            }
        }

        event EventHandler IControl.Resize
        {
            add
            {
                Resize += value;
            }
            remove
            {
                Resize -= value;
            }
        }

        event EventHandler IControl.SizeChanged
        {
            add
            {
                SizeChanged += value;
            }
            remove
            {
                SizeChanged -= value;
            }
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
            add
            {
                TextChanged += value;
            }
            remove
            {
                TextChanged -= value;
            }
        }

        event EventHandler IControl.Validated
        {
            add
            {
                Validated += value;
            }
            remove
            {
                Validated -= value;
            }
        }

        /// <summary>
        /// A handler that sets Cancel to true keeps focus on the picker, and Validated is then not
        /// raised.
        /// </summary>
        event CancelEventHandler IControl.Validating
        {
            add
            {
                Validating += value;
            }
            remove
            {
                Validating -= value;
            }
        }

        event EventHandler IControl.VisibleChanged
        {
            add
            {
                VisibleChanged += value;
            }
            remove
            {
                VisibleChanged -= value;
            }
        }

        #endregion IControl 成员


        #region IThemedControl 成员

        /// <summary>
        /// Exposes the base child collection through the non-generic IList that IThemedControl
        /// uses.
        /// </summary>
        public new IList Controls
        {
            get { return base.Controls; }
        }

        /// <summary>
        /// Whatever the adapter reports; the picker neither stores nor changes it.
        /// </summary>
        public string LayoutPath
        {
            get
            {
                return _theme.LayoutPath;
            }
        }

        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            _theme.SetTheme(theme, parent, this);
            // Runs only after SetTheme has been handed the new theme, the parent and this picker,
            // so the schema step acts on the adapter as SetTheme left it.
            UpdateSchema();
        }

        /// <summary>
        /// Can be called on its own; it passes the adapter only this picker, with no theme or
        /// parent.
        /// </summary>
        public void UpdateSchema()
        {
            _theme.UpdateSchema(this);
        }

        /// <summary>
        /// 绘制边框。
        /// </summary>
        /// <param name="g"></param>
        protected virtual void OnDrawBorder(Graphics g)
        {
            // A null Graphics ends the method before anything is drawn or disposed.
            if (g == null)
            {
                return;
            }

            #region draw borders

            // A border colour of zero means no border is drawn; the Graphics is still disposed at
            // the end.
            if (_theme.AvailableElement.BorderColor != 0)
                using (Pen borderPen = new Pen(_theme.GetColor(_theme.AvailableElement.BorderColor)))
                {
                    // The smoothing mode is set on the caller's Graphics and is not restored
                    // afterward.
                    g.SmoothingMode = SmoothingMode.AntiAlias;

                    // A one-pixel pen covers width plus one pixels, so the rectangle is shrunk by
                    // one: a 100 by 20 picker gets edges at x 0 and 99 and y 0 and 19, all inside
                    // the control.
                    g.DrawRectangle(borderPen, new Rectangle(0, 0, Width - 1, Height - 1));
                }

            #endregion draw borders

            // The passed Graphics is disposed on both paths past the null check, so callers must
            // not use g after this method returns.
            g.Dispose();
        }
        #endregion IThemedControl 成员

        #region IDateTimePicker 成员

        /// <summary>
        /// Meaningful only when ShowCheckBox is true; unchecked then marks the value as unset,
        /// though Value still returns a date.
        /// </summary>
        bool IDateTimePicker.Checked
        {
            get
            {
                return Checked;
            }
            set
            {
                Checked = value;
            }
        }

        /// <summary>
        /// Used for display only while Format is DateTimePickerFormat.Custom.
        /// </summary>
        string IDateTimePicker.CustomFormat
        {
            get
            {
                return CustomFormat;
            }
            set
            {
                CustomFormat = value;
            }
        }

        LeftRightAlignment IDateTimePicker.DropDownAlign
        {
            get
            {
                return DropDownAlign;
            }
            set
            {
                DropDownAlign = value;
            }
        }

        DateTimePickerFormat IDateTimePicker.Format
        {
            get
            {
                return Format;
            }
            set
            {
                Format = value;
            }
        }

        /// <summary>
        /// The base throws ArgumentOutOfRangeException for a date past
        /// DateTimePicker.MaximumDateTime or before MinDate.
        /// </summary>
        DateTime IDateTimePicker.MaxDate
        {
            get
            {
                return MaxDate;
            }
            set
            {
                MaxDate = value;
            }
        }

        /// <summary>
        /// The base throws ArgumentOutOfRangeException for a date before
        /// DateTimePicker.MinimumDateTime or after MaxDate.
        /// </summary>
        DateTime IDateTimePicker.MinDate
        {
            get
            {
                return MinDate;
            }
            set
            {
                MinDate = value;
            }
        }

        Padding IDateTimePicker.Padding
        {
            get
            {
                return Padding;
            }
            set
            {
                Padding = value;
            }
        }

        /// <summary>
        /// Height the base computes from the current font; it cannot be set.
        /// </summary>
        int IDateTimePicker.PreferredHeight
        {
            get { return PreferredHeight; }
        }

        bool IDateTimePicker.ShowCheckBox
        {
            get
            {
                return ShowCheckBox;
            }
            set
            {
                ShowCheckBox = value;
            }
        }

        /// <summary>
        /// When true, up-down buttons replace the drop-down calendar, so the calendar never opens.
        /// </summary>
        bool IDateTimePicker.ShowUpDown
        {
            get
            {
                return ShowUpDown;
            }
            set
            {
                ShowUpDown = value;
            }
        }

        /// <summary>
        /// The base throws ArgumentOutOfRangeException for any date outside MinDate through
        /// MaxDate, so widen the range before assigning a value beyond it.
        /// </summary>
        DateTime IDateTimePicker.Value
        {
            get
            {
                return Value;
            }
            set
            {
                Value = value;
            }
        }

        /// <summary>
        /// Raised when the calendar closes, whether or not the user picked a new date.
        /// </summary>
        event EventHandler IDateTimePicker.CloseUp
        {
            add
            {
                CloseUp += value;
            }
            remove
            {
                CloseUp -= value;
            }
        }

        event EventHandler IDateTimePicker.DropDown
        {
            add
            {
                DropDown += value;
            }
            remove
            {
                DropDown -= value;
            }
        }

        event EventHandler IDateTimePicker.FormatChanged
        {
            add
            {
                FormatChanged += value;
            }
            remove
            {
                FormatChanged -= value;
            }
        }

        event EventHandler IDateTimePicker.PaddingChanged
        {
            add
            {
                PaddingChanged += value;
            }
            remove
            {
                PaddingChanged -= value;
            }
        }

        event PaintEventHandler IDateTimePicker.Paint
        {
            add
            {
                Paint += value;
            }
            remove
            {
                Paint -= value;
            }
        }

        event EventHandler IDateTimePicker.RightToLeftLayoutChanged
        {
            add
            {
                RightToLeftLayoutChanged += value;
            }
            remove
            {
                RightToLeftLayoutChanged -= value;
            }
        }

        /// <summary>
        /// Raised after Value changes, whether the change came from the user or from the setter
        /// above.
        /// </summary>
        event EventHandler IDateTimePicker.ValueChanged
        {
            add
            {
                ValueChanged += value;
            }
            remove
            {
                ValueChanged -= value;
            }
        }

        #endregion

        #region Base Overrides

        /// <summary>
        /// Only calls the base, so painting is unchanged from DateTimePicker.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Passes every window message to the base handler unchanged.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        #endregion
    }
}
