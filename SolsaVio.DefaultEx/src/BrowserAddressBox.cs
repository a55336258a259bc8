/*
 * Hosts a BrowserAddressBoxInner control on a tool strip and exposes it through the
 * IToolStripAddressBox, IToolStripItem and IThemedControl interfaces. The constructor subscribes
 * to the inner control's buttons, address list and text box. Each private handler then re-raises
 * the matching public event with the inner control's own sender and arguments. Address text,
 * selection and list items are read and written straight on the inner text box and list, and theme
 * calls are forwarded to the inner control. BusinessState names the item's current state, and
 * BusinessImgTag maps state names to image arrays. InitBusinessState adds state names as keys with
 * null values, which StatusStripRenderer later fills with images.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
	/// <summary>
	/// BrowserAddressBox
	/// </summary>
	public class BrowserAddressBox : ToolStripControlHost, IToolStripAddressBox, IThemedControl
	{
		/// <summary>
		/// Set once in the constructor from the base Control; every address, selection and theme
		/// member reads through it.
		/// </summary>
		private BrowserAddressBoxInner _inner;

		public BrowserAddressBox( string name )
			: base( new BrowserAddressBoxInner(), name )
		{
			// The base constructor has already taken the new inner control, so it is fetched back
			// from Control rather than built twice; the as-cast gives the concrete type the
			// subscriptions below need.
			_inner = this.Control as BrowserAddressBoxInner;
			_inner.Name = name;
			//addresslist
			_inner.RefreshClicked += new EventHandler( OnAddressBoxRefreshClicked );
			_inner.StopClicked += new EventHandler( OnAddressBoxStopClicked );
			_inner.AddrList.SelectionChangeCommitted += new EventHandler( OnAddrList_SelectionChangeCommitted );
			_inner.AddressBoxDropDown += new EventHandler( OnAddrList_DropDown );
			_inner.AddrList.KeyDown += new KeyEventHandler( OnAddrList_KeyDown );
			_inner.AddrList.Leave += new EventHandler( OnAddrList_Leave );
			_inner.AddrList.TextChanged += new EventHandler( OnAddrListTextChanged );
			//addressbox
			_inner.NavigateClicked += new EventHandler( OnNavigateClicked );
			// The text box reuses the list's Leave, TextChanged and KeyDown handlers, so
			// subscribers to AddressBoxLeave, TextChanged and AddressBoxKeyDown hear both controls
			// and must check sender to tell them apart.
			_inner.AddrTextbox.Leave += new EventHandler( OnAddrList_Leave );
			_inner.AddrTextbox.TextChanged += new EventHandler( OnAddrListTextChanged );
			_inner.AddrTextbox.KeyDown += new KeyEventHandler( OnAddrList_KeyDown );
			_inner.AddrTextbox.MouseDown += new MouseEventHandler( AddrTextbox_MouseDown );
			_inner.AddrTextbox.GotFocus += new EventHandler( OnAddrTextBoxGotFocus );
			_inner.AddrTextbox.LostFocus += new EventHandler( OnAddrTextBoxLostFocus );
			_inner.AddrList.DropDownClosed += new EventHandler( OnAddrListDropDwonClosed );
			// Fill makes the inner control take the host's whole area; Overflow Never keeps the
			// address box on the strip instead of letting it move into the overflow menu when
			// space runs out.
			_inner.Dock = DockStyle.Fill;
			this.Overflow = ToolStripItemOverflow.Never;
		}

		/// <summary>
		/// Each handler below forwards its event unchanged: the sender stays the inner child
		/// control, not this host, and with no subscribers the event is simply dropped.
		/// </summary>
		private void OnAddrListDropDwonClosed( object sender, EventArgs e )
		{
			if ( DropDownClosed != null )
				DropDownClosed( sender, e );
		}

		private void OnAddrTextBoxLostFocus( object sender, EventArgs e )
		{
			if ( LostFocus != null )
				LostFocus( sender, e );
		}

		private void OnAddrTextBoxGotFocus( object sender, EventArgs e )
		{
			if ( GotFocus != null )
				GotFocus( sender, e );
		}


		private void AddrTextbox_MouseDown( object sender, MouseEventArgs e )
		{
			if ( AddressBoxMouseDown != null )
				AddressBoxMouseDown( sender, e );
		}

		private void OnAddrList_Leave( object sender, EventArgs e )
		{
			if ( AddressBoxLeave != null )
				AddressBoxLeave( sender, e );
		}

		private void OnAddrList_KeyDown( object sender, KeyEventArgs e )
		{
			if ( AddressBoxKeyDown != null )
				AddressBoxKeyDown( sender, e );
		}

		private void OnAddrList_SelectionChangeCommitted( object sender, EventArgs e )
		{
			if ( AddressItemSelected != null )
				AddressItemSelected( sender, e );
		}

		private void OnAddrList_DropDown( object sender, EventArgs e )
		{
			if ( AddressBoxDropDown != null )
				AddressBoxDropDown( sender, e );
		}

		private void OnAddressBoxStopClicked( object sender, EventArgs e )
		{
			if ( StopClicked != null )
				StopClicked( sender, e );
		}

		private void OnAddressBoxRefreshClicked( object sender, EventArgs e )
		{
			if ( RefreshClicked != null )
				RefreshClicked( sender, e );
		}

		private void OnAddrListTextChanged( object sender, EventArgs e )
		{
			if ( TextChanged != null )
				TextChanged( sender, e );
		}

		private void OnNavigateClicked( object sender, EventArgs e )
		{
			if ( NavigateClicked != null )
				NavigateClicked( sender, e );
		}

		public event EventHandler RefreshClicked;
		public event EventHandler NavigateClicked;
		public event EventHandler StopClicked;
		/// <summary>
		/// TextChanged, GotFocus and LostFocus hide the base item's events, so a handler attached
		/// through a BrowserAddressBox reference gets the inner controls' events while one attached
		/// through a ToolStripItem reference gets the base item's.
		/// </summary>
		public event EventHandler TextChanged;
		public event EventHandler AddressItemSelected;
		public event EventHandler AddressBoxDropDown;
		public event KeyEventHandler AddressBoxKeyDown;
		public event EventHandler AddressBoxLeave;
		public event EventHandler AddressBoxMouseDown;
		public new event EventHandler GotFocus;
		public new event EventHandler LostFocus;
		public event EventHandler DropDownClosed;

		#region IToolStripAddressBox 成员

		/// <summary>
		/// Only stored here and released on Dispose; nothing in this class reads it.
		/// </summary>
		object _imgTag;
		public object ImgTag 
		{
			get { return _imgTag; }
			set { _imgTag = value; }
		}

		#endregion

		#region IThemedControl 成员


		public string LayoutPath 
		{
			get
			{
				// With no inner control the layout path is the empty string.
				if ( _inner != null )
					return _inner.LayoutPath;
				return string.Empty;
			}
		}

		/// <summary>
		/// 更新主题
		/// </summary>
		/// <param name="theme">The theme.</param>
		/// <param name="parent">The parent.</param>
		public void UpdateTheme( Theme theme, ThemeObject parent )
		{
			// Theme and schema updates are handed to the inner control; the host keeps no theme
			// state of its own.
			if ( _inner != null )
				_inner.UpdateTheme( theme, parent );
		}

		public void UpdateSchema()
		{
			if ( _inner != null )
				_inner.UpdateSchema();
		}
		#endregion
		/// <summary>
		/// Key into BusinessImgTag that selects which image array StatusStripRenderer draws for
		/// this item; it starts empty, and setting it stores the name without repainting anything.
		/// </summary>
		private string _businessState = string.Empty;
		public string BusinessState 
		{
			get { return _businessState; }
			set { _businessState = value; }
		}
		/// <summary>
		/// Initial capacity 5; values stay null until a renderer refresh stores an Image[4] array
		/// under each key.
		/// </summary>
		Hashtable _businessImgTag = new Hashtable( 5 );
		public Hashtable BusinessImgTag 
		{ 
			get 
			{
				return _businessImgTag;
			}
		}
		#region IToolStripAddressBox 成员
		/// <summary>
		/// Address image, text and selection map to the icon label and text box, while the
		/// selected-item members map to the address list, so the host keeps separate text and list
		/// selections.
		/// </summary>
		Image IToolStripAddressBox.AddressImage 
		{ 
			get { return _inner.LblIcon.Image; }
			set { _inner.LblIcon.Image = value; }
		}

		string IToolStripAddressBox.AddressText 
		{ 
			get { return _inner.AddrTextbox.Text; }
			set { _inner.AddrTextbox.Text = value; }
		}

		int IToolStripAddressBox.AddressSelectionStart 
		{ 
			get { return _inner.AddrTextbox.SelectionStart; }
			set { _inner.AddrTextbox.SelectionStart = value; }
		}

		int IToolStripAddressBox.AddressSelectionLength 
		{ 
			get { return _inner.AddrTextbox.SelectionLength; }
			set { _inner.AddrTextbox.SelectionLength = value; }
		}

		/// <summary>
		/// Setting SelectedIndex or SelectedItem from code does not raise AddressItemSelected,
		/// because that event comes from SelectionChangeCommitted, which only user-made selections
		/// raise.
		/// </summary>
		int IToolStripAddressBox.SelectedIndex 
		{ 
			get { return _inner.AddrList.SelectedIndex; }
			set { _inner.AddrList.SelectedIndex = value; }
		}

		object IToolStripAddressBox.SelectedItem 
		{ 
			get { return _inner.AddrList.SelectedItem; }
			set { _inner.AddrList.SelectedItem = value; }
		}

		string IToolStripAddressBox.SelectedText 
		{ 
			get { return _inner.AddrList.SelectedText; }
			set { _inner.AddrList.SelectedText = value; }
		}

		object IToolStripAddressBox.SelectedValue 
		{ 
			get { return _inner.AddrList.SelectedValue; }
			set { _inner.AddrList.SelectedValue = value; }
		}

		bool IToolStripAddressBox.AddressBoxFocused
		{
			set 
			{ 
				// Setting false is ignored, so focus can be requested here but never removed; the
				// getter reports the text box's focus, not the list's.
				if ( value )
					_inner.AddrTextbox.Focus();
			}
			get { return _inner.AddrTextbox.Focused; }
		}

		void IToolStripAddressBox.ClearItems()
		{
			_inner.AddrList.Items.Clear(); 
		}

		/// <summary>
		/// Items are appended after any existing ones; call ClearItems first for a fresh list.
		/// </summary>
		void IToolStripAddressBox.AddItems( AddressItem[] items )
		{
			_inner.AddrList.Items.AddRange( items ); 
		}

		void IToolStripAddressBox.ShowDropDownItems() 
		{ 
			// Opens the address list's drop-down from code.
			_inner.AddrList.DroppedDown = true; 
		}
		#endregion

		#region IToolStripItem 成员

		/// <summary>
		/// Casts in both directions: the getter throws InvalidCastException if the owning ToolStrip
		/// does not implement IToolStrip, and the setter throws if given an IToolStrip that is not
		/// a ToolStrip; null passes through both.
		/// </summary>
		IToolStrip IToolStripItem.Owner 
		{
			get { return (IToolStrip)this.Owner;}
			set { this.Owner = (ToolStrip)value; }
		}

		IToolStripItem IToolStripItem.OwnerItem 
		{
			// Throws InvalidCastException when the owner item does not implement IToolStripItem; a
			// null owner item gives null.
			get { return (IToolStripItem)this.OwnerItem;}
		}
		ToolStripItem IToolStripItem.Item 
		{ 
			get { return this; }
		}
		public bool DroppedDown 
		{
			get
			{
				// Reports the inner control's IsDroppingDown flag rather than the list's
				// DroppedDown property.
				return _inner.IsDroppingDown;
			}
		}

		#endregion

		#region IToolStripItem 成员

		/// <summary>
		/// The remaining IToolStripItem members forward each method, property and event accessor to
		/// the same-named ToolStripItem member, so calls through the interface act on this host,
		/// not on the inner control.
		/// </summary>
		DragDropEffects IToolStripItem.DoDragDrop(object data, DragDropEffects allowedEffects )
		{
			return this.DoDragDrop( data, allowedEffects );
		}

		void IToolStripItem.Invalidate()
		{
			this.Invalidate();
		}

		void IToolStripItem.Invalidate( Rectangle rect )
		{
			this.Invalidate( rect );
		}

		void IToolStripItem.Select()
		{
			this.Select();
		}

		ToolStripItemAlignment IToolStripItem.Alignment {
			get { return this.Alignment; }
			set { this.Alignment = value; }
		}

		AnchorStyles IToolStripItem.Anchor {
			get { return this.Anchor; }
			set { this.Anchor = value; }
		}

		bool IToolStripItem.AutoToolTip {
			get { return this.AutoToolTip; }
			set { this.AutoToolTip = value; }
		}

		bool IToolStripItem.Available {
			get { return this.Available; }
			set { this.Available = value; }
		}

		bool IToolStripItem.DoubleClickEnabled {
			get { return this.DoubleClickEnabled; }
			set { this.DoubleClickEnabled = value; }
		}

		ToolStripItemDisplayStyle IToolStripItem.DisplayStyle {
			get { return this.DisplayStyle; }
			set { this.DisplayStyle = value; }
		}

		int IToolStripItem.Height {
			get { return this.Height; }
			set { this.Height = value; }
		}

		System.Drawing.ContentAlignment IToolStripItem.ImageAlign {
			get { return this.ImageAlign; }
			set { this.ImageAlign = value; }
		}

		int IToolStripItem.ImageIndex {
			get { return this.ImageIndex; }
			set { this.ImageIndex = value; }
		}

		string IToolStripItem.ImageKey {
			get { return this.ImageKey; }
			set { this.ImageKey = value; }
		}

		System.Windows.Forms.ToolStripItemImageScaling IToolStripItem.ImageScaling {
			get { return this.ImageScaling; }
			set { this.ImageScaling = value; }
		}

		System.Drawing.Color IToolStripItem.ImageTransparentColor {
			get { return this.ImageTransparentColor; }
			set { this.ImageTransparentColor = value; }
		}

		bool IToolStripItem.IsDisposed {
			get { return this.IsDisposed; }
		}

		bool IToolStripItem.IsOnDropDown {
			get { return this.IsOnDropDown; }
		}

		bool IToolStripItem.IsOnOverflow {
			get { return this.IsOnOverflow; }
		}

		MergeAction IToolStripItem.MergeAction {
			get { return this.MergeAction; }
			set { this.MergeAction = value; }
		}

		int IToolStripItem.MergeIndex {
			get { return this.MergeIndex; }
			set { this.MergeIndex = value; }
		}

		string IToolStripItem.Name {
			get { return this.Name; }
			set { this.Name = value; }
		}

		ToolStripItemOverflow IToolStripItem.Overflow {
			get { return this.Overflow; }
			set { this.Overflow = value; }
		}

		ToolStripItemPlacement IToolStripItem.Placement {
			get { return this.Placement; }
		}

		object IToolStripItem.Tag {
			get { return this.Tag; }
			set { this.Tag = value; }
		}

		System.Drawing.ContentAlignment IToolStripItem.TextAlign {
			get { return this.TextAlign; }
			set { this.TextAlign = value; }
		}

		TextImageRelation IToolStripItem.TextImageRelation {
			get { return this.TextImageRelation; }
			set { this.TextImageRelation = value; }
		}

		string IToolStripItem.ToolTipText {
			get { return this.ToolTipText; }
			set { this.ToolTipText = value; }
		}

		bool IToolStripItem.Visible {
			get { return this.Visible; }
			set { this.Visible = value; }
		}

		int IToolStripItem.Width {
			get { return this.Width; }
			set { this.Width = value; }
		}

		/// <summary>
		/// Accessors add and remove the handler on the base event itself, so a handler attached
		/// through the interface can be removed through the class and vice versa.
		/// </summary>
		event EventHandler IToolStripItem.AvailableChanged {
			add { this.AvailableChanged += value; }
			remove { this.AvailableChanged -= value; }
		}

		event EventHandler IToolStripItem.BackColorChanged {
			add { this.BackColorChanged += value; }
			remove { this.BackColorChanged -= value; }
		}

		event EventHandler IToolStripItem.Click {
			add { this.Click += value; }
			remove { this.Click -= value; }
		}

		event EventHandler IToolStripItem.DisplayStyleChanged {
			add { this.DisplayStyleChanged += value; }
			remove { this.DisplayStyleChanged -= value; }
		}

		event EventHandler IToolStripItem.DoubleClick {
			add { this.DoubleClick += value; }
			remove { this.DoubleClick -= value; }
		}

		event DragEventHandler IToolStripItem.DragDrop {
			add { this.DragDrop += value; }
			remove { this.DragDrop -= value; }
		}

		event DragEventHandler IToolStripItem.DragEnter {
			add { this.DragEnter += value; }
			remove { this.DragEnter -= value; }
		}

		event EventHandler IToolStripItem.DragLeave {
			add { this.DragLeave += value; }
			remove { this.DragLeave -= value; }
		}

		event DragEventHandler IToolStripItem.DragOver {
			add { this.DragOver += value; }
			remove { this.DragOver -= value; }
		}

		event EventHandler IToolStripItem.EnabledChanged {
			add { this.EnabledChanged += value; }
			remove { this.EnabledChanged -= value; }
		}

		event EventHandler IToolStripItem.ForeColorChanged {
			add { this.ForeColorChanged += value; }
			remove { this.ForeColorChanged -= value; }
		}

		event MouseEventHandler IToolStripItem.MouseDown {
			add { this.MouseDown += value; }
			remove { this.MouseDown -= value; }
		}

		event EventHandler IToolStripItem.MouseEnter {
			add { this.MouseEnter += value; }
			remove { this.MouseEnter -= value; }
		}

		event EventHandler IToolStripItem.MouseHover {
			add { this.MouseHover += value; }
			remove { this.MouseHover -= value; }
		}

		event EventHandler IToolStripItem.MouseLeave {
			add { this.MouseLeave += value; }
			remove { this.MouseLeave -= value; }
		}

		event MouseEventHandler IToolStripItem.MouseMove {
			add { this.MouseMove += value; }
			remove { this.MouseMove -= value; }
		}

		event MouseEventHandler IToolStripItem.MouseUp {
			add { this.MouseUp += value; }
			remove { this.MouseUp -= value; }
		}

		event EventHandler IToolStripItem.VisibleChanged {
			add { this.VisibleChanged += value; }
			remove { this.VisibleChanged -= value; }
		}
		#endregion

		/// <summary>
		/// Defaults to true; only stored here, and nothing in this class consults it.
		/// </summary>
		private bool _isNeedByTheme = true;
		public bool IsNeedByTheme
		{
			get
			{
				return _isNeedByTheme;
			}
			set
			{
				_isNeedByTheme = value;
			}
		}

		#region Dispose
		/// <summary>
		/// Disposes the.
		/// </summary>
		/// <param name="disposing">是否进行垃圾回收.</param>
		protected override void Dispose(bool disposing)
		{
			// Only on explicit disposal: the image tag is dropped, and the state table loses its
			// keys as well as its images.
			if (disposing)
			{
				_imgTag = null;
				if (_businessImgTag != null)
					_businessImgTag.Clear();
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Sets the image tag.
		/// </summary>
		/// <param name="businessStates">The business states.</param>
		public void InitBusinessState(string[] businessStates)
		{
			// Each name becomes a key with a null value; Hashtable.Add throws on a null or
			// repeated name, including one added by an earlier call, and names added before the
			// failure stay. Example: {"normal", "busy"} yields two null entries that the
			// renderer's refresh later replaces with Image[4] arrays.
			for (int i = 0; i < businessStates.Length; i++)
				_businessImgTag.Add(businessStates[i], null);
		}
	}
}
