/*
 * Wraps a ToolStripTextBox so it can be used through the IToolStripTextBox, IToolStripControlHost
 * and IToolStripItem interfaces, with most explicit members forwarding to the inherited member of
 * the same name. It also carries some values of its own: an image tag, a business-state string
 * whose setter repaints the item, a Hashtable of per-state image tags that InitBusinessState seeds
 * with null entries, and a theme flag that defaults to true. Nothing else in the class reads these
 * values; callers set and read them.
 */
#region using namespace
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
#endregion


#pragma warning disable 1591

namespace SolsaVio.DefaultEx {
	/// <summary>
	/// Owner and OwnerItem are hidden with new, so only callers typed as this class see the
	/// interface-typed versions; code using the ToolStripItem type still gets the base ToolStrip
	/// and ToolStripItem.
	/// </summary>
	public class FcuiToolStripTextBox : ToolStripTextBox, IToolStripTextBox, IToolStripControlHost, IToolStripItem
	{
		/// <summary>
		/// Stored and returned as given; unlike BusinessState, changing it does not repaint.
		/// </summary>
		private object _imgTag;
		/// <summary>
		/// Starts empty rather than null, so readers need no null check until a caller assigns
		/// null.
		/// </summary>
		private string _businessState = string.Empty;
		/// <summary>
		/// Initial capacity 5; the Hashtable grows past that as InitBusinessState adds keys.
		/// </summary>
		private Hashtable _businessImgTag = new Hashtable(5);
		/// <summary>
		/// Defaults to true and is only stored here.
		/// </summary>
		private bool _isNeedByTheme = true;
		public FcuiToolStripTextBox(string id)
		{
			// The id becomes the item Name, which IToolStripItem.Name also reads and writes.
			Name = id;
		}

		public object ImgTag {
			get { return _imgTag;}
			set { _imgTag = value;}
		}

		#region IToolStripItem
		ToolStripItem IToolStripItem.Item
		{
			// Returns the item itself as the concrete ToolStripItem.
			get { return this; }
		}

		/// <summary>
		/// The getter yields null when the owning strip does not implement IToolStrip. The setter
		/// stores null for an IToolStrip that is not a ToolStrip, which takes the item off its
		/// current owner.
		/// </summary>
		public new IToolStrip Owner
		{
			get { return base.Owner as IToolStrip; }
			set { base.Owner = value as ToolStrip; }
		}
		public string BusinessState
		{
			get { return _businessState; }
			// Every assignment repaints, even when the value is unchanged, and the string is not
			// checked against the BusinessImgTag keys.
			set { _businessState = value; Invalidate(); }
		}
		/// <summary>
		/// Getter only, so callers can change the entries but cannot replace the table.
		/// </summary>
		public Hashtable BusinessImgTag
		{
			get { return _businessImgTag; }
		}
		/// <summary>
		/// Null when there is no owner item or when the owner item does not implement
		/// IToolStripItem.
		/// </summary>
		public new IToolStripItem OwnerItem
		{
			get { return base.OwnerItem as IToolStripItem; }
		}
		#endregion

		#region IToolStripControlHost
		/// <summary>
		/// Uses a direct cast, unlike the as-conversions elsewhere, so a hosted control that does
		/// not implement IControl raises InvalidCastException instead of yielding null; TextBox
		/// below casts the same way.
		/// </summary>
		IControl IToolStripControlHost.Control
		{
			get { return (IControl)Control; }
		}

		ITextBox IToolStripTextBox.TextBox
		{
			get { return (ITextBox)TextBox; }
		}
		#endregion

		public bool IsNeedByTheme
		{
			get { return _isNeedByTheme; }
			set { _isNeedByTheme = value; }
		}

		/// <summary>
		/// Adds one key per string, each with a null value. Hashtable.Add throws ArgumentException
		/// for a key already present, so a repeated string, or a second call with a state already
		/// added, stops the loop partway and keeps the keys added before it. A null array or a null
		/// element also throws. Example: {"a", "b"} on an empty table leaves a → null and b → null.
		/// </summary>
		public void InitBusinessState(string[] businessStates)
		{
			for (int x = 0; x < businessStates.Length; x++) {
				_businessImgTag.Add(businessStates[x], null);
			}
		}

	    #region IToolStripTextBox
		#region 方法
		/// <summary>
		/// The explicit text box members forward to the inherited ToolStripTextBox members, which
		/// act on the hosted TextBox, so behaviour and exceptions are those of the base methods.
		/// </summary>
		void IToolStripTextBox.AppendText(string text)
		{
			base.AppendText(text);
		}

