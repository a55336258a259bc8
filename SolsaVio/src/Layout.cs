/*
 * Builds the runtime control tree of a themed container. AddressItem is a plain value holder whose
 * text form is its address. LayoutManager keeps the child controls registered through AddControl,
 * the current theme, and the layout tree passed to UpdateTheme. Relayout then disposes the panels
 * built before, creates fresh FlowLayoutPanel and TableLayoutPanel controls from the layout tree,
 * and places each child either directly in the container or in a named panel cell given by the
 * child's LayoutPath. UpdateTheme must run before Relayout whenever layouts use fonts or colours,
 * because panel creation reads them from the stored theme.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;


namespace SolsaVio
{
    /// <summary>
    /// Pairs an image, an address and a title. ToString returns the address, so list and combo
    /// controls that show an item's text display the address.
    /// </summary>
    public class AddressItem
    {
        private Image _image;
        public Image Image
        {
            get { return _image; }
            set { _image = value; }
        }

        private string _address = string.Empty;
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        private string _title = string.Empty;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        public AddressItem() { }

        public AddressItem(Image image, string address, string title)
        {
            this._image = image;
            this._address = address;
            this._title = title;
        }

        public override string ToString()
        {
            return this._address;
        }
    }

    public class LayoutManager
    {
        private Control _control;
        private Theme _theme;
        private ThemeObject _themeObject;
        /// <summary>
        /// Root layout nodes, set only by the three-argument UpdateTheme; while this is null,
        /// Relayout builds no panels.
        /// </summary>
        private List<BaseLayout> _layouts;

        /// <summary>
        /// Controls placed by Relayout, in order. AddControl never stores null and does not reject
        /// duplicates.
        /// </summary>
        private List<Control> _childControls = new List<Control>();

        public LayoutManager(Control control)
        {
            _control = control;
        }

        public void AddControl(Control control)
        {
            if (control != null)
                _childControls.Add(control);
        }

        public bool RemoveControl(Control control)
        {
            return _childControls.Remove(control);
        }

        public void ClearControl()
        {
            _childControls.Clear();
        }

        /// <summary>
        /// suspendFirst wraps the rebuild in SuspendLayout and ResumeLayout, then restores the
        /// location and size saved on entry. Without it, the container lays out after each
        /// insertion and its position is not restored.
        /// </summary>
        public void Relayout(bool suspendFirst)
        {
            Point saveLoc = _control.Location;
            Size saveSize = _control.Size;

            if (suspendFirst)
                _control.SuspendLayout();

            // Children are detached before the old panels are disposed, because disposing a
            // container also disposes the controls inside it. Each themed child also receives the
            // current theme here, before it is placed.
            foreach (Control ctrl in _childControls)
            {
                if (ctrl.Parent != null)
                    ctrl.Parent = null;

                if (ctrl is IThemedControl)
                    ((IThemedControl)ctrl).UpdateTheme(this._theme, this._themeObject);
            }

            // The controls are copied to an array first because disposing a panel removes it from
            // the Controls collection being walked. Only the two panel types are disposed, so
            // other controls added to the container directly stay.
            Control[] oldControls = new Control[this._control.Controls.Count];
            this._control.Controls.CopyTo(oldControls, 0);
            foreach (Control ctrl in oldControls)
            {
                if (ctrl is FlowLayoutPanel || ctrl is TableLayoutPanel)
                {
                    ctrl.Dispose();
                }
            }

            if (this._layouts != null)
            {
                foreach (BaseLayout bl in this._layouts)
                {
                    Control lc = null;
                    // FlowLayout nodes use the CreateTableLayout overload that builds a
                    // FlowLayoutPanel, and nodes of any other type produce no control.
                    if (bl is TableLayout)
                    {
                        lc = CreateTableLayout(bl as TableLayout);
                    }
                    else if (bl is FlowLayout)
                    {
                        lc = CreateTableLayout(bl as FlowLayout);
                    }
                    if (lc != null)
                    {
                        this._control.Controls.Add(lc);
                    }
                }
            }

            foreach (Control ctrl in _childControls)
            {
                IThemedControl itc = ctrl as IThemedControl;
                if (itc == null)
                    LayoutControl(_control, ctrl, null);
                else
                    LayoutControl(_control, ctrl, itc.LayoutPath);
            }

            if (suspendFirst)
            {
                _control.ResumeLayout(false);
                _control.PerformLayout();
                _control.Location = saveLoc;
                _control.Size = saveSize;
            }
        }

        public void UpdateTheme(Theme theme, ThemeObject obj)
        {
            this._theme = theme;
            this._themeObject = obj;
        }

        public void UpdateTheme(Theme theme, ThemeObject obj, List<BaseLayout> layouts)
        {
            this._theme = theme;
            this._themeObject = obj;
            this._layouts = layouts;
        }

        public void UpdateSchema()
        {
            foreach (Control ctrl in _childControls)
            {
                if (ctrl is IThemedControl)
                    ((IThemedControl)ctrl).UpdateSchema();
            }
        }

        /// <summary>
        /// Walks a path of segments that each start with a backslash. For "\A\B", the backslash
        /// found at index 2 gives the segment "A"; the control named A is looked up, and the call
        /// recurses with "\B". That last segment, minus its backslash, is parsed as a rectangle
        /// giving column, row, column span and row span when the container is a TableLayoutPanel;
        /// in any other container it is ignored and the child is simply added.
        /// </summary>
        private void LayoutControl(Control container, Control child, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                container.Controls.Add(child);
                return;
            }

            int iPathFind = path.IndexOf("\\", 1);
            if (iPathFind > 1)
            {
                string nextPath = path.Substring(1, iPathFind - 1);
                // Only the first control with a matching Name is used. When none matches, the
                // child is not added anywhere.
                foreach (Control ctrl in container.Controls)
                {
                    if (ctrl.Name == nextPath)
                    {
                        LayoutControl(ctrl, child, path.Substring(iPathFind));
                        break;
                    }
                }
            }
            else
            {
                //嵌入容器
                if (container is TableLayoutPanel)
                {
                    TableLayoutPanel container2 = container as TableLayoutPanel;

                    Rectangle tableInfo = ThemeElement.ParseRectangle(path.Substring(1));
                    container2.Controls.Add(child, tableInfo.X, tableInfo.Y);
                    container2.SetColumnSpan(child, tableInfo.Width);
                    container2.SetRowSpan(child, tableInfo.Height);
                }
                else
                {
                    container.Controls.Add(child);
                }
            }
        }

        /// <summary>
        /// Builds a FlowLayoutPanel from a FlowLayout node and its children, recursively. A Font or
        /// ForeColor of zero leaves the panel default, while a BgColor of zero makes the background
        /// transparent. Nested panels are appended in order, since a flow panel has no cells.
        /// </summary>
        private Control CreateTableLayout(FlowLayout flowLayout)
        {
            System.Windows.Forms.FlowLayoutPanel tl = new FlowLayoutPanel();
            tl.SuspendLayout();

            tl.Name = flowLayout.Id;
            tl.Location = flowLayout.Rect.Location;
            tl.Size = flowLayout.Rect.Size;
            tl.Anchor = flowLayout.Anchor;
            tl.Dock = flowLayout.Dock;
            tl.TabIndex = flowLayout.TabIndex;
            if (flowLayout.Font > 0) tl.Font = _theme.GetFont(flowLayout.Font);
            if (flowLayout.BgColor > 0)
            {
                tl.BackColor = this._theme.GetColor(flowLayout.BgColor);
            }
            else tl.BackColor = Color.Transparent;
            if (flowLayout.ForeColor > 0) tl.ForeColor = _theme.GetColor(flowLayout.ForeColor);
            tl.BorderStyle = System.Windows.Forms.BorderStyle.None;

            //字布局
            foreach (BaseLayout bl in flowLayout.Layouts)
            {
                Control lc = null;
                if (bl is TableLayout)
                {
                    lc = CreateTableLayout(bl as TableLayout);
                }
                else if (bl is FlowLayout)
                {
                    lc = CreateTableLayout(bl as FlowLayout);
                }
                if (lc != null)
                {
                    tl.Controls.Add(lc);
                }
            }

            tl.ResumeLayout(false);
            tl.PerformLayout();

            return tl;
        }

        /// <summary>
        /// Builds a TableLayoutPanel with one column style per Columns entry and one row style per
        /// Rows entry, zero margin and padding, and the same font and colour rules as the flow
        /// panel. Each nested panel goes into the cell and spans given by its own LayoutPath; for
        /// example, X 1, Y 0, Width 2, Height 1 puts it at column 1, row 0, spanning two columns.
        /// </summary>
        private Control CreateTableLayout(TableLayout tableLayout)
        {
            System.Windows.Forms.TableLayoutPanel tl = new TableLayoutPanel();
            tl.SuspendLayout();

            tl.Name = tableLayout.Id;
            tl.Location = tableLayout.Rect.Location;
            tl.Size = tableLayout.Rect.Size;
            tl.Anchor = tableLayout.Anchor;
            tl.Dock = tableLayout.Dock;
            tl.TabIndex = tableLayout.TabIndex;
            if (tableLayout.Font > 0) tl.Font = _theme.GetFont(tableLayout.Font);
            if (tableLayout.BgColor > 0)
            {
                tl.BackColor = this._theme.GetColor(tableLayout.BgColor);
            }
            else tl.BackColor = Color.Transparent;
            if (tableLayout.ForeColor > 0) tl.ForeColor = _theme.GetColor(tableLayout.ForeColor);
            tl.BorderStyle = System.Windows.Forms.BorderStyle.None;

            tl.Margin = new Padding(0);
            tl.Padding = new Padding(0);
            
            foreach (TableCellStyle tcs in tableLayout.Columns)
            {
                tl.ColumnStyles.Add(new ColumnStyle(tcs.SizeStyle, tcs.Size));
            }
            foreach (TableCellStyle tcs in tableLayout.Rows)
            {
                tl.RowStyles.Add(new RowStyle(tcs.SizeStyle, tcs.Size));
            }

            //字布局
            foreach (BaseLayout bl in tableLayout.Layouts)
            {
                Control lc = null;
                if (bl is TableLayout)
                {
                    lc = CreateTableLayout(bl as TableLayout);
                }
                else if (bl is FlowLayout)
                {
                    lc = CreateTableLayout(bl as FlowLayout);
                }
                if (lc != null)
                {
                    tl.Controls.Add(lc, bl.LayoutPath.X, bl.LayoutPath.Y);
                    tl.SetColumnSpan(lc, bl.LayoutPath.Width);
                    tl.SetRowSpan(lc, bl.LayoutPath.Height);
                }
            }

            tl.ResumeLayout(false);
            tl.PerformLayout();

            return tl;
        }
    }

}
