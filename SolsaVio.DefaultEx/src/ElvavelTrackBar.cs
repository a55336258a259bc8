/*
 * Wraps a WinForms TrackBar so it can be driven through the ITrackBar, IControl and IThemedControl
 * interfaces instead of through WinForms types. The constructor names the control, turns tick
 * marks off and creates a theme adapter, which is the only state the class holds beyond what it
 * inherits. UpdateTheme passes the theme and parent to that adapter and then calls UpdateSchema,
 * so colors are read only after the new theme is set. Every explicit interface member forwards to
 * the matching inherited TrackBar or Control member, and the "new" properties convert between
 * interface types and WinForms types with "as" casts.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

namespace SolsaVio.DefaultEx
{
	/// <summary>
	/// Explicit interface implementations keep the interface members off the class's public
	/// surface, so both the normal WinForms API and the interface API work on the same instance.
	/// </summary>
	public class ElvavelTrackBar : TrackBar, ITrackBar, IControl, IThemedControl
	{
		/// <summary>
		/// Created once in the constructor and never replaced; it supplies the layout path and the
		/// theme colors, and it is given this control when the schema is applied.
		/// </summary>
		private ThemeAdapter<ThemeElement> _theme;

		/// <summary>
		/// The name is stored in the inherited Name property, which IControl.Name also reads and
		/// writes.
		/// </summary>
		public ElvavelTrackBar(string name)
		{
			Name = name;
			// New instances show no tick marks; callers can turn them back on through TickStyle or
			// ITrackBar.TickStyle.
			TickStyle = TickStyle.None;

			// The adapter is created with the "track-bar" key, and LayoutPath reads from this
			// adapter.
			_theme = new ThemeAdapter<ThemeElement>("track-bar");
		}

		/// <summary>
		/// "new" hides the WinForms property, so the interface type is seen only through a
		/// ElvavelTrackBar or IContextMenu reference. Code that holds a TrackBar or Control still sees
		/// the base property.
		/// </summary>
		public new IContextMenu ContextMenu
		{
			// The getter returns null when the current menu does not implement IContextMenu. The
			// setter sets the base menu to null, which clears it, when the value is not a WinForms
			// ContextMenu.
			get { return base.ContextMenu as IContextMenu; }
			set { base.ContextMenu = value as ContextMenu; }
		}

		/// <summary>
		/// Same conversion as ContextMenu: a value that is not a ContextMenuStrip clears the strip,
		/// and a strip without IContextMenuStrip reads back as null.
		/// </summary>
		public new IContextMenuStrip ContextMenuStrip
		{
			get { return base.ContextMenuStrip as IContextMenuStrip; }
			set { base.ContextMenuStrip = value as ContextMenuStrip; }
		}

		/// <summary>
		/// Setting a value that is not a WinForms Control sets the base Parent to null, which takes
		/// this control out of its current parent's Controls collection.
		/// </summary>
		public new IControl Parent
		{
			get { return base.Parent as IControl; }
			set { base.Parent = value as Control; }
		}

		/// <summary>
		/// Read-only; gives null when the top-level control does not implement IControl.
		/// </summary>
		public new IControl TopLevelControl
		{
			get { return base.TopLevelControl as IControl; }
		}

		/// <summary>
		/// Returns the inherited ControlCollection through the non-generic IList it implements, so
		/// items added through this list become child controls.
		/// </summary>
		public new IList Controls
		{
			get { return base.Controls; }
		}

		/// <summary>
		/// Hands back the underlying TrackBar, so code that holds only an interface can reach the
		/// real Control, for example to add it to a WinForms container.
		/// </summary>
		public object GetControlObj()
		{
			return this;
		}

		public string LayoutPath
		{
			get { return _theme.LayoutPath; }
		}

		/// <summary>
		/// Order matters: SetTheme runs first, so the color lookup in UpdateSchema uses the theme
		/// just passed in.
		/// </summary>
		public void UpdateTheme(Theme theme, ThemeObject parent)
		{
			_theme.SetTheme(theme, parent, this);
			UpdateSchema();
		}

		/// <summary>
		/// Can also be called by itself to apply the current theme again. BackColor is set from the
		/// adapter's background-color element before the adapter's own UpdateSchema receives this
		/// control.
		/// </summary>
		public void UpdateSchema()
		{
			BackColor = _theme.GetColor(_theme.AvailableElement.BgColor);

			_theme.UpdateSchema(this);
		}

		#region ITrackBar インターフェイスの実装
		/// <summary>
		/// Each member forwards to base. TrackBar rejects a negative LargeChange or SmallChange
		/// with ArgumentOutOfRangeException.
		/// </summary>
		int ITrackBar.LargeChange 
		{
			get { return base.LargeChange; }
			set { base.LargeChange = value; }
		}

		int ITrackBar.Maximum 
		{
			get { return base.Maximum; }
			set { base.Maximum = value; }
		}

		/// <summary>
		/// TrackBar keeps Minimum no greater than Maximum and keeps Value inside the range. For
		/// example, with a range of 0 to 10, setting Minimum to 20 also raises Maximum and Value to
		/// 20.
		/// </summary>
		int ITrackBar.Minimum 
		{
			get { return base.Minimum; }
			set { base.Minimum = value; }
		}

		Orientation ITrackBar.Orientation 
		{
			get { return base.Orientation; }
			set { base.Orientation = value; }
		}

		int ITrackBar.SmallChange 
		{
			get { return base.SmallChange; }
			set { base.SmallChange = value; }
		}

		int ITrackBar.TickFrequency 
		{
			get { return base.TickFrequency; }
			set { base.TickFrequency = value; }
		}

		TickStyle ITrackBar.TickStyle 
		{
			get { return base.TickStyle; }
			set { base.TickStyle = value; }
		}

		/// <summary>
		/// Setting a value outside Minimum..Maximum makes TrackBar throw
		/// ArgumentOutOfRangeException. Read Minimum and Maximum first, or set them before Value.
		/// </summary>
		int ITrackBar.Value 
		{
			get { return base.Value; }
			set { base.Value = value; }
		}
		/// <summary>
		/// Handlers are attached to the inherited event, so they run for both user scrolling and
		/// changes made in code.
		/// </summary>
		event System.EventHandler ITrackBar.ValueChanged 
		{
			add { base.ValueChanged += value; }
			remove { base.ValueChanged -= value; }
		}
		#endregion

		#region IControl インターフェイスの実装
		/// <summary>
		/// Inside these explicit implementations, "this.X" binds to the inherited public member and
		/// not to the interface member, so each call reaches WinForms and does not call itself
		/// again.
		/// </summary>
		IAsyncResult IControl.BeginInvoke(Delegate c)
		{
			// Control.BeginInvoke needs the window handle to exist and throws
			// InvalidOperationException before the handle is created.
			return this.BeginInvoke(c);
		}

		void IControl.BringToFront()
		{
			this.BringToFront();
		}

		/// <summary>
		/// The rectangle sets the area of the bitmap that receives the control's image.
		/// </summary>
		void IControl.DrawToBitmap(Bitmap c, Rectangle e)
		{
			this.DrawToBitmap(c, e);
		}

		DragDropEffects IControl.DoDragDrop(object c, DragDropEffects e)
		{
			return this.DoDragDrop(c, e);
		}

		bool IControl.Focus()
		{
			return this.Focus();
		}

		void IControl.Hide()
		{
			this.Hide();
		}

		void IControl.Invalidate()
		{
			this.Invalidate();
		}

		void IControl.Invalidate(Rectangle c)
		{
			this.Invalidate(c);
		}

		/// <summary>
		/// PerformLayout lays out the control at once; SuspendLayout, further down, stops layout
		/// logic until the inherited ResumeLayout is called.
		/// </summary>
		void IControl.PerformLayout()
		{
			this.PerformLayout();
		}

		Point IControl.PointToClient(Point c)
		{
			return this.PointToClient(c);
		}

		Point IControl.PointToScreen(Point c)
		{
			return this.PointToScreen(c);
		}

		Rectangle IControl.RectangleToClient(Rectangle c)
		{
			return this.RectangleToClient(c);
		}

		Rectangle IControl.RectangleToScreen(Rectangle c)
		{
			return this.RectangleToScreen(c);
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

		void IControl.SuspendLayout()
		{
			this.SuspendLayout();
		}

		void IControl.Update()
		{
			this.Update();
		}

		/// <summary>
		/// Derived as Top + Height: Top 10 with Height 45 gives 55. For this reason it has no
		/// setter.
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
		/// True only while disposal is in progress. IsDisposed reports whether it has finished.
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

		string IControl.Name 
		{
			get { return this.Name; }
			set { this.Name = value; }
		}

		/// <summary>
		/// Derived as Left + Width, for example 20 + 100 = 120, and it is read-only like Bottom.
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

		/// <summary>
		/// Holds any object the caller attaches; the control itself does not use it.
		/// </summary>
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

		/// <summary>
		/// Every event below adds handlers to or removes them from the inherited Control event with
		/// the same name, so subscribing through the interface or through the class has the same
		/// effect.
		/// </summary>
		event System.EventHandler IControl.BackColorChanged 
		{
			add { this.BackColorChanged += value; }
			remove { this.BackColorChanged -= value; }
		}

		event System.EventHandler IControl.BackgroundImageChanged 
		{
			add { this.BackgroundImageChanged += value; }
			remove { this.BackgroundImageChanged -= value; }
		}

		event System.EventHandler IControl.BackgroundImageLayoutChanged 
		{
			add { this.BackgroundImageLayoutChanged += value; }
			remove { this.BackgroundImageLayoutChanged -= value; }
		}

		event System.EventHandler IControl.Click 
		{
			add { this.Click += value; }
			remove { this.Click -= value; }
		}

		event System.EventHandler IControl.ClientSizeChanged 
		{
			add { this.ClientSizeChanged += value; }
			remove { this.ClientSizeChanged -= value; }
		}

		event System.EventHandler IControl.ContextMenuChanged 
		{
			add { this.ContextMenuChanged += value; }
			remove { this.ContextMenuChanged -= value; }
		}

		event System.EventHandler IControl.CursorChanged 
		{
			add { this.CursorChanged += value; }
			remove { this.CursorChanged -= value; }
		}

		event System.EventHandler IControl.DockChanged 
		{
			add { this.DockChanged += value; }
			remove { this.DockChanged -= value; }
		}

		event System.EventHandler IControl.DoubleClick 
		{
			add { this.DoubleClick += value; }
			remove { this.DoubleClick -= value; }
		}

		event System.Windows.Forms.DragEventHandler IControl.DragDrop 
		{
			add { this.DragDrop += value; }
			remove { this.DragDrop -= value; }
		}

		event System.Windows.Forms.DragEventHandler IControl.DragEnter 
		{
			add { this.DragEnter += value; }
			remove { this.DragEnter -= value; }
		}

		event System.EventHandler IControl.DragLeave 
		{
			add { this.DragLeave += value; }
			remove { this.DragLeave -= value; }
		}

		event System.Windows.Forms.DragEventHandler IControl.DragOver 
		{
			add { this.DragOver += value; }
			remove { this.DragOver -= value; }
		}

		event System.EventHandler IControl.EnabledChanged 
		{
			add { this.EnabledChanged += value; }
			remove { this.EnabledChanged -= value; }
		}

		event System.EventHandler IControl.Enter 
		{
			add { this.Enter += value; }
			remove { this.Enter -= value; }
		}

		event System.EventHandler IControl.FontChanged 
		{
			add { this.FontChanged += value; }
			remove { this.FontChanged -= value; }
		}

		event System.EventHandler IControl.ForeColorChanged 
		{
			add { this.ForeColorChanged += value; }
			remove { this.ForeColorChanged -= value; }
		}

		event System.Windows.Forms.GiveFeedbackEventHandler IControl.GiveFeedback 
		{
			add { this.GiveFeedback += value; }
			remove { this.GiveFeedback -= value; }
		}

		event System.EventHandler IControl.GotFocus 
		{
			add { this.GotFocus += value; }
			remove { this.GotFocus -= value; }
		}

		event System.Windows.Forms.HelpEventHandler IControl.HelpRequested 
		{
			add { this.HelpRequested += value; }
			remove { this.HelpRequested -= value; }
		}

		event System.Windows.Forms.InvalidateEventHandler IControl.Invalidated 
		{
			add { this.Invalidated += value; }
			remove { this.Invalidated -= value; }
		}

		event System.Windows.Forms.KeyEventHandler IControl.KeyDown 
		{
			add { this.KeyDown += value; }
			remove { this.KeyDown -= value; }
		}

		event System.Windows.Forms.KeyEventHandler IControl.KeyUp 
		{
			add { this.KeyUp += value; }
			remove { this.KeyUp -= value; }
		}

		event System.Windows.Forms.KeyPressEventHandler IControl.KeyPress 
		{
			add { this.KeyPress += value; }
			remove { this.KeyPress -= value; }
		}

		event System.EventHandler IControl.Leave 
		{
			add { this.Leave += value; }
			remove { this.Leave -= value; }
		}

		event System.EventHandler IControl.LostFocus 
		{
			add { this.LostFocus += value; }
			remove { this.LostFocus -= value; }
		}

		event System.Windows.Forms.MouseEventHandler IControl.MouseClick 
		{
			add { this.MouseClick += value; }
			remove { this.MouseClick -= value; }
		}

		event System.Windows.Forms.MouseEventHandler IControl.MouseDoubleClick 
		{
			add { this.MouseDoubleClick += value; }
			remove { this.MouseDoubleClick -= value; }
		}

		event System.EventHandler IControl.MouseEnter 
		{
			add { this.MouseEnter += value; }
			remove { this.MouseEnter -= value; }
		}

		event System.Windows.Forms.MouseEventHandler IControl.MouseDown 
		{
			add { this.MouseDown += value; }
			remove { this.MouseDown -= value; }
		}

		event System.Windows.Forms.MouseEventHandler IControl.MouseUp 
		{
			add { this.MouseUp += value; }
			remove { this.MouseUp -= value; }
		}

		event System.EventHandler IControl.MouseHover 
		{
			add { this.MouseHover += value; }
			remove { this.MouseHover -= value; }
		}

		event System.EventHandler IControl.MouseLeave 
		{
			add { this.MouseLeave += value; }
			remove { this.MouseLeave -= value; }
		}

		event System.Windows.Forms.MouseEventHandler IControl.MouseMove 
		{
			add { this.MouseMove += value; }
			remove { this.MouseMove -= value; }
		}

		event System.Windows.Forms.MouseEventHandler IControl.MouseWheel 
		{
			add { this.MouseWheel += value; }
			remove { this.MouseWheel -= value; }
		}

		event System.EventHandler IControl.ParentChanged 
		{
			add { this.ParentChanged += value; }
			remove { this.ParentChanged -= value; }
		}

		event System.EventHandler IControl.RegionChanged 
		{
			add { this.RegionChanged += value; }
			remove { this.RegionChanged -= value; }
		}

		event System.EventHandler IControl.Resize 
		{
			add { this.Resize += value; }
			remove { this.Resize -= value; }
		}

		event System.EventHandler IControl.SizeChanged 
		{
			add { this.SizeChanged += value; }
			remove { this.SizeChanged -= value; }
		}

		event System.EventHandler IControl.TabIndexChanged 
		{
			add { this.TabIndexChanged += value; }
			remove { this.TabIndexChanged -= value; }
		}

		event System.EventHandler IControl.TabStopChanged 
		{
			add { this.TabStopChanged += value; }
			remove { this.TabStopChanged -= value; }
		}

		event System.EventHandler IControl.TextChanged 
		{
			add { this.TextChanged += value; }
			remove { this.TextChanged -= value; }
		}

		event System.EventHandler IControl.Validated 
		{
			add { this.Validated += value; }
			remove { this.Validated -= value; }
		}

		/// <summary>
		/// A handler can set Cancel on the CancelEventArgs to stop validation from completing, and
		/// Validated is then not raised.
		/// </summary>
		event System.ComponentModel.CancelEventHandler IControl.Validating 
		{
			add { this.Validating += value; }
			remove { this.Validating -= value; }
		}

		event System.EventHandler IControl.VisibleChanged 
		{
			add { this.VisibleChanged += value; }
			remove { this.VisibleChanged -= value; }
		}
		#endregion
	}
}