		void IToolStripTextBox.Clear()
		{
			base.Clear();
		}

		void IToolStripTextBox.ClearUndo()
		{
			base.ClearUndo();
		}

		void IToolStripTextBox.Copy()
		{
			base.Copy();
		}

		void IToolStripTextBox.Cut()
		{
			base.Cut();
		}

		void IToolStripTextBox.DeselectAll()
		{
			base.DeselectAll();
		}

		char IToolStripTextBox.GetCharFromPosition(Point pt)
		{
			return base.GetCharFromPosition(pt);
		}

		int IToolStripTextBox.GetCharIndexFromPosition(Point pt)
		{
			return base.GetCharIndexFromPosition(pt);
		}

		int IToolStripTextBox.GetFirstCharIndexFromLine(int lineNumber)
		{
			return base.GetFirstCharIndexFromLine(lineNumber);
		}

		int IToolStripTextBox.GetFirstCharIndexOfCurrentLine()
		{
			return base.GetFirstCharIndexOfCurrentLine();
		}

		int IToolStripTextBox.GetLineFromCharIndex(int index)
		{
			return base.GetLineFromCharIndex(index);
		}

		Point IToolStripTextBox.GetPositionFromCharIndex(int index)
		{
			return base.GetPositionFromCharIndex(index);
		}

		void IToolStripTextBox.Paste()
		{
			base.Paste();
		}

		void IToolStripTextBox.ScrollToCaret()
		{
			base.ScrollToCaret();
		}

		void IToolStripTextBox.Select(int start, int length)
		{
			base.Select(start, length);
		}

		void IToolStripTextBox.SelectAll()
		{
			base.SelectAll();
		}

		void IToolStripTextBox.Undo()
		{
			base.Undo();
		}

		/// <summary>
		/// Settable properties write through to the base, so base change events such as
		/// ReadOnlyChanged and MultilineChanged still fire.
		/// </summary>
		AutoCompleteStringCollection IToolStripTextBox.AutoCompleteCustomSource
		{
			get { return base.AutoCompleteCustomSource; }
			set { base.AutoCompleteCustomSource = value; }
		}

		AutoCompleteMode IToolStripTextBox.AutoCompleteMode
		{
			get { return base.AutoCompleteMode; }
			set { base.AutoCompleteMode = value; }
		}

		AutoCompleteSource IToolStripTextBox.AutoCompleteSource
		{
			get { return base.AutoCompleteSource; }
			set { base.AutoCompleteSource = value; }
		}

		bool IToolStripTextBox.HideSelection
		{
			get { return base.HideSelection; }
			set { base.HideSelection = value; }
		}

		string[] IToolStripTextBox.Lines
		{
			get { return base.Lines; }
			set { base.Lines = value; }
		}

		int IToolStripTextBox.MaxLength
		{
			get { return base.MaxLength; }
			set { base.MaxLength = value; }
		}

		bool IToolStripTextBox.Multiline
		{
			get { return base.Multiline; }
			set { base.Multiline = value; }
		}

		bool IToolStripTextBox.ReadOnly
		{
			get { return base.ReadOnly; }
			set { base.ReadOnly = value; }
		}

		string IToolStripTextBox.SelectedText
		{
			get { return base.SelectedText; }
			set { base.SelectedText = value; }
		}

		int IToolStripTextBox.SelectionLength
		{
			get { return base.SelectionLength; }
			set { base.SelectionLength = value; }
		}

		int IToolStripTextBox.SelectionStart
		{
			get { return base.SelectionStart; }
			set { base.SelectionStart = value; }
		}

		bool IToolStripTextBox.ShortcutsEnabled
		{
			get { return base.ShortcutsEnabled; }
			set { base.ShortcutsEnabled = value; }
		}

		bool IToolStripTextBox.WordWrap
		{
			get { return base.WordWrap; }
			set { base.WordWrap = value; }
		}
		#endregion

		#region 事件
		/// <summary>
		/// Each accessor attaches or detaches the handler on the base event of the same name.
		/// </summary>
		event EventHandler IToolStripTextBox.BorderStyleChanged
		{
			add { base.BorderStyleChanged += value; }
			remove { base.BorderStyleChanged -= value; }
		}

		event EventHandler IToolStripTextBox.HideSelectionChanged
		{
			add { base.HideSelectionChanged += value; }
			remove { base.HideSelectionChanged -= value; }
		}

