/*
 * Wraps the WinForms ComboBox so the rest of the program can drive it through the IComboBox,
 * IControl and IThemedControl interfaces, and paints a theme-coloured border on top of the native
 * drawing. A ThemeAdapter created in the constructor holds the theme state: UpdateTheme hands it
 * the theme and parent, and then UpdateSchema applies the schema and resizes the list rows.
 * Painting runs through WndProc, which lets the base control handle each message first and then
 * calls OnDrawBorder for two message IDs. Everything else is explicit interface members that pass
 * straight through to the inherited ComboBox members, so interface callers and class callers share
 * the same state and event handlers.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#endregion

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Combo box that satisfies the program's control interfaces by forwarding to the inherited
    /// ComboBox, plus theme handling and border drawing of its own.
    /// </summary>
    public class ElvavelComboBox : ComboBox, IComboBox, IThemedControl
    {
        /// <summary>
        /// Theme state for this control. It is created once in the constructor with the "combo-box"
        /// key and is read by LayoutPath, UpdateTheme, UpdateSchema and OnDrawBorder, so it is
        /// never null after construction.
        /// </summary>
        private ThemeAdapter<ThemeElement> _theme;

        /// <summary>
        /// Sets the control name and creates the theme adapter before anything else can use _theme.
        /// FlatStyle is set to Flat here, and OnDrawBorder paints its border around that flat look.
        /// </summary>
        public ElvavelComboBox(string name)
        {
            Name = name;
            _theme = new ThemeAdapter<ThemeElement>("combo-box");
            FlatStyle = FlatStyle.Flat;
        }

        /// <summary>
        /// Hides the base ContextMenu with an interface-typed one. The `as` casts mean the getter
        /// returns null when the attached menu does not implement IContextMenu. The setter clears
        /// the menu when the value is not a WinForms ContextMenu.
        /// </summary>
        public new IContextMenu ContextMenu
        {
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as System.Windows.Forms.ContextMenu; }
        }

        /// <summary>
        /// Same pattern as ContextMenu. A value that is not a WinForms ContextMenuStrip clears the
        /// base strip, and a strip that does not implement IContextMenuStrip reads back as null.
        /// </summary>
        public new IContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as System.Windows.Forms.ContextMenuStrip; }
        }

        /// <summary>
        /// Parent as an interface. Reading gives null when the real parent does not implement
        /// IControl. Assigning a non-Control value sets the base Parent to null, which detaches the
        /// control.
        /// </summary>
        public new IControl Parent
        {
            get { return base.Parent as IControl; }
            set { base.Parent = value as Control; }
        }

        /// <summary>
        /// Read-only interface view of the top-level control. It is null when that control does not
        /// implement IControl.
        /// </summary>
        public new IControl TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }


        /// <summary>
        /// Exposes the base child-control collection as a plain IList, so callers can add or remove
        /// children without referencing the WinForms collection type.
        /// </summary>
        public new IList Controls
        {
            get { return base.Controls; }
        }

        /// <summary>
        /// Gives interface callers the underlying WinForms object, for code that needs the concrete
        /// control rather than the interface.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }

        /// <summary>
        /// Comes directly from the theme adapter. Its value depends on the theme state that
        /// UpdateTheme set.
        /// </summary>
        public string LayoutPath
        {
            get { return _theme.LayoutPath; }
        }

        /// <summary>
        /// Theme and schema must be applied in this order. UpdateSchema reads the adapter's state,
        /// which SetTheme has just replaced.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            _theme.SetTheme(theme, parent, this);
            UpdateSchema();
        }

        /// <summary>
        /// Applies the current schema to this control and then recalculates the row height. The row
        /// height is measured after the adapter runs, so it uses whatever Font the control has at
        /// that point. Any ItemHeight set earlier is overwritten on each call.
        /// </summary>
        public void UpdateSchema()
        {
            _theme.UpdateSchema(this);
            // Mono sizes the list's rows by a Latin sample of the font and leaves out a row's text
            // when a whole line does not fit, so the rows take the height of a line with Chinese.
            ItemHeight = TextRenderer.MeasureText("Ag中", Font).Height;
        }

        /// <summary>
        /// Draws a one-pixel outline in the schema's border colour and skips it when the colour is
        /// SchemaColor.None. The method takes ownership of g and disposes it on every path,
        /// including when no border is drawn, so the caller must not use g afterwards.
        /// </summary>
        protected virtual void OnDrawBorder(Graphics g)
        {
            if (_theme.AvailableElement.BorderColor != SchemaColor.None)
                using (
                    Pen pen = new Pen(_theme.GetColor(_theme.AvailableElement.BorderColor))
                    )
                {
                    // Antialiasing is set on this Graphics only, and the Graphics is disposed
                    // right after, so the setting does not carry over to other drawing.
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    // Width-1 and Height-1 keep the outline inside the control, because
                    // DrawRectangle covers the pixels at both ends. For a 100 by 20 control, the
                    // rectangle is 0,0,99,19, and its edges fall on pixel columns 0 and 99 and
                    // rows 0 and 19, the last visible ones.
                    g.DrawRectangle(pen, new Rectangle(0, 0, Width - 1, Height - 1));
                }
            // Runs whether or not the border was drawn, which releases the Graphics created in
            // WndProc.
            g.Dispose();
        }

        protected override void WndProc(ref Message m)
        {
            // The base control handles the message first, so its native drawing is already done
            // and the border is drawn over it. If the order were reversed, the base drawing would
            // cover the border.
            base.WndProc(ref m);

            // The border is redrawn only for these two message IDs. All other messages get just
            // the base handling.
            if (0xf == m.Msg || 0x133 == m.Msg)
            {
                // A fresh Graphics is created for each matching message. OnDrawBorder disposes it,
                // so it is not released here.
                Graphics g = Graphics.FromHwnd(Handle);

                OnDrawBorder(g);
            }
        }

        /// <summary>
        /// Explicit IComboBox members start here. Each one forwards to the inherited ComboBox
        /// member of the same name. Being explicit, they are reached only through an interface
        /// reference and do not clash with the public base members.
        /// </summary>
        void IComboBox.BeginUpdate()
        {
            // Suspends redraw of the list until the matching EndUpdate. Interface callers should
            // pair the two, as with the base control.
            BeginUpdate();
        }

        int IComboBox.FindString(string s)
        {
            // Forwards the prefix search. The base method returns -1 when no item starts with s.
            return FindString(s);
        }

        int IComboBox.FindString(string s, int index)
        {
            // Searches for items after index rather than from the start. A not-found result is -1,
            // as with the overload above.
            return FindString(s, index);
        }

        void IComboBox.EndUpdate()
        {
            EndUpdate();
        }

        int IComboBox.FindStringExact(string s)
        {
            // Whole-text match instead of a prefix match. It returns -1 when no item matches.
            return FindStringExact(s);
        }

        int IComboBox.FindStringExact(string s, int index)
        {
            return FindStringExact(s, index);
        }

        AutoCompleteMode IComboBox.AutoCompleteMode
        {
            get { return AutoCompleteMode; }
            set { AutoCompleteMode = value; }
        }

        AutoCompleteSource IComboBox.AutoCompleteSource
        {
            get { return AutoCompleteSource; }
            set { AutoCompleteSource = value; }
        }

        AutoCompleteStringCollection IComboBox.AutoCompleteCustomSource
        {
            get { return AutoCompleteCustomSource; }
            set { AutoCompleteCustomSource = value; }
        }

        string IComboBox.DisplayMember
        {
            get { return DisplayMember; }
            set { DisplayMember = value; }
        }

        int IComboBox.DropDownHeight
        {
            get { return DropDownHeight; }
            set { DropDownHeight = value; }
        }

        ComboBoxStyle IComboBox.DropDownStyle
        {
            get { return DropDownStyle; }
            set { DropDownStyle = value; }
        }

        int IComboBox.DropDownWidth
        {
            get { return DropDownWidth; }
            set { DropDownWidth = value; }
        }

        bool IComboBox.DroppedDown
        {
            get { return DroppedDown; }
            set { DroppedDown = value; }
        }

        /// <summary>
        /// Values set through this property last only until the next UpdateSchema, which
        /// recalculates ItemHeight from the font.
        /// </summary>
        int IComboBox.ItemHeight
        {
            get { return ItemHeight; }
            set { ItemHeight = value; }
        }

        /// <summary>
        /// Returns the live base item collection, so changes made through the interface show up in
        /// the list immediately.
        /// </summary>
        ObjectCollection IComboBox.Items
        {
            get { return Items; }
        }

        object IComboBox.SelectedItem
        {
            get { return SelectedItem; }
            set { SelectedItem = value; }
        }

        string IComboBox.SelectedText
        {
            get { return SelectedText; }
            set { SelectedText = value; }
        }

        object IComboBox.SelectedValue
        {
            get { return SelectedValue; }
            set { SelectedValue = value; }
        }

        int IComboBox.SelectionLength
        {
            get { return SelectionLength; }
            set { SelectionLength = value; }
        }

        int IComboBox.SelectionStart
        {
            get { return SelectionStart; }
            set { SelectionStart = value; }
        }

        string IComboBox.ValueMember
        {
            get { return ValueMember; }
            set { ValueMember = value; }
        }

        /// <summary>
        /// Event accessors attach and detach handlers on the base events themselves. A handler
        /// added through the interface can therefore be removed through the class, and the reverse
        /// also works.
        /// </summary>
        event EventHandler IComboBox.DropDown
        {
            add { DropDown += value; }
            remove { DropDown -= value; }
        }

        event EventHandler IComboBox.DropDownClosed
        {
            add { DropDownClosed += value; }
            remove { DropDownClosed -= value; }
        }

        event EventHandler IComboBox.DropDownStyleChanged
        {
            add { DropDownStyleChanged += value; }
            remove { DropDownStyleChanged -= value; }
        }

        event EventHandler IComboBox.SelectedIndexChanged
        {
            add { SelectedIndexChanged += value; }
            remove { SelectedIndexChanged -= value; }
        }

        event EventHandler IComboBox.SelectionChangeCommitted
        {
            add { SelectionChangeCommitted += value; }
            remove { SelectionChangeCommitted -= value; }
        }

        event EventHandler IComboBox.TextUpdate
        {
            add { TextUpdate += value; }
            remove { TextUpdate -= value; }
        }
        
        /// <summary>
        /// Explicit IControl members start here. They forward to the inherited Control members,
        /// just like the IComboBox members above.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate method)
        {
            // Queues the delegate to run on the thread that owns this control's handle. The
            // returned IAsyncResult comes from the base method unchanged.
            return BeginInvoke(method);
        }

        void IControl.BringToFront()
        {
            BringToFront();
        }

        void IControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            // Renders the control into the given bitmap within targetBounds, using the base
            // implementation.
            DrawToBitmap(bitmap, targetBounds);
        }

        DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects)
        {
            return DoDragDrop(data, allowedEffects);
        }

        bool IControl.Focus()
        {
            return Focus();
        }

        void IControl.Hide()
        {
            Hide();
        }

        void IControl.Invalidate()
        {
            // Marks the whole control for repainting. The repaint that follows goes through
            // WndProc, so the themed border is drawn again.
            Invalidate();
        }

        void IControl.Invalidate(Rectangle rc)
        {
            Invalidate(rc);
        }

        void IControl.PerformLayout()
        {
            PerformLayout();
        }

        Point IControl.PointToClient(Point p)
        {
            return PointToClient(p);
        }

        Point IControl.PointToScreen(Point p)
        {
            return PointToScreen(p);
        }

        Rectangle IControl.RectangleToClient(Rectangle r)
        {
            return RectangleToClient(r);
        }

        Rectangle IControl.RectangleToScreen(Rectangle r)
        {
            return RectangleToScreen(r);
        }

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
        /// Forwards SuspendLayout, which the base control keeps in effect until a matching resume.
        /// </summary>
        void IControl.SuspendLayout()
        {
            SuspendLayout();
        }

        void IControl.Update()
        {
            Update();
        }

        /// <summary>
        /// Read-only edge positions such as Bottom and Right come from the base bounds and cannot
        /// be set through the interface.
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
            get { return CausesValidation; }
            set { CausesValidation = value; }
        }

        Rectangle IControl.ClientRectangle
        {
            get { return ClientRectangle; }
        }

        Size IControl.ClientSize
        {
            get { return ClientSize; }
            set { ClientSize = value; }
        }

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
            get { return Enabled; }
            set { Enabled = value; }
        }

        bool IControl.HasChildren
        {
            get { return HasChildren; }
        }

        int IControl.Height
        {
            get { return Height; }
            set { Height = value; }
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
            get { return Left; }
            set { Left = value; }
        }

        Point IControl.Location
        {
            get { return Location; }
            set { Location = value; }
        }

        /// <summary>
        /// Forwards to the same Name property that the constructor sets from its argument.
        /// </summary>
        string IControl.Name
        {
            get { return Name; }
            set { Name = value; }
        }

        int IControl.Right
        {
            get { return Right; }
        }

        Size IControl.Size
        {
            get { return Size; }
            set { Size = value; }
        }

        int IControl.TabIndex
        {
            get { return TabIndex; }
            set { TabIndex = value; }
        }

        bool IControl.TabStop
        {
            get { return TabStop; }
            set { TabStop = value; }
        }

        object IControl.Tag
        {
            get { return Tag; }
            set { Tag = value; }
        }

        int IControl.Top
        {
            get { return Top; }
            set { Top = value; }
        }

        bool IControl.UseWaitCursor
        {
            get { return UseWaitCursor; }
            set { UseWaitCursor = value; }
        }

        bool IControl.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        int IControl.Width
        {
            get { return Width; }
            set { Width = value; }
        }
        
        /// <summary>
        /// Explicit IControl event accessors follow, each attaching handlers to the matching base
        /// Control event in the same way as the IComboBox events.
        /// </summary>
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
            add { BackgroundImageLayoutChanged += value; }
            remove { BackgroundImageLayoutChanged -= value; }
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

        /// <summary>
        /// Handlers added here are attached to the base Invalidated event, so they run on
        /// invalidations from either the interface or the class.
        /// </summary>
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
            add { KeyUp += value; }
            remove { KeyUp -= value; }
        }

        event KeyPressEventHandler IControl.KeyPress
        {
            add { KeyPress += value; }
            remove { KeyPress -= value; }
        }

        event EventHandler IControl.Leave
        {
            add { Leave += value; }
            remove { Leave -= value; }
        }

        event EventHandler IControl.LostFocus
        {
            add { LostFocus += value; }
            remove { LostFocus -= value; }
        }

        event MouseEventHandler IControl.MouseClick
        {
            add { MouseClick += value; }
            remove { MouseClick -= value; }
        }

        event MouseEventHandler IControl.MouseDoubleClick
        {
            add { MouseDoubleClick += value; }
            remove { MouseDoubleClick -= value; }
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
            add { MouseMove += value; }
            remove { MouseMove -= value; }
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
            add { TabIndexChanged += value; }
            remove { TabIndexChanged -= value; }
        }

        event EventHandler IControl.TabStopChanged
        {
            add { TabStopChanged += value; }
            remove { TabStopChanged -= value; }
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

        /// <summary>
        /// Validating uses CancelEventHandler, so a handler added through the interface can cancel
        /// validation, just as one attached to the base event can.
        /// </summary>
        event CancelEventHandler IControl.Validating
        {
            add { Validating += value; }
            remove { Validating -= value; }
        }

        /// <summary>
        /// The last forwarded event. Like every accessor in this block, it holds no state of its
        /// own beyond the base event.
        /// </summary>
        event EventHandler IControl.VisibleChanged
        {
            add { VisibleChanged += value; }
            remove { VisibleChanged -= value; }
        }
    }
}
