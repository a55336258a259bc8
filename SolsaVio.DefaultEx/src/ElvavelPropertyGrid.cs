/*
 * A Windows Forms user control that shows a two-column list of name/value rows under a header row.
 * Rows are child controls of a scrolling panel that fills the area below the top-docked header:
 * adding a row places it at the bottom, and removing one re-stacks the rest from the top. Lookups
 * by position or by name walk the panel's child collection in order and cast each child to the row
 * interface. Moving the header's column splitter pushes the split position into every row's name
 * column. The rest of the class exposes the control through IControl, mostly by forwarding members
 * and events to the inherited UserControl.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// 属性设置控件，用来设置和显示键值对数据
    /// </summary>
    public class ElvavelPropertyGrid : UserControl, IPropertyGrid, IControl
    {
        /// <summary>
        /// Header row shown above the items. Its PropertyName and PropertyValue serve as the column
        /// titles, exposed as PropertyTitleName and PropertyValueName, and its splitter event
        /// drives the name-column width of every row.
        /// </summary>
        private ElvavelPropertyGridItem PropertyGridHeader;
        /// <summary>
        /// Scrolling container for the rows. Indexers, PropertiesCount, layout and the splitter
        /// handler all treat every child of this panel as a row.
        /// </summary>
        private System.Windows.Forms.Panel pnlItemContainer;

		#region Ctor
		/// <summary>
        /// 属性设置控件，用来设置和显示键值对数据
        /// </summary>
		public ElvavelPropertyGrid()
        {
			// Must run first, because it creates pnlItemContainer, which the design-mode branch
			// below writes to.
			InitializeComponent();
			if(this.DesignMode)
			{
				Label lbl = new Label() {Text="这个控件用来设置和显示键值对数据"};
				this.pnlItemContainer.Controls.Add(lbl);
			}
        }
		#endregion

        /// <summary>
        /// Adding the Fill-docked panel before the Top-docked header lets the header take its strip
        /// at the top first, and the panel then takes the remaining area. Layout is suspended while
        /// the children are configured and resumed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlItemContainer = new System.Windows.Forms.Panel();
            this.PropertyGridHeader = new ElvavelPropertyGridItem();
            this.SuspendLayout();
            // 
            // pnlItemContainer
            // 
            this.pnlItemContainer.AutoScroll = true;
            this.pnlItemContainer.BackColor = System.Drawing.Color.White;
            this.pnlItemContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlItemContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlItemContainer.Location = new System.Drawing.Point(0, 21);
            this.pnlItemContainer.Name = "pnlItemContainer";
            this.pnlItemContainer.Size = new System.Drawing.Size(376, 357);
            this.pnlItemContainer.TabIndex = 1;
            // 
            // PropertyGridHeader
            // 
            this.PropertyGridHeader.AlternatingPropertyName = null;
            this.PropertyGridHeader.AlternatingPropertyValue = null;
            this.PropertyGridHeader.ContextMenuStrip = null;
            this.PropertyGridHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.PropertyGridHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PropertyGridHeader.ItemFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PropertyGridHeader.Location = new System.Drawing.Point(0, 0);
            this.PropertyGridHeader.Margin = new System.Windows.Forms.Padding(6);
            this.PropertyGridHeader.Name = "PropertyGridHeader";
            this.PropertyGridHeader.Parent = null;
            this.PropertyGridHeader.PropertyName = "";
            this.PropertyGridHeader.PropertyValue = "label2";
            this.PropertyGridHeader.Size = new System.Drawing.Size(376, 21);
            this.PropertyGridHeader.TabIndex = 0;
            this.PropertyGridHeader.ColumnWidthChanged += new System.EventHandler<System.Windows.Forms.SplitterEventArgs>(this.PropertyGridHeader_ColumnWidthChanged);
            // 
            // ElvavelPropertyGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlItemContainer);
            this.Controls.Add(this.PropertyGridHeader);
            this.Name = "FlaPropertyGrid";
            this.Size = new System.Drawing.Size(376, 378);
            this.ResumeLayout(false);
        }
	
		#region IControl Members
		public IContextMenu ContextMenu
        {
            // The "as" casts yield null instead of throwing. The getter returns null unless the
            // assigned menu also implements IContextMenu, and assigning a value that is not a
            // WinForms ContextMenu clears the menu.
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as System.Windows.Forms.ContextMenu; }
        }

        public IContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as System.Windows.Forms.ContextMenuStrip; }
        }

        /// <summary>
        /// Hides Control.Parent. Reads return null when the parent does not implement IControl, and
        /// setting anything that is not a WinForms Control detaches this control.
        /// </summary>
        public new IControl Parent
        {
            get { return base.Parent as IControl; }
            set { base.Parent = value as System.Windows.Forms.Control; }
        }

        /// <summary>
        /// Returns null when the top-level form does not implement IControl.
        /// </summary>
        public new IControl TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }

        /// <summary>
        /// Returns the UserControl's own children, which are the header and the panel, not the
        /// property rows. Use the indexers or PropertiesCount for the rows.
        /// </summary>
        public new System.Collections.IList Controls
        {
            get { return base.Controls; }
        }

        /// <summary>
        /// Gives callers that hold only the interface the underlying WinForms object.
        /// </summary>
        public object GetControlObj()
        {
            return this;
        }

        #region IControl 成员


        /// <summary>
        /// Hides Control.Size so a failed resize is reported instead of propagating.
        /// </summary>
        public new System.Drawing.Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                try
                {
                    base.Size = value;
                    // Logs the size the control actually took, which can differ from value, for
                    // example when the base class clamps the requested size.
                    System.Diagnostics.Trace.WriteLine(base.Size.ToString());
                    
                }
                catch (Exception ex)
                {
                    // The exception is shown to the user and not rethrown, so the caller continues
                    // without knowing the resize failed.
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        #endregion
        #endregion
        
        #region IPropertyGrid 成员

        /// <summary>
        /// Valid indexes run from 0 to PropertiesCount - 1, in panel order. That order is the order
        /// in which rows were added, since removals close the gaps.
        /// </summary>
        public IPropertyGridItem this[int index]
        {
            get 
            {
                // An out-of-range index gives IndexOutOfRangeException rather than the
                // ArgumentOutOfRangeException the panel's collection would throw.
                if (index >= this.pnlItemContainer.Controls.Count
                    || index < 0 )
                {
                    throw new IndexOutOfRangeException();
                }
                return (IPropertyGridItem)this.pnlItemContainer.Controls[index] ; 
            }
        }

        /// <summary>
        /// Lookup is by exact, case-sensitive string equality and returns the first matching row. A
        /// null or empty name, or no match, gives null rather than an exception.
        /// </summary>
        public IPropertyGridItem this[string propertyName]
        {
            get 
            {
                if (string.Empty == propertyName || propertyName == null)
                {
                    return null;
                }
                IPropertyGridItem item = null;
                foreach (Control ctl in this.pnlItemContainer.Controls)
                {
                    // Every panel child is cast, so a child that is not an IPropertyGridItem
                    // throws InvalidCastException here.
                    item = (IPropertyGridItem)ctl;
                    if (propertyName == item.PropertyName)
                    {
                        return item;
                    }

                }
                return null;
            }
        }

        /// <summary>
        /// Counts every child control of the panel.
        /// </summary>
        public     int PropertiesCount
        {
            get { return this.pnlItemContainer.Controls.Count; }
        }

        public string PropertyTitleName
        {
            get
            {
                return this.PropertyGridHeader.PropertyName;
            }
            set
            {
                this.PropertyGridHeader.PropertyName = value;
            }
        }

        public string PropertyValueName
        {
            get
            {
                return this.PropertyGridHeader.PropertyValue;
            }
            set
            {
                this.PropertyGridHeader.PropertyValue = value;
            }
        }

        /// <summary>
        /// Sets the header's ItemFont. The header's own Font property is set separately in
        /// InitializeComponent.
        /// </summary>
        public System.Drawing.Font HeaderFont
        {
            get
            {
                return this.PropertyGridHeader.ItemFont;
            }
            set
            {
                this.PropertyGridHeader.ItemFont = value;
            }
        }

        /// <summary>
        /// Wraps the pair in a new ElvavelPropertyGridItem and goes through the same layout path as a
        /// caller-supplied item.
        /// </summary>
        public void AddPropertyGridItem(string propertyName, string propertyValue)
        {
            // The row takes its default height, which the overload below uses to place it.
            IPropertyGridItem item = new ElvavelPropertyGridItem();
            item.PropertyName = propertyName;
            item.PropertyValue = propertyValue;
            this.AddPropertyGridItem(item);
        }

        /// <summary>
        /// The item must be a Control, or the cast throws
        /// InvalidCastException. Its width is the panel's width at the moment of adding and does
        /// not follow later resizes.
        /// </summary>
        public void AddPropertyGridItem(IPropertyGridItem Item)
        {
            // Sets the width before the row is added, so the row spans the panel's current width.
            Item.Width = this.pnlItemContainer.Width;
            // Puts the row below the existing ones by assuming every row has this row's height.
            // For example, with 3 rows present and a height of 21 the new row goes to y = 63.
            // Remove re-stacks rows using each row's actual height instead.
            Item.Location = new Point(0, this.pnlItemContainer.Controls.Count * Item.Height);
            
           // Adding the row to the panel makes it visible and lets the panel's AutoScroll account
           // for it. Duplicate names are not checked.
           this.pnlItemContainer.Controls.Add((Control)Item);
        }

        public void Remove(IPropertyGridItem Item)
        {
            // The cast throws InvalidCastException for an item that is not a Control. Afterwards
            // the remaining rows are re-stacked to close the gap.
            this.pnlItemContainer.Controls.Remove((Control)Item);
            this.LayoutItems();
        }

        public void Remove(string propertyName)
        {
            // Only the first row with this name is removed. Null, empty or unknown names change
            // nothing.
            IPropertyGridItem Item = this[propertyName];
            if (null != Item)
            {
                this.pnlItemContainer.Controls.Remove((Control)Item);
                this.LayoutItems();
            }
        }

        /// <summary>
        /// Stacks the rows top to bottom in collection order with no spacing. For example, heights
        /// 21, 21 and 30 give y = 0, 21 and 42.
        /// </summary>
        private void LayoutItems()
        {
            int y = 0;
            foreach (Control ctl in this.pnlItemContainer.Controls)
            {
                // Positions are relative to the panel's client area, so this assumes the panel is
                // scrolled to the top. When it is scrolled, the rows are placed relative to the
                // scrolled view.
                ctl.Location = new Point(0, y);
                y += ctl.Height;
            }
        }


        #endregion

        #region 事件
        /// <summary>
        /// Applies the header splitter's X position as the name-column width of every row currently
        /// in the panel. Each child is cast to ElvavelPropertyGridItem, so any other control type in
        /// the panel throws InvalidCastException here.
        /// </summary>
        private void PropertyGridHeader_ColumnWidthChanged(object sender, SplitterEventArgs e)
        {
            ElvavelPropertyGridItem item = null;
            foreach (Control ctl in this.pnlItemContainer.Controls)
            {
                // Cast to the concrete row type because PropertyNameWidth is not reached through
                // the IPropertyGridItem interface here.
                item = (ElvavelPropertyGridItem)ctl;
                // Only rows present now are updated. Rows added later keep their own default name
                // width until the splitter moves again.
                item.PropertyNameWidth = e.SplitX;
            }
        }

        #endregion

		#region IControl Members

		/// <summary>
		/// From here on, each explicit IControl member forwards to the same-named inherited
		/// UserControl member, so callers holding an IControl get standard WinForms behaviour.
		/// These members are only reachable through an IControl reference.
		/// </summary>
		IAsyncResult IControl.BeginInvoke(System.Delegate method)
		{
			// Queues the delegate on the thread that owns the control's window handle, which must
			// already exist.
			return this.BeginInvoke(method);
		}

		Rectangle IControl.ClientRectangle
		{
			get { return this.ClientRectangle; }
		}

		Size IControl.ClientSize
		{
			get
			{
				return this.ClientSize;
			}
			set
			{
				// Goes to the inherited ClientSize, not through the Size wrapper above, so no
				// trace output or message box is produced here.
				this.ClientSize = value;
			}
		}

		void IControl.BringToFront()
		{
			this.BringToFront();
		}

		bool IControl.Created
		{
			get { return this.Created; }
		}

		void IControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
		{
			this.DrawToBitmap(bitmap, targetBounds);
		}

		DragDropEffects IControl.DoDragDrop(object data, DragDropEffects allowedEffects)
		{
			return this.DoDragDrop(data, allowedEffects);
		}

		bool IControl.Focus()
		{
			// Returns false when the control cannot take focus, for example when it is hidden or
			// disabled.
			return this.Focus();
		}

		bool IControl.HasChildren
		{
			get { return this.HasChildren; }
		}

		void IControl.Hide()
		{
			this.Hide();
		}

		void IControl.Invalidate()
		{
			this.Invalidate();
		}

		void IControl.Invalidate(Rectangle rectangle)
		{
			this.Invalidate(rectangle);
		}

		void IControl.PerformLayout()
		{
			this.PerformLayout();
		}

		Point IControl.PointToClient(Point point)
		{
			return this.PointToClient(point);
		}

		Point IControl.PointToScreen(Point point)
		{
			return this.PointToScreen(point);
		}

		Rectangle IControl.RectangleToClient(Rectangle rect)
		{
			return this.RectangleToClient(rect);
		}

		Rectangle IControl.RectangleToScreen(Rectangle rect)
		{
			return this.RectangleToScreen(rect);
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
			// Pair with the public PerformLayout or ResumeLayout, since IControl exposes no
			// ResumeLayout of its own.
			this.SuspendLayout();
		}

		void IControl.Update()
		{
			this.Update();
		}

		int IControl.Bottom
		{
			get{ return this.Bottom; }
		}

		bool IControl.CanFocus
		{
			get{ return this.CanFocus; }
		}

		bool IControl.CausesValidation
		{
			get{ return this.CausesValidation;}
			set{this.CausesValidation = value;}
		}

		bool IControl.ContainsFocus
		{
			get{return this.ContainsFocus;}
		}

		bool IControl.Disposing
		{
			get{return this.Disposing;}
		}

		bool IControl.Enabled
		{
			get{return this.Enabled;}
			set{this.Enabled = value;}
		}

		/// <summary>
		/// Unlike the public Size wrapper, resizing through Height or Width is neither traced nor
		/// caught.
		/// </summary>
		int IControl.Height
		{
			get{return this.Height;}
			set{this.Height = value;}
		}

		ImeMode IControl.ImeMode
		{
			get{return this.ImeMode;}
			set{this.ImeMode = value;}
		}

		bool IControl.IsDisposed
		{
			get{return this.IsDisposed;}
		}

		int IControl.Left
		{
			get{return this.Left;}
			set{this.Left = value;}
		}

		/// <summary>
		/// Setting Location moves the whole grid within its parent. It does not affect the rows
		/// inside the panel.
		/// </summary>
		Point IControl.Location
		{
			get{return this.Location;}
			set{this.Location = value;}
		}

		string IControl.Name
		{
			get{return this.Name;}
			set{this.Name = value;}
		}

		int IControl.Right
		{
			get{return this.Right; }
		}

		int IControl.TabIndex
		{
			get{return this.TabIndex;}
			set{this.TabIndex = value;}
		}

		bool IControl.TabStop
		{
			get{return this.TabStop; }
			set{this.TabStop = value; }
		}

		object IControl.Tag
		{
			get {return this.Tag;}
			set {this.Tag = value;}
		}

		int IControl.Top
		{
			get{return this.Top;}
			set{this.Top = value;}
		}

		bool IControl.UseWaitCursor
		{
			get{return this.UseWaitCursor;}
			set{this.UseWaitCursor = value; }
		}

		bool IControl.Visible
		{
			get{return this.Visible; }
			set{this.Visible = value;}
		}

		int IControl.Width
		{
			get{return this.Width;}
			set{this.Width = value;}
		}

		/// <summary>
		/// Event accessors that follow simply attach or detach the handler on the inherited event,
		/// so a handler added through IControl is removed only through IControl or the inherited
		/// event.
		/// </summary>
		event System.EventHandler IControl.BackColorChanged
		{
			add { this.BackColorChanged += value; }
			remove {this.BackColorChanged -= value;	}
		}

		event System.EventHandler IControl.BackgroundImageChanged
		{
			add{this.BackgroundImageChanged += value;}
			remove { this.BackgroundImageChanged -= value;}
		}

		event System.EventHandler IControl.BackgroundImageLayoutChanged
		{
			add{this.BackgroundImageLayoutChanged += value;}
			remove{this.BackgroundImageLayoutChanged -= value;}
		}

		event System.EventHandler IControl.Click
		{
			add{this.Click += value;}
			remove{this.Click -= value;}
		}

		event System.EventHandler IControl.ClientSizeChanged
		{
			add { this.ClientSizeChanged += value; }
			remove { this.ClientSizeChanged -= value;	}
		}

		event System.EventHandler IControl.ContextMenuChanged
		{
			add { this.ContextMenuChanged += value; }
			remove { this.ContextMenuChanged -= value;	}
		}

		event System.EventHandler IControl.CursorChanged
		{
			add{this.CursorChanged += value;}
			remove{this.CursorChanged -= value;}
		}

		event System.EventHandler IControl.DockChanged
		{
			add{this.DockChanged += value;}
			remove{this.DockChanged -= value;}
		}

		event System.EventHandler IControl.DoubleClick
		{
			add{this.DoubleClick += value;}
			remove{this.DoubleClick -= value;}
		}

		event DragEventHandler IControl.DragDrop
		{
			add{this.DragDrop += value;}
			remove{this.DragDrop -= value;}
		}

		event DragEventHandler IControl.DragEnter
		{
			add{this.DragEnter += value;}
			remove{this.DragEnter -= value;}
		}

		event System.EventHandler IControl.DragLeave
		{
			add{this.DragLeave += value;}
			remove{this.DragLeave -= value;}
		}

		event DragEventHandler IControl.DragOver
		{
			add{this.DragOver += value;}
			remove{this.DragOver -= value;}
		}

		event System.EventHandler IControl.EnabledChanged
		{
			add{this.EnabledChanged += value;}
			remove{this.EnabledChanged -= value;}
		}

		event System.EventHandler IControl.Enter
		{
			add{this.Enter += value;}
			remove{this.Enter -= value;}
		}

		event System.EventHandler IControl.FontChanged
		{
			add{this.FontChanged += value;}
			remove{this.FontChanged -= value;}
		}

		event System.EventHandler IControl.ForeColorChanged
		{
			add{this.ForeColorChanged += value;}
			remove{this.ForeColorChanged -= value;}
		}

		event GiveFeedbackEventHandler IControl.GiveFeedback
		{
			add{this.GiveFeedback += value;}
			remove{this.GiveFeedback -= value;}
		}

		event System.EventHandler IControl.GotFocus
		{
			add{this.GotFocus += value;}
			remove{this.GotFocus -= value;}
		}

		event HelpEventHandler IControl.HelpRequested
		{
			add{this.HelpRequested += value;}
			remove{this.HelpRequested -= value;}
		}

		event InvalidateEventHandler IControl.Invalidated
		{
			add{this.Invalidated += value;}
			remove{this.Invalidated -= value;}
		}

		event KeyEventHandler IControl.KeyDown
		{
			add{this.KeyDown += value;}
			remove{this.KeyDown -= value;}
		}

		event KeyEventHandler IControl.KeyUp
		{
			add{this.KeyUp += value;}
			remove{this.KeyUp -= value;}
		}

		event KeyPressEventHandler IControl.KeyPress
		{
			add{this.KeyPress += value;}
			remove{this.KeyPress -= value;}
		}

		event System.EventHandler IControl.Leave
		{
			add{this.Leave += value;}
			remove{this.Leave -= value;}
		}

		event System.EventHandler IControl.LostFocus
		{
			add{this.LostFocus += value;}
			remove{this.LostFocus -= value;}
		}

		event MouseEventHandler IControl.MouseClick
		{
			add{this.MouseClick += value;}
			remove{this.MouseClick -= value;}
		}

		event MouseEventHandler IControl.MouseDoubleClick
		{
			add{this.MouseDoubleClick += value;}
			remove{this.MouseDoubleClick -= value;}
		}

		event System.EventHandler IControl.MouseEnter
		{
			add{this.MouseEnter += value;}
			remove{this.MouseEnter -= value;}
		}

		event MouseEventHandler IControl.MouseDown
		{
			add{this.MouseDown += value;}
			remove{this.MouseDown -= value;}
		}

		event MouseEventHandler IControl.MouseUp
		{
			add{this.MouseUp += value;}
			remove{this.MouseUp -= value;}
		}

		event System.EventHandler IControl.MouseHover
		{
			add{this.MouseHover += value;}
			remove{this.MouseHover -= value;}
		}

		event System.EventHandler IControl.MouseLeave
		{
			add{this.MouseLeave += value;}
			remove{this.MouseLeave -= value;}
		}

		event MouseEventHandler IControl.MouseMove
		{
			add{this.MouseMove += value;}
			remove{this.MouseMove -= value;}
		}

		event MouseEventHandler IControl.MouseWheel
		{
			add{this.MouseWheel += value;}
			remove{this.MouseWheel -= value;}
		}

		event System.EventHandler IControl.ParentChanged
		{
			add { this.ParentChanged += value; }
			remove { this.ParentChanged -= value;	}
		}

		event System.EventHandler IControl.RegionChanged
		{
			add{this.RegionChanged += value;}
			remove{this.RegionChanged -= value;}
		}

		event System.EventHandler IControl.Resize
		{
			add { this.Resize += value; }
			remove { this.Resize -= value;	}
		}

		event System.EventHandler IControl.SizeChanged
		{
			add{this.SizeChanged += value;}
			remove{this.SizeChanged -= value;}
		}

		event System.EventHandler IControl.TabIndexChanged
		{
			add{this.TabIndexChanged += value;}
			remove{this.TabIndexChanged -= value;}
		}

		event System.EventHandler IControl.TabStopChanged
		{
			add{this.TabStopChanged += value;}
			remove{this.TabStopChanged -= value;}
		}

		event System.EventHandler IControl.TextChanged
		{
			// Attaches to the base class's TextChanged event directly, which is the same event the
			// other accessors reach through this.
			add{base.TextChanged += value;}
			remove{base.TextChanged -= value;}
		}

		event System.EventHandler IControl.Validated
		{
			add{this.Validated += value;}
			remove{this.Validated -= value;}
		}

		event CancelEventHandler IControl.Validating
		{
			add{this.Validating += value;}
			remove{this.Validating -= value;}
		}

		event System.EventHandler IControl.VisibleChanged
		{
			add{this.VisibleChanged += value;}
			remove{this.VisibleChanged -= value;}
		}
		#endregion
    }
}