		event EventHandler IToolStripTextBox.ModifiedChanged
		{
			add { base.ModifiedChanged += value; }
			remove { base.ModifiedChanged -= value; }
		}

		event EventHandler IToolStripTextBox.MultilineChanged
		{
			add { base.MultilineChanged += value; }
			remove { base.MultilineChanged -= value; }
		}

		event EventHandler IToolStripTextBox.ReadOnlyChanged
		{
			add { base.ReadOnlyChanged += value; }
			remove { base.ReadOnlyChanged -= value; }
		}

		event EventHandler IToolStripTextBox.TextBoxTextAlignChanged
		{
			add { base.TextBoxTextAlignChanged += value; }
			remove { base.TextBoxTextAlignChanged-= value; }
		}
		#endregion
		#endregion
		#region IToolStripControlHost
		#region 方法
		/// <summary>
		/// Forwards to ToolStripControlHost.Focus, which focuses the hosted control.
		/// </summary>
		void IToolStripControlHost.Focus()
		{
			base.Focus();
		}
		#endregion
		#region 属性
		ContentAlignment IToolStripControlHost.ControlAlign
		{
			get { return base.ControlAlign; }
			set { base.ControlAlign = value; }
		}
		#endregion

		#region 事件
		/// <summary>
		/// Both validation events attach to the ToolStripControlHost events of the same name.
		/// </summary>
		event EventHandler IToolStripControlHost.Validated
		{
			add { base.Validated += value; }
			remove { base.Validated -= value; }
		}

		event CancelEventHandler IToolStripControlHost.Validating
		{
			add { base.Validating += value; }
			remove { base.Validating -= value; }
		}
		#endregion
		#endregion

		#region IToolStripItem 成员
		#region 方法
		DragDropEffects IToolStripItem.DoDragDrop(object data, DragDropEffects allowedEffects)
		{
			// Called by simple name, so it binds to ToolStripItem.DoDragDrop and not to this
			// explicit member; the Invalidate overloads below bind to the base the same way.
			return DoDragDrop(data, allowedEffects);
		}

		void IToolStripItem.Invalidate()
		{
			Invalidate();
		}

		void IToolStripItem.Invalidate(Rectangle rc)
		{
			Invalidate(rc);
		}

		void IToolStripItem.Select()
		{
			base.Select();
		}

		#endregion

		#region 属性
		/// <summary>
		/// Each property reads and writes the inherited ToolStripItem member of the same name.
		/// IsDisposed, IsOnDropDown, IsOnOverflow and Placement have getters only, matching the
		/// read-only base members.
		/// </summary>
		ToolStripItemAlignment IToolStripItem.Alignment
		{
			get { return Alignment; }
			set { Alignment = value; }
		}

		AnchorStyles IToolStripItem.Anchor
		{
			get { return Anchor; }
			set { Anchor = value; }
		}

		bool IToolStripItem.AutoToolTip
		{
			get { return AutoToolTip; }
			set { AutoToolTip = value; }
		}

		bool IToolStripItem.Available
		{
			get { return Available; }
			set { Available = value; }
		}

		bool IToolStripItem.DoubleClickEnabled
		{
			get { return DoubleClickEnabled; }
			set { DoubleClickEnabled = value; }
		}

		ToolStripItemDisplayStyle IToolStripItem.DisplayStyle
		{
			get { return DisplayStyle; }
			set { DisplayStyle = value; }
		}

		int IToolStripItem.Height
		{
			get { return Height; }
			set { Height = value; }
		}

		ContentAlignment IToolStripItem.ImageAlign
		{
			get { return ImageAlign; }
			set { ImageAlign = value; }
		}

		int IToolStripItem.ImageIndex
		{
			get { return ImageIndex; }
			set { ImageIndex = value; }
		}

		string IToolStripItem.ImageKey
		{
			get { return ImageKey; }
			set { ImageKey = value; }
		}

		ToolStripItemImageScaling IToolStripItem.ImageScaling
		{
			get { return ImageScaling; }
			set { ImageScaling = value; }
		}

		Color IToolStripItem.ImageTransparentColor
		{
			get { return ImageTransparentColor; }
			set { ImageTransparentColor = value; }
		}

		bool IToolStripItem.IsDisposed
		{
			get { return IsDisposed; }
		}

		bool IToolStripItem.IsOnDropDown
		{
			get { return IsOnDropDown; }
		}

		bool IToolStripItem.IsOnOverflow
		{
			get { return IsOnOverflow; }
		}

