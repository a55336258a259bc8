/*
 * A WinForms NumericUpDown exposed through the INumericUpDown, IControl and IThemedControl
 * interfaces, so callers can drive it without referencing the WinForms type. Almost every member
 * is an explicit interface implementation that forwards to the inherited NumericUpDown or Control
 * member of the same name, with no extra logic. Theming goes through a ThemeAdapter created in the
 * constructor: UpdateTheme hands the theme and parent to the adapter and then applies it through
 * UpdateSchema. The few public members that return interface types convert between WinForms and
 * interface types with "as", so a mismatched type becomes null.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
	/// <summary>
	/// Because the interface members are explicit, they are reachable only through an
	/// INumericUpDown or IControl reference; code holding the concrete type sees the ordinary
	/// NumericUpDown members instead.
	/// </summary>
	public class ElvavelNumericUpDown : NumericUpDown, INumericUpDown, IControl, IThemedControl
	{
		/// <summary>
		/// Assigned once in the constructor and never replaced, so LayoutPath, UpdateTheme and
		/// UpdateSchema all work on the same adapter.
		/// </summary>
		ThemeAdapter<ThemeElement> _theme;

		/// <summary>
		/// The adapter is keyed by the "numeric-updown" string, but no theme is applied until
		/// UpdateTheme is called, so a new control shows the border set here and the default
		/// NumericUpDown look.
		/// </summary>
		public ElvavelNumericUpDown(string name)
		{
			Name = name;
			_theme = new ThemeAdapter<ThemeElement>("numeric-updown");
			BorderStyle = BorderStyle.FixedSingle;
		}

		public IContextMenu ContextMenu
		{
			// Casting to Control reaches the inherited WinForms property that this one hides; if
			// the assigned menu does not implement IContextMenu, the getter returns null even
			// though a menu is attached.
			get { return ((Control)this).ContextMenu as IContextMenu; }
			// A value that is not a WinForms ContextMenu becomes null here, which clears any menu
			// already attached rather than leaving it in place.
			set { ((Control)this).ContextMenu = value as ContextMenu; }
		}

		public IContextMenuStrip ContextMenuStrip
		{
			get { return ((Control)this).ContextMenuStrip as IContextMenuStrip; }
			// Same conversion as ContextMenu: a value that is not a ContextMenuStrip is stored as
			// null and removes the current strip.
			set { ((Control)this).ContextMenuStrip = value as ContextMenuStrip; }
		}

		public new IControl Parent
		{
			get { return base.Parent as IControl; }
			// A value that is not a Control becomes null, and setting a WinForms Parent to null
			// takes the control out of its current parent.
			set { base.Parent = value as Control; }
		}

		public new IControl TopLevelControl
		{
			// Returns null when the top-level control is not itself an IControl, for example a
			// plain Form.
			get { return (base.TopLevelControl as IControl); }
		}

		public new IList Controls
		{
			// Returns the live ControlCollection as a non-generic IList, not a copy, so changes
			// made through it affect this control's children.
			get { return base.Controls; }
		}

		public object GetControlObj()
		{
			// Lets code that only holds an interface reach the underlying WinForms object, for
			// example to add it to a container.
			return this;
		}

		public string LayoutPath { get { return _theme.LayoutPath; } }

		/// <summary>
		/// The order matters: SetTheme gives the adapter the new theme and parent before
		/// UpdateSchema applies it to this control.
		/// </summary>
		public void UpdateTheme(Theme theme, ThemeObject parent)
		{
			_theme.SetTheme(theme, parent, this);

			UpdateSchema();
		}

		/// <summary>
		/// Can be called by itself to apply the adapter's current theme again without changing it.
		/// </summary>
		public void UpdateSchema()
		{
			_theme.UpdateSchema(this);
		}

		// implement INumericUpDown

		void INumericUpDown.SetAutoScrollMargin(int c, int e)
		{
			// The INumericUpDown members below only forward to the base NumericUpDown, so its
			// range checks, clamping and events apply unchanged.
			SetAutoScrollMargin(c, e);
		}

		Size INumericUpDown.AutoScrollMinSize
		{
			get
			{
				return AutoScrollMinSize;
			}
			set
			{
				AutoScrollMinSize = value;
			}
		}

		Point INumericUpDown.AutoScrollPosition
		{
			get
			{
				return AutoScrollPosition;
			}
			set
			{
				AutoScrollPosition = value;
			}
		}

		SizeF INumericUpDown.CurrentAutoScaleDimensions
		{
			get { return CurrentAutoScaleDimensions; }
		}

		/// <summary>
		/// NumericUpDown rejects values below 0 or above 99 with an ArgumentOutOfRangeException.
		/// </summary>
		Int32 INumericUpDown.DecimalPlaces
		{
			get
			{
				return DecimalPlaces;
			}
			set
			{
				DecimalPlaces = value;
			}
		}

		Boolean INumericUpDown.Hexadecimal
		{
			get
			{
				return Hexadecimal;
			}
			set
			{
				Hexadecimal = value;
			}
		}

		Decimal INumericUpDown.Increment
		{
			get
			{
				return Increment;
			}
			set
			{
				Increment = value;
			}
		}

		Boolean INumericUpDown.InterceptArrowKeys
		{
			get
			{
				return InterceptArrowKeys;
			}
			set
			{
				InterceptArrowKeys = value;
			}
		}

		/// <summary>
		/// If the new Maximum is below Minimum, the base control lowers Minimum to match, and it
		/// clamps Value into the new range. For example, with Minimum 10 and Value 20, setting
		/// Maximum to 5 gives Minimum 5 and Value 5.
		/// </summary>
		Decimal INumericUpDown.Maximum
		{
			get
			{
				return Maximum;
			}
			set
			{
				Maximum = value;
			}
		}

		/// <summary>
		/// This mirrors Maximum: a Minimum above Maximum raises Maximum to the same value, and
		/// Value is clamped into the new range.
		/// </summary>
		Decimal INumericUpDown.Minimum
		{
			get
			{
				return Minimum;
			}
			set
			{
				Minimum = value;
			}
		}

		Boolean INumericUpDown.ReadOnly
		{
			get
			{
				return ReadOnly;
			}
			set
			{
				ReadOnly = value;
			}
		}

		HorizontalAlignment INumericUpDown.TextAlign
		{
			get
			{
				return TextAlign;
			}
			set
			{
				TextAlign = value;
			}
		}

		LeftRightAlignment INumericUpDown.UpDownAlign
		{
			get
			{
				return UpDownAlign;
			}
			set
			{
				UpDownAlign = value;
			}
		}

		/// <summary>
		/// The base setter throws ArgumentOutOfRangeException when the value is outside
		/// Minimum..Maximum, so set the bounds before the value.
		/// </summary>
		Decimal INumericUpDown.Value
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

		event EventHandler INumericUpDown.ValueChanged
		{
			// Handlers are attached straight to the base event, so removing the same delegate
			// through the interface detaches it.
			add { ValueChanged += value; }
			remove { ValueChanged -= value; }
		}

		// implement IControl

		IAsyncResult IControl.BeginInvoke(Delegate c)
		{
			// Forwards to Control.BeginInvoke, which needs the window handle to exist and runs the
			// delegate later on the thread that owns the handle.
			return BeginInvoke(c);
		}

		void IControl.BringToFront()
		{
			BringToFront();
		}

		/// <summary>
		/// The bitmap must be large enough to hold the target rectangle; the base control draws
		/// into it at that position.
		/// </summary>
		void IControl.DrawToBitmap(Bitmap c, Rectangle e)
		{
			DrawToBitmap(c, e);
		}

		DragDropEffects IControl.DoDragDrop(Object c, DragDropEffects e)
		{
			return DoDragDrop(c, e);
		}

		Boolean IControl.Focus()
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

		/// <summary>
		/// Pairs with SuspendLayout below. IControl has no ResumeLayout, so layout suspended
		/// through the interface is resumed by calling this or by code holding the concrete type.
		/// </summary>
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

		void IControl.SuspendLayout()
		{
			SuspendLayout();
		}

		void IControl.Update()
		{
			Update();
		}

		/// <summary>
		/// Bottom and Right are read-only because they are derived from Top plus Height and Left
		/// plus Width; change those instead.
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

		/// <summary>
		/// True only while the base control is being disposed; once disposal is complete,
		/// IsDisposed is true instead.
		/// </summary>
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
			get
			{
				return HasChildren;
			}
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
			get
			{
				return IsDisposed;
			}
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
		/// This is the same Name the constructor sets, so renaming through the interface replaces
		/// the name given at construction.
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

		int IControl.Right
		{
			get
			{
				return Right;
			}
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
		/// The events from here to the end follow one pattern: add and remove forward to the
		/// WinForms event of the same name, so each handler is raised with the base control as
		/// sender.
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

		/// <summary>
		/// The drag events fire only when AllowDrop is true on the base control, and IControl
		/// exposes no AllowDrop setter.
		/// </summary>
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

		/// <summary>
		/// Last forwarded event; any member added to IControl later needs its own explicit
		/// forwarder here, or the class no longer compiles.
		/// </summary>
		event EventHandler IControl.VisibleChanged
		{
			add { VisibleChanged += value; }
			remove { VisibleChanged -= value; }
		}
	}
}
