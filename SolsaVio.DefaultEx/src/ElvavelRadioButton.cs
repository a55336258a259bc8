/*
 * Provides a themed WinForms radio button that paints itself from theme images when Appearance is
 * Button, and uses the stock radio rendering otherwise. UpdateTheme hands the theme to a
 * ThemeAdapter. UpdateSchema then copies images, appearance, colors and a show-text flag from that
 * adapter into private fields. The mouse and checked-change overrides choose one of the cached
 * images, assign it to Image and force a repaint, and OnPaint draws it. The explicit IRadioButton
 * and IControl members forward to the matching RadioButton or Control members, so callers can work
 * through the interfaces. Until a schema update has loaded images, the image fields are null, so
 * the mouse handlers set Image to null and Button mode paints only the background and text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// 定义无线电按钮，该按钮允许用户从一组预定义的互相排斥的选项中进行选择
    /// </summary>
    public class ElvavelRadioButton : RadioButton, IRadioButton, IControl, IThemedControl
    {
        #region 构造方法

        /// <summary>
        /// 初始化控件
        /// </summary>
        /// <param name="name">控件的名称</param>
        public ElvavelRadioButton(string name)
        {
            // The adapter is created first, and this is the only place _theme is assigned.
            // LayoutPath, UpdateTheme and UpdateSchema all read it.
            _theme = new ThemeAdapter<RadioButtonElement>("radio-button");

            this.Name = name;
            // With AutoSize off, the size stays whatever the caller sets. In Button mode OnPaint
            // stretches the image over the full Width by Height, so the image scales to that size
            // instead of the control sizing itself to its content.
            this.AutoSize = false;
            // Flat style applies to the non-Button appearances, where painting is left to the base
            // class.
            this.FlatStyle = FlatStyle.Flat;
        }

        #endregion

        #region 属性：重写的或新增的

        /// <summary>
        /// 获取或设置控件是否被选中
        /// </summary>
        public new Boolean Checked
        {
            // This property hides RadioButton.Checked rather than overriding it. The setter below
            // runs only when the caller holds this class's type; code holding a RadioButton or
            // Control reference sets base.Checked directly, and OnCheckedChanged does the image
            // swap instead.
            get
            {
                return base.Checked;
            }
            set
            {
                // Assigning base.Checked raises OnCheckedChanged when the value actually changes,
                // and that override already swaps the image. The switch below repeats the choice,
                // so the image is also refreshed when the value assigned equals the current one.
                base.Checked = value;

                //处理图片
                switch (Appearance)
                {
                    // In Button mode a checked control gets the pushed image and an unchecked one
                    // the normal image. A null cached image leaves the current Image untouched,
                    // unlike the mouse handlers, which assign null.
                    case Appearance.Button:
                        if (Checked)
                        {
                            if (_imagePush != null)
                            {
                                this.Image = _imagePush;

                                // Invalidate queues a repaint, so OnPaint draws the new image on
                                // the next paint pass.
                                this.Invalidate();
                            }
                        }
                        else
                        {
                            if (_imageNormal != null)
                            {
                                this.Image = _imageNormal;

                                this.Invalidate();
                            }
                        }
                        break;
                    // Any other appearance clears Image, so the base rendering does not also draw
                    // a leftover theme image.
                    default:
                        this.Image = null;
                        break;
                }
            }
        }
        /// <summary>
        /// 获取或设置与此控件关联的快捷菜单
        /// </summary>
        public new IContextMenu ContextMenu
        {
            get
            {
                // Returns null when no menu is attached and also when the attached menu does not
                // implement IContextMenu.
                return base.ContextMenu as IContextMenu;
            }
            set
            {
                // A value that is not a ContextMenu becomes null here, which removes any menu
                // already attached.
                base.ContextMenu = value as ContextMenu;
            }
        }
        /// <summary>
        /// 获取或设置与此控件关联的快捷菜单
        /// </summary>
        public new IContextMenuStrip ContextMenuStrip
        {
            get
            {
                // Returns null when the attached strip does not implement IContextMenuStrip, even
                // though a strip is set.
                return base.ContextMenuStrip as IContextMenuStrip;
            }
            set
            {
                // A value that is not a ContextMenuStrip becomes null, which detaches the current
                // strip.
                base.ContextMenuStrip = value as ContextMenuStrip;
            }
        }
        /// <summary>
        /// 获取此控件的父级容器
        /// </summary>
        public new IControl Parent
        {
            get
            {
                // Returns null both when there is no parent and when the parent container does not
                // implement IControl.
                return base.Parent as IControl;
            }
            set
            {
                // An IControl that is not a Control becomes null, which removes this control from
                // its current container.
                base.Parent = value as Control;
            }
        }
        /// <summary>
        /// 获取此控件的顶层控件
        /// </summary>
        public new IControl TopLevelControl
        {
            get
            {
                // Returns null when the top-level control does not implement IControl.
                return base.TopLevelControl as IControl;
            }
        }

        #endregion

        #region IControl 成员

        /// <summary>
        /// 获取此控件所包含控件的集合
        /// </summary>
        /// <returns>
        /// 此控件所包含控件的 <see cref="T:System.Windows.Forms.Control.ControlCollection"/>。
        /// </returns>
        public new IList Controls { get { return base.Controls; } }
        /// <summary>
        /// 获取具体的控件对象
        /// </summary>
        public object GetControlObj() { return this; }
        /// <summary>
        /// 获取布局文件的名称
        /// </summary>
        public String LayoutPath { get { return _theme.LayoutPath; } }

        /// <summary>
        /// 更新主题
        /// </summary>
        public void UpdateTheme(Theme theme, ThemeObject parent)
        {
            // Layout is suspended because UpdateSchema may change Appearance, Image and BackColor
            // one after another. ResumeLayout(false) skips the pending layout, and PerformLayout
            // then runs a single pass with the final values.
            SuspendLayout();

            // UpdateSchema reads everything through the adapter, so the adapter has to receive the
            // new theme and parent before that call.
            _theme.SetTheme(theme, parent, this);

            // This applies the theme's values to this control's fields and properties.
            UpdateSchema();

            ResumeLayout(false);
            PerformLayout();
        }
        /// <summary>
        /// 按最新的皮肤配置更新当前界面
        /// </summary>
        public void UpdateSchema()
        {
            // The adapter first refreshes its own state for this control. ShouldMergeTheme then
            // chooses between two paths: merging ObjElement with Element field by field, or taking
            // everything from AvailableElement.
            _theme.UpdateSchema(this);

            // 设置全局主题
            if (_theme.ShouldMergeTheme) UpdateSchemaFromBoth();
            else UpdateSchemaFromTheme(_theme.AvailableElement);
        }

        #endregion

        #region 方法：重写的或新增的

        /// <summary>
        /// 在绘制表面控件后发生
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Only Button mode is painted here. The client area is filled with BackColor, the
            // current Image is stretched over it, and the text is drawn on top, so whatever image
            // the mouse and checked handlers chose is what the user sees.
            if (Appearance == Appearance.Button)
            {
                Rectangle controlRect = new Rectangle(0, 0, this.Width, this.Height);

                // The fill comes first so that transparent parts of the image, or the whole area
                // when Image is null, show BackColor.
                e.Graphics.FillRectangle(new SolidBrush(BackColor), controlRect);

                // Drawing into the full rectangle stretches the image regardless of its pixel
                // size. For example, a 16x16 image on an 80x24 control is scaled to 80x24.
                if (Image != null) e.Graphics.DrawImage(Image, controlRect);

                // When the theme turns text off, painting stops after the image. _showText changes
                // only in the merged schema path and otherwise keeps its initial true.
                if (!_showText) return;
                using (SolidBrush brush = new SolidBrush(ForeColor))
                {
                    // A new StringFormat is built from GenericDefault, so the alignment changes
                    // stay local to this call. Near with Center places the text at the left edge,
                    // centered vertically.
                    StringFormat sFormat = new StringFormat(StringFormat.GenericDefault);
                    sFormat.Alignment = StringAlignment.Near;
                    sFormat.LineAlignment = StringAlignment.Center;

                    // The two leading spaces move the text away from the left edge: with Text
                    // "Yes", the string drawn is "  Yes". No check glyph is drawn in this mode, so
                    // only the image shows the checked state.
                    e.Graphics.DrawString(string.Format("  {0}", this.Text), this.Font, brush, controlRect, sFormat);
                }
            }
            else
            {
                // Other appearances use the stock radio button painting, including the check
                // glyph.
                base.OnPaint(e);
            }
        }
        /// <summary>
        /// 处理控件鼠标输入事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
            // Entering the control shows the pushed image if it is checked and the hover image
            // otherwise. OnMouseMove and OnMouseUp make the same choice, OnMouseLeave and
            // OnCheckedChanged fall back to the normal image, and OnMouseDown always uses the
            // pushed one.
            if (Appearance == Appearance.Button)
            {
                Image img = null;

                if (Checked)
                {
                    img = _imagePush;
                }
                else
                {
                    img = _imageHover;
                }

                // Comparing references skips the repaint when the wanted image is already shown.
                // This matters most for OnMouseMove, which runs on every pointer move.
                if (!Object.ReferenceEquals(Image, img))
                {
                    this.Image = img;
                    // Invalidate marks the control dirty and Update paints it at once, so the new
                    // image is on screen before the base call raises the event to subscribers.
                    this.Invalidate();
                    this.Update();
                }
            }
            else
            {
                // Outside Button mode the image is cleared, so no theme image shows under the base
                // painting.
                this.Image = null;
            }
            // The base call comes last, so MouseEnter subscribers see the image already swapped.
            base.OnMouseEnter(e);
        }
        /// <summary>
        /// 捕获鼠标离开控件的轨迹时发生。
        /// </summary>
        /// <param name="e">包含事件数据的 <see cref="T:System.EventArgs"/>。</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // On leave, an unchecked control returns to the normal image and a checked one keeps
            // the pushed image, so the checked state stays visible without hover.
            if (Appearance == Appearance.Button)
            {
                Image img = null;

                if (Checked)
                {
                    img = _imagePush;
                }
                else
                {
                    img = _imageNormal;
                }

                // Skips the repaint when the image is already correct, for example when the
                // pointer leaves a checked control that already shows the pushed image.
                if (!Object.ReferenceEquals(Image, img))
                {
                    this.Image = img;
                    this.Invalidate();
                    this.Update();
                }
            }
            else
            {
                this.Image = null;
            }
            // MouseLeave subscribers run after the image has been restored.
            base.OnMouseLeave(e);
        }
        /// <summary>
        /// 在鼠标指针位于控件上时移动鼠标时发生。
        /// </summary>
        /// <param name="e">包含事件数据的 <see cref="T:System.Windows.Forms.MouseEventArgs"/>。</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // A move re-applies the hover or pushed image. This brings hover back after the
            // control was unchecked while the pointer stayed over it. While a mouse button is held
            // over an unchecked control, a move also replaces the pushed image from OnMouseDown
            // with the hover image.
            if (Appearance == Appearance.Button)
            {
                Image img = null;

                if (Checked)
                {
                    img = _imagePush;
                }
                else
                {
                    img = _imageHover;
                }

                // Without this check, every move event would repaint the control.
                if (!Object.ReferenceEquals(Image, img))
                {
                    this.Image = img;
                    this.Invalidate();
                    this.Update();
                }
            }
            else
            {
                this.Image = null;
            }
            base.OnMouseMove(e);
        }
        /// <summary>
        /// 在鼠标指针位于控件上并按下鼠标键时发生。
        /// </summary>
        /// <param name="e">包含事件数据的 <see cref="T:System.Windows.Forms.MouseEventArgs"/>。</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A press shows the pushed image regardless of Checked and regardless of which button
            // was pressed, because e.Button is not inspected.
            if (Appearance == Appearance.Button)
            {
                Image img = _imagePush;

                if (!Object.ReferenceEquals(Image, img))
                {
                    this.Image = img;
                    this.Invalidate();
                    this.Update();
                }
            }
            else
            {
                this.Image = null;
            }
            // MouseDown subscribers run after the pushed image has been painted.
            base.OnMouseDown(e);
        }
        /// <summary>
        /// 在鼠标指针位于控件上并释放鼠标键时发生。
        /// </summary>
        /// <param name="e">包含事件数据的 <see cref="T:System.Windows.Forms.MouseEventArgs"/>。</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The image is chosen from Checked as it stands before base.OnMouseUp runs. If the
            // base handling then changes Checked, OnCheckedChanged picks the image again.
            if (Appearance == Appearance.Button)
            {
                Image img = null;

                if (Checked)
                {
                    img = _imagePush;
                }
                else
                {
                    img = _imageHover;
                }

                if (!Object.ReferenceEquals(Image, img))
                {
                    this.Image = img;
                    this.Invalidate();
                    this.Update();
                }
            }
            else
            {
                this.Image = null;
            }
            // MouseUp subscribers, and any click handling in the base class, run after the image
            // update.
            base.OnMouseUp(e);
        }
        /// <summary>
        /// 在 <see cref="P:System.Windows.Forms.RadioButton.Checked"/> 的值更改时发生。
        /// </summary>
        /// <param name="e">包含事件数据的 <see cref="T:System.EventArgs"/>。</param>
        protected override void OnCheckedChanged(EventArgs e)
        {
            // Whenever Checked changes, a checked control shows the pushed image and an unchecked
            // one the normal image, not hover, even if the pointer is over it; the next mouse move
            // restores hover. This runs for every change to base.Checked, including when checking
            // another radio button in the same container clears this one.
            if (Appearance == Appearance.Button)
            {
                Image img = null;

                if (Checked)
                {
                    img = _imagePush;
                }
                else
                {
                    img = _imageNormal;
                }

                // The Checked setter above repeats this choice, so the check keeps it from
                // painting the same image twice.
                if (!Object.ReferenceEquals(Image, img))
                {
                    this.Image = img;
                    this.Invalidate();
                    this.Update();
                }
            }
            else
            {
                this.Image = null;
            }
            // CheckedChanged subscribers, including those added through IRadioButton, run after
            // the image swap.
            base.OnCheckedChanged(e);
        }
        /// <summary>
        /// 从指定主题中读取皮肤配置
        /// </summary>
        private void UpdateSchemaFromBoth()
        {
            // ShowText, and Appearance below, always come from ObjElement. Images, focus-cue color
            // and background color fall back to Element when ObjElement's field is zero.
            _showText = _theme.ObjElement.ShowText;

            HoverableElement srcElement;

            // The three images are chosen as a group by BgImage alone. If ObjElement.BgImage is 3
            // and its BgImageHover is 0, hover is still looked up as 0 on ObjElement rather than
            // taken from Element. If ObjElement.BgImage is 0, all three come from Element.
            if (_theme.ObjElement.BgImage != 0)
            {
                srcElement = _theme.ObjElement;
            }
            else
            {
                srcElement = _theme.Element;
            }
            _imageNormal = _theme.GetImage(srcElement.BgImage);
            _imageHover = _theme.GetImage(srcElement.BgImageHover);
            _imagePush = _theme.GetImage(srcElement.BgImagePush);

            // Appearance is assigned before the Button check at the end, so that check sees the
            // new value.
            this.Appearance = _theme.ObjElement.Appearance;

            // The focus-cue color follows the same zero-means-inherit rule, decided by its own
            // field.
            if (_theme.ObjElement.FocusCueColor != 0)
            {
                srcElement = _theme.ObjElement;
            }
            else
            {
                srcElement = _theme.Element;
            }
            _foucsCueColor = _theme.GetColor(srcElement.FocusCueColor);

            // Background color uses the same rule. For example, ObjElement.BgColor 0 with
            // Element.BgColor 7 sets BackColor to GetColor(7).
            if (_theme.ObjElement.BgColor != 0)
            {
                srcElement = _theme.ObjElement;
            }
            else
            {
                srcElement = _theme.Element;
            }

            this.BackColor = _theme.GetColor(srcElement.BgColor);

            // Image is reset to the normal image only in Button mode, even for a checked control,
            // which then shows the normal image until the next mouse or checked event. For other
            // appearances Image is left as it was.
            if (Appearance == Appearance.Button)
            {
                this.Image = _imageNormal;
            }
        }
        /// <summary>
        /// 从控件特有的配置中，获取皮肤配置
        /// </summary>
        /// <param name="btnTheme"></param>
        private void UpdateSchemaFromTheme(RadioButtonElement btnTheme)
        {
            // Images come from the passed element, while Appearance and BgColor are read from
            // _theme.AvailableElement; UpdateSchema passes AvailableElement, so both refer to the
            // same element. _showText and the focus-cue field are not touched, so they keep values
            // from the last merged update or their initial ones.
            _imageNormal = _theme.GetImage(btnTheme.BgImage);
            _imageHover = _theme.GetImage(btnTheme.BgImageHover);
            _imagePush = _theme.GetImage(btnTheme.BgImagePush);

            // Set before the check below, so the check uses the theme's appearance.
            this.Appearance = _theme.AvailableElement.Appearance;

            // As in the merged path, a Button-mode control is reset to the normal image even if it
            // is checked.
            if (Appearance == Appearance.Button)
            {
                this.Image = _imageNormal;
            }

            // OnPaint fills behind the image with BackColor in Button mode.
            this.BackColor = _theme.GetColor(_theme.AvailableElement.BgColor);               
        }

        #endregion

        #region 存储字段

        /// <summary>
        /// Created once in the constructor. It supplies the elements, images and colors read by
        /// both schema paths, plus LayoutPath.
        /// </summary>
        ThemeAdapter<RadioButtonElement> _theme;

        /// <summary>
        /// Cached images for three states: unchecked, pointer over an unchecked control, and
        /// pressed or checked. They stay null until a schema update loads them, and a null image
        /// makes the mouse and checked handlers set Image to null.
        /// </summary>
        Image _imageNormal;
        Image _imageHover;
        Image _imagePush;
        /// <summary>
        /// Read by OnPaint in Button mode. It starts true and changes only in the merged schema
        /// path.
        /// </summary>
        Boolean _showText = true;
        /// <summary>
        /// Focus-cue color from the merged schema path. It stays Color.Empty until that path runs.
        /// </summary>
        Color _foucsCueColor = Color.Empty;

        #endregion

        #region IRadioButton 成员

        /// <summary>
        /// Interface access goes straight to base.Appearance. Switching to Button this way does not
        /// pick a theme image, so Image keeps its current value until a mouse or checked event
        /// assigns one.
        /// </summary>
        Appearance IRadioButton.Appearance
        {
            get
            {
                return base.Appearance;
            }
            set
            {
                base.Appearance = value;
            }
        }

        /// <summary>
        /// AutoCheck is forwarded unchanged. With it off, Checked changes only when code sets it,
        /// so OnCheckedChanged runs only then.
        /// </summary>
        Boolean IRadioButton.AutoCheck
        {
            get
            {
                return base.AutoCheck;
            }
            set
            {
                base.AutoCheck = value;
            }
        }
        Boolean IRadioButton.AutoEllipsis
        {
            get
            {
                return base.AutoEllipsis;
            }
            set
            {
                base.AutoEllipsis = value;
            }
        }

        /// <summary>
        /// Forwarded to the base property; in Button mode OnPaint draws no check glyph, so this
        /// alignment affects only the other appearances.
        /// </summary>
        System.Drawing.ContentAlignment IRadioButton.CheckAlign
        {
            get
            {
                return base.CheckAlign;
            }
            set
            {
                base.CheckAlign = value;
            }
        }

        TextImageRelation IRadioButton.TextImageRelation
        {
            get
            {
                return base.TextImageRelation;
            }
            set
            {
                base.TextImageRelation = value;
            }
        }

        /// <summary>
        /// Handlers attached through the interface go on the base CheckedChanged event.
        /// base.OnCheckedChanged raises that event after this class has swapped the image.
        /// </summary>
        event EventHandler IRadioButton.CheckedChanged
        {
            add
            {
                base.CheckedChanged += value;
            }
            remove
            {
                base.CheckedChanged -= value;
            }
        }

        #endregion
        #region IControl 成员

        /// <summary>
        /// Inside these explicit implementations, this.X binds to the public Control member, not
        /// back to the interface member, because explicit implementations are reachable only
        /// through an IControl reference. Each call therefore goes to WinForms without recursion.
        /// </summary>
        IAsyncResult IControl.BeginInvoke(Delegate c)
        {
            // BeginInvoke queues the delegate to run on the thread that owns the control's window
            // handle.
            return this.BeginInvoke(c);
        }

        void IControl.BringToFront()
        {
            this.BringToFront();
        }

        /// <summary>
        /// c is the target bitmap and e the bounds within it to render the control into.
        /// </summary>
        void IControl.DrawToBitmap(Bitmap c, Rectangle e)
        {
            this.DrawToBitmap(c, e);
        }

        DragDropEffects IControl.DoDragDrop(object c, DragDropEffects e)
        {
            return this.DoDragDrop(c, e);
        }

        Boolean IControl.Focus()
        {
            return this.Focus();
        }

        void IControl.Hide()
        {
            this.Hide();
        }

        /// <summary>
        /// Invalidate only queues a repaint. The mouse handlers follow it with Update to paint
        /// immediately.
        /// </summary>
        void IControl.Invalidate()
        {
            this.Invalidate();
        }

        void IControl.Invalidate(Rectangle c)
        {
            this.Invalidate(c);
        }

        /// <summary>
        /// Pairs with the SuspendLayout member below. UpdateTheme does the same through the class
        /// members.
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
        /// Bottom equals Top plus Height and cannot be set directly.
        /// </summary>
        int IControl.Bottom
        {
            get
            {
                return this.Bottom;
            }
        }

        bool IControl.CanFocus
        {
            get
            {
                return this.CanFocus;
            }
        }

        bool IControl.CausesValidation
        {
            get
            {
                return this.CausesValidation;
            }
            set
            {
                this.CausesValidation = value;
            }
        }

        Rectangle IControl.ClientRectangle
        {
            get
            {
                return this.ClientRectangle;
            }
        }

        Size IControl.ClientSize
        {
            get
            {
                return this.ClientSize;
            }
            set
            {
                this.ClientSize = value;
            }
        }

        Boolean IControl.ContainsFocus
        {
            get
            {
                return this.ContainsFocus;
            }
        }

        Boolean IControl.Created
        {
            get
            {
                return this.Created;
            }
        }

        Boolean IControl.Disposing
        {
            get
            {
                return this.Disposing;
            }
        }

        Boolean IControl.Enabled
        {
            get
            {
                return this.Enabled;
            }
            set
            {
                this.Enabled = value;
            }
        }

        Boolean IControl.HasChildren
        {
            get
            {
                return this.HasChildren;
            }
        }

        int IControl.Height
        {
            get
            {
                return this.Height;
            }
            set
            {
                this.Height = value;
            }
        }

        ImeMode IControl.ImeMode
        {
            get
            {
                return this.ImeMode;
            }
            set
            {
                this.ImeMode = value;
            }
        }

        Boolean IControl.IsDisposed
        {
            get
            {
                return this.IsDisposed;
            }
        }

        int IControl.Left
        {
            get
            {
                return this.Left;
            }
            set
            {
                this.Left = value;
            }
        }

        Point IControl.Location
        {
            get
            {
                return this.Location;
            }
            set
            {
                this.Location = value;
            }
        }

        /// <summary>
        /// This is the same Name the constructor set from its argument; assigning it here replaces
        /// that value.
        /// </summary>
        String IControl.Name
        {
            get
            {
                return this.Name;
            }
            set
            {
                this.Name = value;
            }
        }

        /// <summary>
        /// Right equals Left plus Width and cannot be set directly.
        /// </summary>
        int IControl.Right
        {
            get
            {
                return this.Right;
            }
        }

        /// <summary>
        /// Resizing also rescales the Button-mode image, because OnPaint stretches it over the full
        /// size.
        /// </summary>
        Size IControl.Size
        {
            get
            {
                return this.Size;
            }
            set
            {
                this.Size = value;
            }
        }

        int IControl.TabIndex
        {
            get
            {
                return this.TabIndex;
            }
            set
            {
                this.TabIndex = value;
            }
        }

        Boolean IControl.TabStop
        {
            get
            {
                return this.TabStop;
            }
            set
            {
                this.TabStop = value;
            }
        }

        object IControl.Tag
        {
            get
            {
                return this.Tag;
            }
            set
            {
                this.Tag = value;
            }
        }

        int IControl.Top
        {
            get
            {
                return this.Top;
            }
            set
            {
                this.Top = value;
            }
        }

        Boolean IControl.UseWaitCursor
        {
            get
            {
                return this.UseWaitCursor;
            }
            set
            {
                this.UseWaitCursor = value;
            }
        }

        Boolean IControl.Visible
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
            }
        }

        int IControl.Width
        {
            get
            {
                return this.Width;
            }
            set
            {
                this.Width = value;
            }
        }

        /// <summary>
        /// Each accessor pair adds and removes on the same Control event, so a handler attached
        /// through IControl can be detached either through IControl or directly on the control.
        /// </summary>
        event EventHandler IControl.BackColorChanged
        {
            add
            {
                this.BackColorChanged += value;
            }
            remove
            {
                this.BackColorChanged -= value;
            }
        }

        event EventHandler IControl.BackgroundImageChanged
        {
            add
            {
                this.BackgroundImageChanged += value;
            }
            remove
            {
                this.BackgroundImageChanged -= value;
            }
        }

        event EventHandler IControl.BackgroundImageLayoutChanged
        {
            add
            {
                this.BackgroundImageLayoutChanged += value;
            }
            remove
            {
                this.BackgroundImageLayoutChanged -= value;
            }
        }

        event EventHandler IControl.Click
        {
            add
            {
                this.Click += value;
            }
            remove
            {
                this.Click -= value;
            }
        }

        event EventHandler IControl.ClientSizeChanged
        {
            add
            {
                this.ClientSizeChanged += value;
            }
            remove
            {
                this.ClientSizeChanged -= value;
            }
        }

        event EventHandler IControl.ContextMenuChanged
        {
            add
            {
                this.ContextMenuChanged += value;
            }
            remove
            {
                this.ContextMenuChanged -= value;
            }
        }

        event EventHandler IControl.CursorChanged
        {
            add
            {
                this.CursorChanged += value;
            }
            remove
            {
                this.CursorChanged -= value;
            }
        }

        event EventHandler IControl.DockChanged
        {
            add
            {
                this.DockChanged += value;
            }
            remove
            {
                this.DockChanged -= value;
            }
        }

        event EventHandler IControl.DoubleClick
        {
            add
            {
                this.DoubleClick += value;
            }
            remove
            {
                this.DoubleClick -= value;
            }
        }

        /// <summary>
        /// Drag events are raised only when the control's AllowDrop is true.
        /// </summary>
        event DragEventHandler IControl.DragDrop
        {
            add
            {
                this.DragDrop += value;
            }
            remove
            {
                this.DragDrop -= value;
            }
        }

        event DragEventHandler IControl.DragEnter
        {
            add
            {
                this.DragEnter += value;
            }
            remove
            {
                this.DragEnter -= value;
            }
        }

        event EventHandler IControl.DragLeave
        {
            add
            {
                this.DragLeave += value;
            }
            remove
            {
                this.DragLeave -= value;
            }
        }

        event DragEventHandler IControl.DragOver
        {
            add
            {
                this.DragOver += value;
            }
            remove
            {
                this.DragOver -= value;
            }
        }

        event EventHandler IControl.EnabledChanged
        {
            add
            {
                this.EnabledChanged += value;
            }
            remove
            {
                this.EnabledChanged -= value;
            }
        }

        event EventHandler IControl.Enter
        {
            add
            {
                this.Enter += value;
            }
            remove
            {
                this.Enter -= value;
            }
        }

        event EventHandler IControl.FontChanged
        {
            add
            {
                this.FontChanged += value;
            }
            remove
            {
                this.FontChanged -= value;
            }
        }

        event EventHandler IControl.ForeColorChanged
        {
            add
            {
                this.ForeColorChanged += value;
            }
            remove
            {
                this.ForeColorChanged -= value;
            }
        }

        event GiveFeedbackEventHandler IControl.GiveFeedback
        {
            add
            {
                this.GiveFeedback += value;
            }
            remove
            {
                this.GiveFeedback -= value;
            }
        }

        event EventHandler IControl.GotFocus
        {
            add
            {
                this.GotFocus += value;
            }
            remove
            {
                this.GotFocus -= value;
            }
        }

        event HelpEventHandler IControl.HelpRequested
        {
            add
            {
                this.HelpRequested += value;
            }
            remove
            {
                this.HelpRequested -= value;
            }
        }

        event InvalidateEventHandler IControl.Invalidated
        {
            add
            {
                this.Invalidated += value;
            }
            remove
            {
                this.Invalidated -= value;
            }
        }

        event KeyEventHandler IControl.KeyDown
        {
            add
            {
                this.KeyDown += value;
            }
            remove
            {
                this.KeyDown -= value;
            }
        }

        event KeyEventHandler IControl.KeyUp
        {
            add
            {
                this.KeyUp += value;
            }
            remove
            {
                this.KeyUp -= value;
            }
        }

        event KeyPressEventHandler IControl.KeyPress
        {
            add
            {
                this.KeyPress += value;
            }
            remove
            {
                this.KeyPress -= value;
            }
        }

        event EventHandler IControl.Leave
        {
            add
            {
                this.Leave += value;
            }
            remove
            {
                this.Leave -= value;
            }
        }

        event EventHandler IControl.LostFocus
        {
            add
            {
                this.LostFocus += value;
            }
            remove
            {
                this.LostFocus -= value;
            }
        }

        event MouseEventHandler IControl.MouseClick
        {
            add
            {
                this.MouseClick += value;
            }
            remove
            {
                this.MouseClick -= value;
            }
        }

        event MouseEventHandler IControl.MouseDoubleClick
        {
            add
            {
                this.MouseDoubleClick += value;
            }
            remove
            {
                this.MouseDoubleClick -= value;
            }
        }

        /// <summary>
        /// Mouse event subscribers run from the base calls at the end of the overrides above, so
        /// they see the image already swapped.
        /// </summary>
        event EventHandler IControl.MouseEnter
        {
            add
            {
                this.MouseEnter += value;
            }
            remove
            {
                this.MouseEnter -= value;
            }
        }

        event MouseEventHandler IControl.MouseDown
        {
            add
            {
                this.MouseDown += value;
            }
            remove
            {
                this.MouseDown -= value;
            }
        }

        event MouseEventHandler IControl.MouseUp
        {
            add
            {
                this.MouseUp += value;
            }
            remove
            {
                this.MouseUp -= value;
            }
        }

        event EventHandler IControl.MouseHover
        {
            add
            {
                this.MouseHover += value;
            }
            remove
            {
                this.MouseHover -= value;
            }
        }

        event EventHandler IControl.MouseLeave
        {
            add
            {
                this.MouseLeave += value;
            }
            remove
            {
                this.MouseLeave -= value;
            }
        }

        event MouseEventHandler IControl.MouseMove
        {
            add
            {
                this.MouseMove += value;
            }
            remove
            {
                this.MouseMove -= value;
            }
        }

        /// <summary>
        /// MouseWheel is forwarded as is; this class changes no image in response to it.
        /// </summary>
        event MouseEventHandler IControl.MouseWheel
        {
            add
            {
                this.MouseWheel += value;
            }
            remove
            {
                this.MouseWheel -= value;
            }
        }

        event EventHandler IControl.ParentChanged
        {
            add
            {
                this.ParentChanged += value;
            }
            remove
            {
                this.ParentChanged -= value;
            }
        }

        event EventHandler IControl.RegionChanged
        {
            add
            {
                this.RegionChanged += value;
            }
            remove
            {
                this.RegionChanged -= value;
            }
        }

        event EventHandler IControl.Resize
        {
            add
            {
                this.Resize += value;
            }
            remove
            {
                this.Resize -= value;
            }
        }

        event EventHandler IControl.SizeChanged
        {
            add
            {
                this.SizeChanged += value;
            }
            remove
            {
                this.SizeChanged -= value;
            }
        }

        event EventHandler IControl.TabIndexChanged
        {
            add
            {
                this.TabIndexChanged += value;
            }
            remove
            {
                this.TabIndexChanged -= value;
            }
        }

        event EventHandler IControl.TabStopChanged
        {
            add
            {
                this.TabStopChanged += value;
            }
            remove
            {
                this.TabStopChanged -= value;
            }
        }

        event EventHandler IControl.TextChanged
        {
            add
            {
                this.TextChanged += value;
            }
            remove
            {
                this.TextChanged -= value;
            }
        }

        event EventHandler IControl.Validated
        {
            add
            {
                this.Validated += value;
            }
            remove
            {
                this.Validated -= value;
            }
        }

        /// <summary>
        /// Validating handlers can set Cancel on the event arguments to stop validation from
        /// completing.
        /// </summary>
        event System.ComponentModel.CancelEventHandler IControl.Validating
        {
            add
            {
                this.Validating += value;
            }
            remove
            {
                this.Validating -= value;
            }
        }

        /// <summary>
        /// Forwarded unchanged; showing or hiding the control does not change the cached images or
        /// Image.
        /// </summary>
        event EventHandler IControl.VisibleChanged
        {
            add
            {
                this.VisibleChanged += value;
            }
            remove
            {
                this.VisibleChanged -= value;
            }
        }

        #endregion
    }
}