		MergeAction IToolStripItem.MergeAction
		{
			get { return MergeAction; }
			set { MergeAction = value; }
		}

		int IToolStripItem.MergeIndex
		{
			get { return MergeIndex; }
			set { MergeIndex = value; }
		}

		/// <summary>
		/// The same Name the constructor set from the id.
		/// </summary>
		string IToolStripItem.Name
		{
			get { return Name; }
			set { Name = value; }
		}

		ToolStripItemOverflow IToolStripItem.Overflow
		{
			get { return Overflow; }
			set { Overflow = value; }
		}

		ToolStripItemPlacement IToolStripItem.Placement
		{
			get { return Placement; }
		}

		object IToolStripItem.Tag
		{
			get { return Tag; }
			set { Tag = value; }
		}

		ContentAlignment IToolStripItem.TextAlign
		{
			get { return TextAlign; }
			set { TextAlign = value; }
		}

		TextImageRelation IToolStripItem.TextImageRelation
		{
			get { return TextImageRelation; }
			set { TextImageRelation = value; }
		}

		string IToolStripItem.ToolTipText
		{
			get { return ToolTipText; }
			set { ToolTipText = value; }
		}

		bool IToolStripItem.Visible
		{
			get { return Visible; }
			set { Visible = value; }
		}

		int IToolStripItem.Width
		{
			get { return Width; }
			set { Width = value; }
		}

		#endregion
		#region 事件
		/// <summary>
		/// Each accessor adds or removes the handler on the matching ToolStripItem event, so
		/// subscribing through IToolStripItem or on the item reaches the same handlers.
		/// </summary>
		event EventHandler IToolStripItem.AvailableChanged
		{
			add { AvailableChanged += value; }
			remove { AvailableChanged -= value; }
		}

		event EventHandler IToolStripItem.BackColorChanged
		{
			add { BackColorChanged += value; }
			remove { BackColorChanged -= value; }
		}

		event EventHandler IToolStripItem.Click
		{
			add { Click += value; }
			remove { Click -= value; }
		}

		event EventHandler IToolStripItem.DisplayStyleChanged
		{
			add { DisplayStyleChanged += value; }
			remove { DisplayStyleChanged -= value; }
		}

		event EventHandler IToolStripItem.DoubleClick
		{
			add { DoubleClick += value; }
			remove { DoubleClick -= value; }
		}

		event DragEventHandler IToolStripItem.DragDrop
		{
			add { DragDrop += value; }
			remove { DragDrop -= value; }
		}

		event DragEventHandler IToolStripItem.DragEnter
		{
			add { DragEnter += value; }
			remove { DragEnter -= value; }
		}

		event EventHandler IToolStripItem.DragLeave
		{
			add { DragLeave += value; }
			remove { DragLeave -= value; }
		}

		event DragEventHandler IToolStripItem.DragOver
		{
			add { DragOver += value; }
			remove { DragOver -= value; }
		}

		event EventHandler IToolStripItem.EnabledChanged
		{
			add { EnabledChanged += value; }
			remove { EnabledChanged -= value; }
		}

		event EventHandler IToolStripItem.ForeColorChanged
		{
			add { ForeColorChanged += value; }
			remove { ForeColorChanged -= value; }
		}

		event MouseEventHandler IToolStripItem.MouseDown
		{
			add { MouseDown += value; }
			remove { MouseDown -= value; }
		}

		event EventHandler IToolStripItem.MouseEnter
		{
			add { MouseEnter += value; }
			remove { MouseEnter -= value; }
		}

		event EventHandler IToolStripItem.MouseHover
		{
			add { MouseHover += value; }
			remove { MouseHover -= value; }
		}

		event EventHandler IToolStripItem.MouseLeave
		{
			add { MouseLeave += value; }
			remove { MouseLeave -= value; }
		}

		event MouseEventHandler IToolStripItem.MouseMove
		{
			add { MouseMove += value; }
			remove { MouseMove -= value; }
		}

		event MouseEventHandler IToolStripItem.MouseUp
		{
			add { MouseUp += value; }
			remove { MouseUp -= value; }
		}

		event EventHandler IToolStripItem.TextChanged
		{
			add { TextChanged += value; }
			remove { TextChanged -= value; }
		}

		event EventHandler IToolStripItem.VisibleChanged
		{
			add { VisibleChanged += value; }
			remove { VisibleChanged -= value; }
		}



		#endregion
		#endregion
	}
}
