/*
 * Wraps a WinForms ToolStrip so that browser code can drive it through the IControl, IToolStrip
 * and IBrowserToolStrip abstractions instead of concrete WinForms types. A private
 * FcuiBrowserToolStripRenderer, created in the constructor and installed as the strip's Renderer,
 * handles painting, theme updates, schema updates and the layout path. An address box can be
 * attached to or detached from the item collection, and the strip keeps its own reference to the
 * attached one. The interface members forward to the inherited Control or ToolStrip members,
 * converting between interface and WinForms types with "as" casts, so a value of the wrong kind
 * becomes null.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
	public class FcuiBrowserToolStrip : ToolStrip, IThemedControl, IBrowserToolStrip
	{
		/// <summary>
		/// Holds the same object that is assigned to Renderer, so theme, schema and layout-path
		/// calls reach the renderer that actually paints this strip.
		/// </summary>
		private FcuiBrowserToolStripRenderer _renderer;

		public FcuiBrowserToolStrip(string name)
	        : base()
	    {
			// The renderer gets a reference to this strip before it is installed; the owner is
			// fixed at construction and not changed later.
			_renderer = new FcuiBrowserToolStripRenderer(this);

	        Name = name;

			Renderer = _renderer;

			// With AutoSize off, the strip keeps whatever Size or Height the host sets instead of
			// shrinking to fit its items; zero Margin and Padding stop the base layout from adding
			// space around it.
			AutoSize = false;
			Margin = new Padding(0);
			Padding = new Padding(0);
	    }

		/// <summary>
		/// Tracks the address box that AddAddressBox attached, so RemvoeAddressBox knows which item
		/// to take out; it is null until one is added and again after removal.
		/// </summary>
		IToolStripAddressBox _AddressBox;
		public IToolStripAddressBox AddressBox { get { return _AddressBox; } }

		/// <summary>
		/// The argument must also be a ToolStripItem, or the cast throws InvalidCastException.
		/// Because the cast and Items.Add run before the field is set, a failed cast leaves the
		/// previous address box reference unchanged. A second call adds another item and replaces
		/// the tracked reference, so only the latest box can be removed this way.
		/// </summary>
		public void AddAddressBox(IToolStripAddressBox AddressBox)
		{
			base.Items.Add((ToolStripItem)AddressBox);
			_AddressBox = AddressBox;
		}

		/// <summary>
		/// Removes the tracked box from the item collection and then clears the reference, so
		/// AddressBox returns null after this call.
		/// </summary>
		public void RemvoeAddressBox()
		{
			base.Items.Remove((ToolStripItem)_AddressBox);
			_AddressBox = null;
		}

		/// <summary>
		/// Forwards to ToolStrip unchanged, so resizing behaves exactly as in the base class.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
		}
		
		/// <summary>
		/// Read-only, and taken from the renderer each time it is read rather than stored on the
		/// strip.
		/// </summary>
		public string LayoutPath
		{
			get
			{
				return _renderer.LayoutPath;
			}
		}

		/// <summary>
		/// A null theme is ignored, so the strip keeps its previous theme instead of passing null
		/// to the renderer. The parent theme object is passed through as given.
		/// </summary>
		public void UpdateTheme(Theme theme, ThemeObject parent)
		{
			if (theme == null)
				return;
			_renderer.UpdateTheme(theme, parent);
		}

		/// <summary>
		/// Delegates to the renderer without a null check.
		/// </summary>
		public void UpdateSchema()
		{
			_renderer.UpdateSchema();
		}

		#region Interface

		/// <summary>
		/// The getter gives null unless the attached WinForms ContextMenu object also implements
		/// IContextMenu. The setter stores null, which clears the menu, when the value is not a
		/// ContextMenu.
		/// </summary>
		public IContextMenu ContextMenu
		{
			get
			{
				return ((Control)this).ContextMenu as IContextMenu;
			}
			set
			{
				((Control)this).ContextMenu = value as ContextMenu;
			}
		}

		/// <summary>
		/// Follows the same conversion rule as ContextMenu: non-matching types turn into null in
		/// both directions.
		/// </summary>
		public IContextMenuStrip ContextMenuStrip
		{
			get
			{
				return ((Control)this).ContextMenuStrip as IContextMenuStrip;
			}
			set
			{
				((Control)this).ContextMenuStrip = value as ContextMenuStrip;
			}
		}

		/// <summary>
		/// Reading gives null when the WinForms parent does not implement IControl. Assigning an
		/// IControl that is not a Control sets the parent to null, which detaches the strip.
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

		public IControl TopLevelControl
		{
			get
			{
				return base.TopLevelControl as IControl;
			}
		}

		/// <summary>
		/// Exposes the WinForms ControlCollection through its IList interface, so changes made
		/// through this list affect the real child controls.
		/// </summary>
		public IList Controls
		{
			get
			{
				return ((Control)this).Controls;
			}
		}

		/// <summary>
		/// Returns the strip itself, for callers that hold only the interface and need the concrete
		/// Control object.
		/// </summary>
		public object GetControlObj()
		{
			return this;
		}
		#endregion

        #region IToolStrip Members

        /// <summary>
        /// Returns the base ToolStripItemCollection as an IList, so adding or removing through it
        /// changes the strip's real items.
        /// </summary>
        public IList Items
        {
            get
            {
                return base.Items;
            }
        }

		/// <summary>
		/// Explicit implementations make each IControl member call the Control member of the same
		/// name. Code that holds the interface gets standard WinForms behaviour, and the class's
		/// public surface gets no duplicate members.
		/// </summary>
		IAsyncResult IControl.BeginInvoke(Delegate method) { return this.BeginInvoke(method); }
		void IControl.BringToFront() { this.BringToFront(); }
		void IControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds) { this.DrawToBitmap(bitmap, targetBounds); }
		DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects) { return this.DoDragDrop(data, allowedEffects); }
		bool IControl.Focus() { return this.Focus(); }
		void IControl.Hide() { this.Hide(); }
		void IControl.Invalidate() { this.Invalidate(); }
		void IControl.Invalidate(Rectangle rc) { this.Invalidate(rc); }
		void IControl.PerformLayout() { this.PerformLayout(); }
		Point IControl.PointToClient(Point p) { return this.PointToClient(p); }
		Point IControl.PointToScreen(Point p) { return this.PointToScreen(p); }
		Rectangle IControl.RectangleToClient(Rectangle r) { return this.RectangleToClient(r); }
		Rectangle IControl.RectangleToScreen(Rectangle r) { return this.RectangleToScreen(r); }
		void IControl.Select() { this.Select(); }
		void IControl.SendToBack() { this.SendToBack(); }
		void IControl.Show() { this.Show(); }
		void IControl.SuspendLayout() { this.SuspendLayout(); }
		void IControl.Update() { this.Update(); }
		/// <summary>
		/// Read-only members such as Bottom, Right and Created stay getter-only here because the
		/// underlying Control members cannot be set.
		/// </summary>
		int IControl.Bottom { get { return this.Bottom; } }
		bool IControl.CanFocus { get { return this.CanFocus; } }
		bool IControl.CausesValidation { get { return this.CausesValidation; } set { this.CausesValidation = value; } }
		Rectangle IControl.ClientRectangle { get { return this.ClientRectangle; } }
		Size IControl.ClientSize { get { return this.ClientSize; } set { this.ClientSize = value; } }
		bool IControl.ContainsFocus { get { return this.ContainsFocus; } }
		bool IControl.Created { get { return this.Created; } }
		bool IControl.Disposing { get { return this.Disposing; } }
		bool IControl.Enabled { get { return this.Enabled; } set { this.Enabled = value; } }
		bool IControl.HasChildren { get { return this.HasChildren; } }
		int IControl.Height { get { return this.Height; } set { this.Height = value; } }
		ImeMode IControl.ImeMode { get { return this.ImeMode; } set { this.ImeMode = value; } }
		bool IControl.IsDisposed { get { return this.IsDisposed; } }
		int IControl.Left { get { return this.Left; } set { this.Left = value; } }
		Point IControl.Location { get { return this.Location; } set { this.Location = value; } }
		string IControl.Name { get { return this.Name; } set { this.Name = value; } }
		int IControl.Right { get { return this.Right; } }
		Size IControl.Size { get { return this.Size; } set { this.Size = value; } }
		int IControl.TabIndex { get { return this.TabIndex; } set { this.TabIndex = value; } }
		bool IControl.TabStop { get { return this.TabStop; } set { this.TabStop = value; } }
		object IControl.Tag { get { return this.Tag; } set { this.Tag = value; } }
		int IControl.Top { get { return this.Top; } set { this.Top = value; } }
		bool IControl.UseWaitCursor { get { return this.UseWaitCursor; } set { this.UseWaitCursor = value; } }
		bool IControl.Visible { get { return this.Visible; } set { this.Visible = value; } }
		int IControl.Width { get { return this.Width; } set { this.Width = value; } }

		// events
		event EventHandler IControl.BackColorChanged { add { this.BackColorChanged += value; } remove { this.BackColorChanged -= value; } }
		/// <summary>
		/// Each add and remove attaches the handler directly to the Control event, so the handler
		/// fires with this strip as sender, just as a direct WinForms subscription would.
		/// </summary>
		event EventHandler IControl.BackgroundImageChanged { add { this.BackgroundImageChanged += value; } remove { this.BackgroundImageChanged -= value; } }
		event EventHandler IControl.BackgroundImageLayoutChanged { add { this.BackgroundImageLayoutChanged += value; } remove { this.BackgroundImageLayoutChanged -= value; } }
		event EventHandler IControl.Click { add { this.Click += value; } remove { this.Click -= value; } }
		event EventHandler IControl.ClientSizeChanged { add { this.ClientSizeChanged += value; } remove { this.ClientSizeChanged -= value; } }
		event EventHandler IControl.ContextMenuChanged { add { this.ContextMenuChanged += value; } remove { this.ContextMenuChanged -= value; } }
		event EventHandler IControl.CursorChanged { add { this.CursorChanged += value; } remove { this.CursorChanged -= value; } }
		event EventHandler IControl.DockChanged { add { this.DockChanged += value; } remove { this.DockChanged -= value; } }
		event EventHandler IControl.DoubleClick { add { this.DoubleClick += value; } remove { this.DoubleClick -= value; } }
		event DragEventHandler IControl.DragDrop { add { this.DragDrop += value; } remove { this.DragDrop -= value; } }
		event DragEventHandler IControl.DragEnter { add { this.DragEnter += value; } remove { this.DragEnter -= value; } }
		event EventHandler IControl.DragLeave { add { this.DragLeave += value; } remove { this.DragLeave -= value; } }
		event DragEventHandler IControl.DragOver { add { this.DragOver += value; } remove { this.DragOver -= value; } }
		event EventHandler IControl.EnabledChanged { add { this.EnabledChanged += value; } remove { this.EnabledChanged -= value; } }
		event EventHandler IControl.Enter { add { this.Enter += value; } remove { this.Enter -= value; } }
		event EventHandler IControl.FontChanged { add { this.FontChanged += value; } remove { this.FontChanged -= value; } }
		event EventHandler IControl.ForeColorChanged { add { this.ForeColorChanged += value; } remove { this.ForeColorChanged -= value; } }
		event GiveFeedbackEventHandler IControl.GiveFeedback { add { this.GiveFeedback += value; } remove { this.GiveFeedback -= value; } }
		event EventHandler IControl.GotFocus { add { this.GotFocus += value; } remove { this.GotFocus -= value; } }
		event HelpEventHandler IControl.HelpRequested { add { this.HelpRequested += value; } remove { this.HelpRequested -= value; } }
		event InvalidateEventHandler IControl.Invalidated { add { this.Invalidated += value; } remove { this.Invalidated -= value; } }
		event KeyEventHandler IControl.KeyDown { add { this.KeyDown += value; } remove { this.KeyDown -= value; } }
		event KeyEventHandler IControl.KeyUp { add { this.KeyUp += value; } remove { this.KeyUp -= value; } }
		event KeyPressEventHandler IControl.KeyPress { add { this.KeyPress += value; } remove { this.KeyPress -= value; } }
		event EventHandler IControl.Leave { add { this.Leave += value; } remove { this.Leave -= value; } }
		event EventHandler IControl.LostFocus { add { this.LostFocus += value; } remove { this.LostFocus -= value; } }
		event MouseEventHandler IControl.MouseClick { add { this.MouseClick += value; } remove { this.MouseClick -= value; } }
		event MouseEventHandler IControl.MouseDoubleClick { add { this.MouseDoubleClick += value; } remove { this.MouseDoubleClick -= value; } }
		event EventHandler IControl.MouseEnter { add { this.MouseEnter += value; } remove { this.MouseEnter -= value; } }
		event MouseEventHandler IControl.MouseDown { add { this.MouseDown += value; } remove { this.MouseDown -= value; } }
		event MouseEventHandler IControl.MouseUp { add { this.MouseUp += value; } remove { this.MouseUp -= value; } }
		event EventHandler IControl.MouseHover { add { this.MouseHover += value; } remove { this.MouseHover -= value; } }
		event EventHandler IControl.MouseLeave { add { this.MouseLeave += value; } remove { this.MouseLeave -= value; } }
		event MouseEventHandler IControl.MouseMove { add { this.MouseMove += value; } remove { this.MouseMove -= value; } }
		event MouseEventHandler IControl.MouseWheel { add { this.MouseWheel += value; } remove { this.MouseWheel -= value; } }
		event EventHandler IControl.ParentChanged { add { this.ParentChanged += value; } remove { this.ParentChanged -= value; } }
		event EventHandler IControl.RegionChanged { add { this.RegionChanged += value; } remove { this.RegionChanged -= value; } }
		event EventHandler IControl.Resize { add { this.Resize += value; } remove { this.Resize -= value; } }
		event EventHandler IControl.SizeChanged { add { this.SizeChanged += value; } remove { this.SizeChanged -= value; } }
		event EventHandler IControl.TabIndexChanged { add { this.TabIndexChanged += value; } remove { this.TabIndexChanged -= value; } }
		event EventHandler IControl.TabStopChanged { add { this.TabStopChanged += value; } remove { this.TabStopChanged -= value; } }
		event EventHandler IControl.TextChanged { add { this.TextChanged += value; } remove { this.TextChanged -= value; } }
		event EventHandler IControl.Validated { add { this.Validated += value; } remove { this.Validated -= value; } }
		event CancelEventHandler IControl.Validating { add { this.Validating += value; } remove { this.Validating -= value; } }
		event EventHandler IControl.VisibleChanged { add { this.VisibleChanged += value; } remove { this.VisibleChanged -= value; } }
        #endregion

		#region IToolStrip Members

		/// <summary>
		/// Casting to ToolStrip picks the inherited members explicitly, so these calls cannot
		/// resolve back to the interface members being implemented here.
		/// </summary>
		ToolStripItem IToolStrip.GetItemAt(Point p) { return ((ToolStrip)this).GetItemAt(p); }
		ToolStripItem IToolStrip.GetItemAt(int x, int y) { return ((ToolStrip)this).GetItemAt(x, y); }
		bool IToolStrip.AllowMerge { get { return ((ToolStrip)this).AllowMerge; } set { ((ToolStrip)this).AllowMerge = value; } }
		Orientation IToolStrip.Orientation { get { return ((ToolStrip)this).Orientation; } }
		ToolStripLayoutStyle IToolStrip.LayoutStyle { get { return ((ToolStrip)this).LayoutStyle; } set { ((ToolStrip)this).LayoutStyle = value; } }
		ToolStripOverflowButton IToolStrip.OverflowButton { get { return ((ToolStrip)this).OverflowButton; } }

		// events
		event EventHandler IToolStrip.AutoSizeChanged { add { ((ToolStrip)this).AutoSizeChanged += value; } remove { ((ToolStrip)this).AutoSizeChanged -= value; } }
		event EventHandler IToolStrip.BeginDrag { add { ((ToolStrip)this).BeginDrag += value; } remove { ((ToolStrip)this).BeginDrag -= value; } }
		event EventHandler IToolStrip.CausesValidationChanged { add { ((ToolStrip)this).CausesValidationChanged += value; } remove { ((ToolStrip)this).CausesValidationChanged -= value; } }
		event ControlEventHandler IToolStrip.ControlAdded { add { ((ToolStrip)this).ControlAdded += value; } remove { ((ToolStrip)this).ControlAdded -= value; } }
		event ControlEventHandler IToolStrip.ControlRemoved { add { ((ToolStrip)this).ControlRemoved += value; } remove { ((ToolStrip)this).ControlRemoved -= value; } }
		event EventHandler IToolStrip.EndDrag { add { ((ToolStrip)this).EndDrag += value; } remove { ((ToolStrip)this).EndDrag -= value; } }
		/// <summary>
		/// The cast matters here because this class declares its own ItemClicked event of a
		/// different type. Without it the name would refer to the new event instead of the
		/// ToolStrip event the interface expects. ItemRemoved below depends on the cast in the same
		/// way.
		/// </summary>
		event ToolStripItemClickedEventHandler IToolStrip.ItemClicked { add { ((ToolStrip)this).ItemClicked += value; } remove { ((ToolStrip)this).ItemClicked -= value; } }
		event ToolStripItemEventHandler IToolStrip.ItemRemoved { add { ((ToolStrip)this).ItemRemoved += value; } remove { ((ToolStrip)this).ItemRemoved -= value; } }
		event EventHandler IToolStrip.LayoutCompleted { add { ((ToolStrip)this).LayoutCompleted += value; } remove { ((ToolStrip)this).LayoutCompleted -= value; } }
		event EventHandler IToolStrip.LayoutStyleChanged { add { ((ToolStrip)this).LayoutStyleChanged += value; } remove { ((ToolStrip)this).LayoutStyleChanged -= value; } }
		event PaintEventHandler IToolStrip.PaintGrip { add { ((ToolStrip)this).PaintGrip += value; } remove { ((ToolStrip)this).PaintGrip -= value; } }
		event EventHandler IToolStrip.RendererChanged { add { ((ToolStrip)this).RendererChanged += value; } remove { ((ToolStrip)this).RendererChanged -= value; } }
		#endregion

		/// <summary>
		/// These field-like events hide ToolStrip's events of the same names but use UI handler
		/// types. Code typed as FcuiBrowserToolStrip subscribes here, while code typed as ToolStrip
		/// or IToolStrip reaches the inherited events, which are separate delegates.
		/// </summary>
		public event UIToolStripItemEventHandler ItemAdded;
		public event UIToolStripItemClickedEventHandler ItemClicked;
		public event UIToolStripItemEventHandler ItemRemoved;
	}
}
