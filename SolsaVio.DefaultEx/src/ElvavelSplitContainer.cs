/*
 * A WinForms split container that presents itself through the IControl and ISplitContainer
 * interfaces, and nearly every interface member simply forwards to the inherited control member of
 * the same name. Each of the two panels is handed to its own LayoutManager, and adding or clearing
 * panel children goes through those managers. Theming runs in two steps: UpdateTheme binds the
 * theme adapter and passes the "panel-1" and "panel-2" child objects to the layouts before
 * relaying them out, and UpdateSchema picks a background image and refreshes both layouts. OnPaint
 * then stretches that image across the top strip of the client area.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using SolsaVio;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Split container whose panels are filled through per-panel layout managers and whose look is
    /// driven by a theme adapter.
    /// </summary>
    class ElvavelSplitContainer : SplitContainer, ISplitContainer, IControl, IThemedControl
    {
        /// <summary>
        /// Layout manager bound to Panel1 in the constructor; it is created once and never
        /// reassigned, so every panel-1 call can use it without a null check.
        /// </summary>
        LayoutManager _layout1 = null;
        /// <summary>
        /// Layout manager bound to Panel2, created and kept the same way as _layout1.
        /// </summary>
        LayoutManager _layout2 = null;
        /// <summary>
        /// Background image chosen by UpdateSchema; it stays null until then, and OnPaint draws
        /// nothing extra while it is null.
        /// </summary>
        Image _bgImg = null;
        /// <summary>
        /// Theme adapter for this container, built under the "splitter-container" key; all theme
        /// and schema lookups in this class read from it.
        /// </summary>
        ThemeAdapter<ThemeElement> _theme = null;
        /// <summary>
        /// Image attributes reused by every OnPaint call so they are not rebuilt on each paint.
        /// </summary>
        ImageAttributes _iaX = new ImageAttributes();

        public ElvavelSplitContainer(String name)
        {
            _theme = new ThemeAdapter<ThemeElement>("splitter-container");
            Name = name;
            // The wrap mode sets how pixels beyond the image edges are sampled while the image is
            // scaled to the client width in OnPaint.
            _iaX.SetWrapMode(WrapMode.TileFlipX);
            // The panels already exist when the base constructor returns, so they can be handed to
            // the layout managers here.
            _layout1 = new LayoutManager(Panel1);
            _layout2 = new LayoutManager(Panel2);
            // Double buffering keeps the stretched background from flickering during repeated
            // paints, such as while the splitter is dragged.
            DoubleBuffered = true;
            // The drawn image width follows ClientSize.Width, so the whole control must repaint on
            // resize; without this only the newly exposed strip would repaint and the old stretch
            // would stay.
            ResizeRedraw = true;
        }

        //=======================================================

        protected override void OnPaint(PaintEventArgs e)
        {
            // Base painting runs first so the background image lands on top of it.
            base.OnPaint(e);
            // Any drawing failure is traced rather than thrown, so a bad image cannot break the
            // paint cycle.
            try
            {
                if (_bgImg != null)
                {
                    // The full source image is scaled into a rectangle as wide as the client area
                    // and as tall as the image. For example, a 40×24 image on a 300-pixel-wide
                    // container fills 0,0–300,24: it is stretched 7.5 times horizontally, keeps
                    // its height, and only the top 24 pixels are covered.
                    e.Graphics.DrawImage(_bgImg, new Rectangle(0, 0, ClientSize.Width, _bgImg.Height), 0, 0, _bgImg.Width, _bgImg.Height, GraphicsUnit.Pixel, _iaX);
                }
            }
            catch(Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        //=======================================================

        #region IControl members

        public IContextMenu ContextMenu
        {
            // The `as` casts mean the getter returns null when the base menu does not implement
            // IContextMenu, and setting a value that is not a ContextMenu clears the menu.
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as ContextMenu; }
        }

        public IContextMenuStrip ContextMenuStrip
        {
            // Same cast rules as ContextMenu: a mismatched type reads back as null, and assigning
            // one clears the strip.
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as ContextMenuStrip; }
        }

        public IControl Parent
        {
            // Setting an IControl that is not a WinForms Control becomes a null parent, which
            // detaches this container from its current parent.
            get { return base.Parent as IControl; }
            set { base.Parent = value as Control; }
        }

        public IControl TopLevelControl
        {
            // Returns null when the top-level control does not implement IControl.
            get { return base.TopLevelControl as IControl; }
        }

        public IList Controls
        {
            // Returns the container's own live control collection, not a copy and not the panels'
            // children; panel content should go through AddPanel1Control and AddPanel2Control so
            // that the layout managers see it.
            get { return base.Controls; }
        }

        public object GetControlObj()
        {
            // Lets code that holds only the interface reach the concrete WinForms control.
            return this;
        }

        #endregion

        //=======================================================

        #region ISplitContainer members

        SplitterPanel ISplitContainer.Panel1
        {
            // Exposes the real panel, so callers can reach its controls directly, outside
            // _layout1.
            get { return Panel1; }
        }

        int ISplitContainer.Panel1MinSize
        {
            get { return Panel1MinSize; }
            set { Panel1MinSize = value; }
        }

        SplitterPanel ISplitContainer.Panel2
        {
            get { return Panel2; }
        }

        int ISplitContainer.Panel2MinSize
        {
            get { return Panel2MinSize; }
            set { Panel2MinSize = value; }
        }

        int ISplitContainer.SplitterIncrement
        {
            get { return SplitterIncrement; }
            set { SplitterIncrement = value; }
        }

        int ISplitContainer.SplitterDistance
        {
            // Forwarded unchanged, so any range checks on the distance are those of the base
            // SplitContainer.
            get { return SplitterDistance; }
            set { SplitterDistance = value; }
        }

        int ISplitContainer.SplitterWidth
        {
            get { return SplitterWidth; }
            set { SplitterWidth = value; }
        }

        FixedPanel ISplitContainer.FixedPanel
        {
            get { return FixedPanel; }
            set { FixedPanel = value; }
        }

        event EventHandler ISplitContainer.AutoSizeChanged
        {
            // Each event accessor adds or removes the handler on the inherited event, so a handler
            // can be subscribed through the interface and unsubscribed through the class, or the
            // other way round.
            add { AutoSizeChanged += value; }
            remove { AutoSizeChanged -= value; }
        }

        event ControlEventHandler ISplitContainer.ControlAdded
        {
            add { ControlAdded += value; }
            remove { ControlAdded -= value; }
        }

        event ControlEventHandler ISplitContainer.ControlRemoved
        {
            add { ControlRemoved += value; }
            remove { ControlRemoved -= value; }
        }

        event EventHandler ISplitContainer.PaddingChanged
        {
            add { PaddingChanged += value; }
            remove { PaddingChanged -= value; }
        }

        event SplitterEventHandler ISplitContainer.SplitterMoved
        {
            // Raised after the splitter has moved, through the base event.
            add { SplitterMoved += value; }
            remove { SplitterMoved -= value; }
        }

        event SplitterCancelEventHandler ISplitContainer.SplitterMoving
        {
            // The base event's cancel arguments pass through untouched, so interface subscribers
            // can cancel a move.
            add { SplitterMoving += value; }
            remove { SplitterMoving -= value; }
        }

        #endregion

        //=======================================================

        #region IControl explicit members

        IAsyncResult IControl.BeginInvoke(Delegate c)
        {
            // The explicit IControl methods below each call the inherited member directly and add
            // no logic of their own.
            return BeginInvoke(c);
        }

        void IControl.BringToFront()
        {
            BringToFront();
        }

        void IControl.DrawToBitmap(Bitmap c, Rectangle e)
        {
            // Renders through the normal paint path, so the themed background from OnPaint is
            // included in the bitmap.
            DrawToBitmap(c, e);
        }

        DragDropEffects IControl.DoDragDrop(Object c, DragDropEffects e)
        {
            return DoDragDrop(c, e);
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
            Invalidate();
        }

        void IControl.Invalidate(Rectangle c)
        {
            Invalidate(c);
        }

        void IControl.PerformLayout()
        {
            PerformLayout();
        }

        Point IControl.PointToClient(Point c)
        {
            return PointToClient(c);
        }

        Point IControl.PointToScreen(Point c)
        {
            return PointToScreen(c);
        }

        Rectangle IControl.RectangleToClient(Rectangle c)
        {
            return RectangleToClient(c);
        }

        Rectangle IControl.RectangleToScreen(Rectangle c)
        {
            return RectangleToScreen(c);
        }

        void IControl.Select()
        {
            // Calls the base Select explicitly, so the call cannot resolve back to this interface
            // method.
            base.Select();
        }

        void IControl.SendToBack()
        {
            SendToBack();
        }

        void IControl.Show()
        {
            Show();
        }

        void IControl.SuspendLayout()
        {
            SuspendLayout();
        }

        void IControl.Update()
        {
            Update();
        }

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

        DockStyle IControl.Dock
        {
            get { return Dock; }
            set { Dock = value; }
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
        /// The explicit IControl events below wire handlers straight to the inherited events of the
        /// same name.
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

        #endregion

        public void AddPanel1Control(IControl ctrl)
        {
            // A non-Control implementation of IControl reaches the layout manager as null because
            // of the `as` cast.
            _layout1.AddControl(ctrl as Control);
        }

        public void AddPanel2Control(IControl ctrl)
        {
            // Same as AddPanel1Control, but for the second panel's layout manager.
            _layout2.AddControl(ctrl as Control);
        }

        public void ClearPanel1Child()
        {
            // Clearing goes through the layout manager rather than Panel1.Controls, so the
            // manager's own record of children is updated as well.
            _layout1.ClearControl();
        }

        public void ClearPanel2Child()
        {
            // Counterpart of ClearPanel1Child for the second panel.
            _layout2.ClearControl();
        }

        //=======================================================

        #region IThemedControl members

        public void SetTheme()
        {
            // Passes the adapter's own current Theme and Object back into it, so the control is
            // themed again with whatever the adapter already holds.
            _theme.SetTheme(_theme.Theme, _theme.Object, this);
        }

        /// <summary>
        /// Read straight from the adapter, which owns the path.
        /// </summary>
        public String LayoutPath { get { return _theme.LayoutPath; } }

        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            // The adapter must be bound first because the next two lines read child objects from
            // _theme.Object; the layouts receive the "panel-1" and "panel-2" children under those
            // exact keys.
            _theme.SetTheme(theme, parent, this);
            _layout1.UpdateTheme(theme, _theme.Object.ChildObjects["panel-1"]);
            _layout2.UpdateTheme(theme, _theme.Object.ChildObjects["panel-2"]);
            // Relayout runs only after both panel themes are updated, so each panel is laid out
            // with its new theme objects.
            _layout1.Relayout(false);
            _layout2.Relayout(false);
        }

        public void UpdateSchema()
        {
            // The adapter updates its schema before the elements are read below.
            _theme.UpdateSchema(this);

            // A bgImage of 0 on the control's own element means it names no image, so the
            // object-level element's image is used instead. For example, Element.bgImage 0 and
            // ObjElement.bgImage 5 give image 5, while Element.bgImage 3 is used as it stands.
            ThemeElement e = (_theme.Element.bgImage == 0) ? _theme.ObjElement : _theme.Element;

            // This only replaces the field and does not invalidate the control, so the new image
            // appears on the next repaint.
            _bgImg = _theme.GetImage(e.bgImage);

            // Both panel layouts update their own schemas after the container's own schema.
            _layout1.UpdateSchema();
            _layout2.UpdateSchema();
        }

        #endregion

    }
}
