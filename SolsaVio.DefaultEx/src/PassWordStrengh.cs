/*
 * A small WinForms meter that rates a password as low, medium or high and highlights one of three
 * coloured segments to match. ShowStrengh stores the password in a field that the four regex
 * checks read, scores it, and then passes the level to PaintClolor to do the colouring. The class
 * also implements the IControl and IThemedControl interfaces. Most of those members forward
 * directly to the inherited Control members, and theming is handed to a ThemeAdapter.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Three picture boxes sit side by side, with a label drawn over each one. No segment is
    /// highlighted until ShowStrengh is called.
    /// </summary>
    public class PassWordStrengh : UserControl, IPassWordStrengh, IControl, IThemedControl
    {
        /// <summary>
        /// The four patterns only test whether at least one matching character appears somewhere in
        /// the password, because IsMatch is not anchored. The ranges cover ASCII characters only.
        /// </summary>
        private static string UpLetter = @"[A-Z]";
        private static string LowLetter = @"[a-z]";
        private static string Num = @"[0-9]";
        /// <summary>
        /// Only these three characters count as symbols. A password whose only special character is
        /// something like "!" or "#" gets no point for this class.
        /// </summary>
        private static string Symbol = @"[@_.]";
        /// <summary>
        /// Holds the most recent password passed to ShowStrengh. The Has* methods read this field
        /// instead of taking a parameter, so it must be set before they run.
        /// </summary>
        private string _pawwWordIn = string.Empty;
        private ThemeAdapter<ThemeElement> _theme;

        private System.Windows.Forms.PictureBox pb_low;
        private System.Windows.Forms.PictureBox pb_medium;
        private System.Windows.Forms.PictureBox pb_high;
        private System.Windows.Forms.Label lbl_low;
        private System.Windows.Forms.Label lbl_medium;
        private System.Windows.Forms.Label lbl_high;

        public PassWordStrengh(string name)
        {
            // The adapter is created before the child controls exist, and the theming members
            // below depend on it.
            _theme = new ThemeAdapter<ThemeElement>("password-strengh");

            InitializeComponent();

            this.lbl_low.Text = "低";
            this.lbl_medium.Text = "中";
            this.lbl_high.Text = "高";
            // Name is assigned after InitializeComponent, because InitializeComponent sets Name to
            // the class name. Setting it here makes the caller's name win.
            this.Name = name;
        }

        /// <summary>
        /// Sets up the layout: three 40 by 22 boxes at x = 0, 41 and 82, leaving a 1 px gap between
        /// them inside a 123 px wide control. Labels are placed near the start of each box. The
        /// labels are added to Controls before the boxes, so they are higher in the z-order and
        /// draw on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.pb_low = new System.Windows.Forms.PictureBox();
            this.pb_medium = new System.Windows.Forms.PictureBox();
            this.pb_high = new System.Windows.Forms.PictureBox();
            this.lbl_low = new System.Windows.Forms.Label();
            this.lbl_medium = new System.Windows.Forms.Label();
            this.lbl_high = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pb_low)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_medium)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_high)).BeginInit();
            this.SuspendLayout();
            // 
            // pb_low
            // 
            this.pb_low.BackColor = System.Drawing.Color.Transparent;
            this.pb_low.Location = new System.Drawing.Point(0, 0);
            this.pb_low.Name = "pb_low";
            this.pb_low.Size = new System.Drawing.Size(40, 22);
            this.pb_low.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pb_low.TabIndex = 0;
            this.pb_low.TabStop = false;
            // 
            // pb_medium
            // 
            this.pb_medium.BackColor = System.Drawing.Color.Transparent;
            this.pb_medium.Location = new System.Drawing.Point(41, 0);
            this.pb_medium.Name = "pb_medium";
            this.pb_medium.Size = new System.Drawing.Size(40, 22);
            this.pb_medium.TabIndex = 0;
            this.pb_medium.TabStop = false;
            // 
            // pb_high
            // 
            this.pb_high.BackColor = System.Drawing.Color.Transparent;
            this.pb_high.Location = new System.Drawing.Point(82, 0);
            this.pb_high.Name = "pb_high";
            this.pb_high.Size = new System.Drawing.Size(40, 22);
            this.pb_high.TabIndex = 0;
            this.pb_high.TabStop = false;
            // 
            // lbl_low
            // 
            this.lbl_low.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_low.AutoSize = true;
            this.lbl_low.BackColor = System.Drawing.Color.Transparent;
            this.lbl_low.Location = new System.Drawing.Point(12, 4);
            this.lbl_low.Name = "lbl_low";
            this.lbl_low.Size = new System.Drawing.Size(0, 10);
            this.lbl_low.TabIndex = 1;
            // 
            // lbl_medium
            // 
            this.lbl_medium.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_medium.AutoSize = true;
            this.lbl_medium.Location = new System.Drawing.Point(53, 4);
            this.lbl_medium.Name = "lbl_medium";
            this.lbl_medium.Size = new System.Drawing.Size(0, 10);
            this.lbl_medium.TabIndex = 1;
            // 
            // lbl_high
            // 
            this.lbl_high.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_high.AutoSize = true;
            this.lbl_high.Location = new System.Drawing.Point(93, 4);
            this.lbl_high.Name = "lbl_high";
            this.lbl_high.Size = new System.Drawing.Size(0, 10);
            this.lbl_high.TabIndex = 1;
            // 
            // PassWordStrengh
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lbl_high);
            this.Controls.Add(this.lbl_medium);
            this.Controls.Add(this.lbl_low);
            this.Controls.Add(this.pb_high);
            this.Controls.Add(this.pb_medium);
            this.Controls.Add(this.pb_low);
            this.Name = "PassWordStrengh";
            this.Size = new System.Drawing.Size(123, 23);
            ((System.ComponentModel.ISupportInitialize)(this.pb_low)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_medium)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_high)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 判断是不是大写字母
        /// </summary>
        private bool HasUpLetter()
        {
            // Returns true when the password contains any character from A to Z. For "abc" it
            // returns false, and for "aBc" it returns true.
            return System.Text.RegularExpressions.Regex.IsMatch(_pawwWordIn, UpLetter);
        }

        /// <summary>
        /// 判断是不是小写字母
        /// </summary>
        private bool HasLowLetter()
        {
            return System.Text.RegularExpressions.Regex.IsMatch(_pawwWordIn, LowLetter);
        }

        /// <summary>
        /// 判断是不是数字
        /// </summary>
        private bool HasNum()
        {
            return System.Text.RegularExpressions.Regex.IsMatch(_pawwWordIn, Num);
        }

        /// <summary>
        /// 判断是不是符号
        /// </summary>
        private bool HasSymbol()
        {
            return System.Text.RegularExpressions.Regex.IsMatch(_pawwWordIn, Symbol);
        }

        /// <summary>
        /// 匹配强度，着色
        /// </summary>
        private void PaintClolor(int level)
        {
            switch (level)
            {
                // Level 1 is the weakest rating and paints the first segment pink.
                case 1:
                    pb_low.BackColor = Color.Pink;
                    pb_medium.BackColor = Color.Transparent;
                    pb_high.BackColor = Color.Transparent;

                    lbl_low.BackColor = Color.Pink;
                    lbl_medium.BackColor = Color.Transparent;
                    lbl_high.BackColor = Color.Transparent;
                    break;
                // Levels 2 and 3 produce the same appearance, with the middle segment painted
                // gold.
                case 2:
                    pb_low.BackColor = Color.Transparent;
                    pb_medium.BackColor = Color.Gold;
                    pb_high.BackColor = Color.Transparent;

                    lbl_low.BackColor = Color.Transparent;
                    lbl_medium.BackColor = Color.Gold;
                    lbl_high.BackColor = Color.Transparent;
                    break;
                case 3:
                    pb_low.BackColor = Color.Transparent;
                    pb_medium.BackColor = Color.Gold;
                    pb_high.BackColor = Color.Transparent;

                    lbl_low.BackColor = Color.Transparent;
                    lbl_medium.BackColor = Color.Gold;
                    lbl_high.BackColor = Color.Transparent;
                    break;
                // Level 4 paints the last segment light green.
                case 4:
                    pb_low.BackColor = Color.Transparent;
                    pb_medium.BackColor = Color.Transparent;
                    pb_high.BackColor = Color.LightGreen;

                    lbl_low.BackColor = Color.Transparent;
                    lbl_medium.BackColor = Color.Transparent;
                    lbl_high.BackColor = Color.LightGreen;
                    break;
                // Covers level 0 and any other value, and clears all three segments. This happens,
                // for example, with a 7-character password such as "!!!!!!!", which matches none
                // of the classes and triggers no override.
                default:
                    pb_low.BackColor = Color.Transparent;
                    pb_medium.BackColor = Color.Transparent;
                    pb_high.BackColor = Color.Transparent;

                    lbl_low.BackColor = Color.Transparent;
                    lbl_medium.BackColor = Color.Transparent;
                    lbl_high.BackColor = Color.Transparent;
                    break;
            }
        }

        /// <summary>
        /// 显示密码强度
        /// </summary>
        /// <param name="passWord">密码</param>
        /// <param name="userAccont">账号名称</param>
        public void ShowStrengh(string passWord, string userAccont)
        {
            // A null password will throw inside Regex.IsMatch during the first check, before
            // anything is painted.
            _pawwWordIn = passWord;
            int level = 0;

            // The checks are independent, so their order does not affect the count. For example,
            // "abC12" scores 3: one point each for the number, the lowercase letter and the
            // uppercase letter.
            if (HasNum())
                level++;
            if (HasLowLetter())
                level++;
            if (HasUpLetter())
                level++;
            if (HasSymbol())
                level++;

            // A non-empty password of 6 characters or fewer is forced to level 1 whatever its
            // classes, so "aB1@" drops from 4 to 1. The same happens when the password contains
            // the account name, compared without regard to case, unless the password contains an
            // underscore. An empty password skips the length clause. Because any string contains
            // "", an empty account forces level 1 for every password that has no underscore.
            if ((passWord.Length <= 6 && passWord.Length > 0) || (passWord.ToUpper().Contains(userAccont.ToUpper()) && !(passWord.Contains(@"_"))))
            {
                level = 1;
            }
            // A password longer than 12 characters is raised to 3 unless it already scored 4. This
            // rule runs after the level-1 override, so "myaccount1234" (13 characters, containing
            // the account "myaccount") ends at 3 instead of 1.
            if (passWord.Length > 12 && level < 4)
            {
                level = 3;
            }
            // Over 16 characters always gives level 4, regardless of the rules above. For example,
            // 17 lowercase letters score 1 for classes but display as high.
            if (passWord.Length > 16)
            {
                level = 4;
            }


            PaintClolor(level);
        }



        #region LayoutControl
        /// <summary>
        /// Each interface property below converts between the interface type and the WinForms type
        /// with "as". Reading returns null when the underlying object does not implement the
        /// interface. Writing an object that is not the matching WinForms type stores null.
        /// </summary>
        public IContextMenu ContextMenu
        {
            get { return base.ContextMenu as IContextMenu; }
            set { base.ContextMenu = value as global::System.Windows.Forms.ContextMenu; }
        }

        public IContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip as IContextMenuStrip; }
            set { base.ContextMenuStrip = value as global::System.Windows.Forms.ContextMenuStrip; }
        }

        public IControl Parent
        {
            get { return base.Parent as IControl; }
            // Passing an IControl that is not a WinForms Control sets the base Parent to null,
            // which takes this control out of its current parent.
            set { base.Parent = value as global::System.Windows.Forms.Control; }
        }

        public IControl TopLevelControl
        {
            get { return base.TopLevelControl as IControl; }
        }

        /// <summary>
        /// Exposes the child collection through the non-generic IList interface, so code that uses
        /// the interface can add or remove children without referring to WinForms types.
        /// </summary>
        public global::System.Collections.IList Controls
        {
            get { return base.Controls; }
        }

        /// <summary>
        /// Returns the control itself, so callers can reach the concrete WinForms object behind the
        /// interface.
        /// </summary>
        public object GetControlObj() { return this; }

        public string LayoutPath
        {
            get { return _theme.LayoutPath; }
        }

        /// <summary>
        /// The theme and parent are stored in the adapter first, and then the schema is applied.
        /// Calling UpdateSchema alone reapplies whatever theme was set most recently.
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            _theme.SetTheme(theme, parent, this);
            UpdateSchema();
        }

        public void UpdateSchema()
        {
            _theme.UpdateSchema(this);
        }
        #endregion

        #region helper
        /// <summary>
        /// Explicit interface implementations that forward each IControl method directly to the
        /// inherited Control method with the same name. They add no behaviour of their own.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate c) { return BeginInvoke(c); }
        void IControl.BringToFront() { BringToFront(); }
        void IControl.DrawToBitmap(Bitmap c, Rectangle e) { DrawToBitmap(c, e); }
        global::System.Windows.Forms.DragDropEffects IControl.DoDragDrop(object c, global::System.Windows.Forms.DragDropEffects e) { return DoDragDrop(c, e); }
        bool IControl.Focus() { return Focus(); }
        void IControl.Hide() { Hide(); }
        void IControl.Invalidate() { Invalidate(); }
        void IControl.Invalidate(Rectangle c) { Invalidate(c); }
        void IControl.PerformLayout() { PerformLayout(); }
        Point IControl.PointToClient(Point c) { return PointToClient(c); }
        Point IControl.PointToScreen(Point c) { return PointToScreen(c); }
        Rectangle IControl.RectangleToClient(Rectangle c) { return RectangleToClient(c); }
        Rectangle IControl.RectangleToScreen(Rectangle c) { return RectangleToScreen(c); }
        /// <summary>
        /// Calls base.Select explicitly, so this always reaches the inherited Control.Select.
        /// </summary>
        void IControl.Select() { base.Select(); }
        void IControl.SendToBack() { SendToBack(); }
        void IControl.Show() { Show(); }
        void IControl.SuspendLayout() { SuspendLayout(); }
        void IControl.Update() { Update(); }

        /// <summary>
        /// Property forwards: get-only members mirror read-only Control properties, and the rest
        /// pass values straight through to the matching Control property.
        /// </summary>
        int IControl.Bottom { get { return Bottom; } }
        bool IControl.CanFocus { get { return CanFocus; } }
        bool IControl.CausesValidation { get { return CausesValidation; } set { CausesValidation = value; } }
        Rectangle IControl.ClientRectangle { get { return ClientRectangle; } }
        Size IControl.ClientSize { get { return ClientSize; } set { ClientSize = value; } }
        bool IControl.ContainsFocus { get { return ContainsFocus; } }
        bool IControl.Created { get { return Created; } }
        bool IControl.Disposing { get { return Disposing; } }
        bool IControl.Enabled { get { return Enabled; } set { Enabled = value; } }
        bool IControl.HasChildren { get { return HasChildren; } }
        int IControl.Height { get { return Height; } set { Height = value; } }
        global::System.Windows.Forms.ImeMode IControl.ImeMode { get { return ImeMode; } set { ImeMode = value; } }
        bool IControl.IsDisposed { get { return IsDisposed; } }
        int IControl.Left { get { return Left; } set { Left = value; } }
        Point IControl.Location { get { return Location; } set { Location = value; } }
        string IControl.Name { get { return Name; } set { Name = value; } }
        int IControl.Right { get { return Right; } }
        Size IControl.Size { get { return Size; } set { Size = value; } }
        int IControl.TabIndex { get { return TabIndex; } set { TabIndex = value; } }
        bool IControl.TabStop { get { return TabStop; } set { TabStop = value; } }
        object IControl.Tag { get { return Tag; } set { Tag = value; } }
        int IControl.Top { get { return Top; } set { Top = value; } }
        bool IControl.UseWaitCursor { get { return UseWaitCursor; } set { UseWaitCursor = value; } }
        bool IControl.Visible { get { return Visible; } set { Visible = value; } }
        int IControl.Width { get { return Width; } set { Width = value; } }

        /// <summary>
        /// Event forwards: adding or removing a handler through IControl subscribes it to, or
        /// unsubscribes it from, the matching Control event. Handlers therefore fire exactly as if
        /// they had been attached to the control directly.
        /// </summary>
        event EventHandler IControl.BackColorChanged { add { BackColorChanged += value; } remove { BackColorChanged -= value; } }
        event EventHandler IControl.BackgroundImageChanged { add { BackgroundImageChanged += value; } remove { BackgroundImageChanged -= value; } }
        event EventHandler IControl.BackgroundImageLayoutChanged { add { BackgroundImageLayoutChanged += value; } remove { BackgroundImageLayoutChanged -= value; } }
        event EventHandler IControl.Click { add { Click += value; } remove { Click -= value; } }
        event EventHandler IControl.ClientSizeChanged { add { ClientSizeChanged += value; } remove { ClientSizeChanged -= value; } }
        event EventHandler IControl.ContextMenuChanged { add { ContextMenuChanged += value; } remove { ContextMenuChanged -= value; } }
        event EventHandler IControl.CursorChanged { add { CursorChanged += value; } remove { CursorChanged -= value; } }
        event EventHandler IControl.DockChanged { add { DockChanged += value; } remove { DockChanged -= value; } }
        event EventHandler IControl.DoubleClick { add { DoubleClick += value; } remove { DoubleClick -= value; } }
        event DragEventHandler IControl.DragDrop { add { DragDrop += value; } remove { DragDrop -= value; } }
        event DragEventHandler IControl.DragEnter { add { DragEnter += value; } remove { DragEnter -= value; } }
        event EventHandler IControl.DragLeave { add { DragLeave += value; } remove { DragLeave -= value; } }
        event DragEventHandler IControl.DragOver { add { DragOver += value; } remove { DragOver -= value; } }
        event EventHandler IControl.EnabledChanged { add { EnabledChanged += value; } remove { EnabledChanged -= value; } }
        event EventHandler IControl.Enter { add { Enter += value; } remove { Enter -= value; } }
        event EventHandler IControl.FontChanged { add { FontChanged += value; } remove { FontChanged -= value; } }
        event EventHandler IControl.ForeColorChanged { add { ForeColorChanged += value; } remove { ForeColorChanged -= value; } }
        event GiveFeedbackEventHandler IControl.GiveFeedback { add { GiveFeedback += value; } remove { GiveFeedback -= value; } }
        event EventHandler IControl.GotFocus { add { GotFocus += value; } remove { GotFocus -= value; } }
        event HelpEventHandler IControl.HelpRequested { add { HelpRequested += value; } remove { HelpRequested -= value; } }
        event InvalidateEventHandler IControl.Invalidated { add { Invalidated += value; } remove { Invalidated -= value; } }
        event KeyEventHandler IControl.KeyDown { add { KeyDown += value; } remove { KeyDown -= value; } }
        event KeyEventHandler IControl.KeyUp { add { KeyUp += value; } remove { KeyUp -= value; } }
        event KeyPressEventHandler IControl.KeyPress { add { KeyPress += value; } remove { KeyPress -= value; } }
        event EventHandler IControl.Leave { add { Leave += value; } remove { Leave -= value; } }
        event EventHandler IControl.LostFocus { add { LostFocus += value; } remove { LostFocus -= value; } }
        event MouseEventHandler IControl.MouseClick { add { MouseClick += value; } remove { MouseClick -= value; } }
        event MouseEventHandler IControl.MouseDoubleClick { add { MouseDoubleClick += value; } remove { MouseDoubleClick -= value; } }
        event EventHandler IControl.MouseEnter { add { MouseEnter += value; } remove { MouseEnter -= value; } }
        event MouseEventHandler IControl.MouseDown { add { MouseDown += value; } remove { MouseDown -= value; } }
        event MouseEventHandler IControl.MouseUp { add { MouseUp += value; } remove { MouseUp -= value; } }
        event EventHandler IControl.MouseHover { add { MouseHover += value; } remove { MouseHover -= value; } }
        event EventHandler IControl.MouseLeave { add { MouseLeave += value; } remove { MouseLeave -= value; } }
        event MouseEventHandler IControl.MouseMove { add { MouseMove += value; } remove { MouseMove -= value; } }
        event MouseEventHandler IControl.MouseWheel { add { MouseWheel += value; } remove { MouseWheel -= value; } }
        event EventHandler IControl.ParentChanged { add { ParentChanged += value; } remove { ParentChanged -= value; } }
        event EventHandler IControl.RegionChanged { add { RegionChanged += value; } remove { RegionChanged -= value; } }
        event EventHandler IControl.Resize { add { Resize += value; } remove { Resize -= value; } }
        event EventHandler IControl.SizeChanged { add { SizeChanged += value; } remove { SizeChanged -= value; } }
        event EventHandler IControl.TabIndexChanged { add { TabIndexChanged += value; } remove { TabIndexChanged -= value; } }
        event EventHandler IControl.TabStopChanged { add { TabStopChanged += value; } remove { TabStopChanged -= value; } }
        event EventHandler IControl.TextChanged { add { TextChanged += value; } remove { TextChanged -= value; } }
        event EventHandler IControl.Validated { add { Validated += value; } remove { Validated -= value; } }
        event System.ComponentModel.CancelEventHandler IControl.Validating { add { Validating += value; } remove { Validating -= value; } }
        event EventHandler IControl.VisibleChanged { add { VisibleChanged += value; } remove { VisibleChanged -= value; } }
        #endregion
    }
}
