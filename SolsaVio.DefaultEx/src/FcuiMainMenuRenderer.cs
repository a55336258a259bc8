/*
 * Extends the context-menu renderer for a main menu bar, using the theme element key "main-menu".
 * Top-level bar items get their own pressed and hover images. Items that belong to a dropdown are
 * painted by the inherited context-menu code. UpdateSchema first runs the base schema load, then
 * loads the bar images and stores the bar background image on the menu. After that it walks the
 * menu tree to replace item images from the theme.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Diagnostics;

namespace SolsaVio.DefaultEx
{
    public class FcuiMainMenuRenderer : FcuiContextMenuRenderer, IThemedControl
    {
        System.Drawing.Image _menuBgImage, _menuBgImageD;
        System.Drawing.Image _menuItemBgImageH, _menuItemBgImageP;

        public FcuiMainMenuRenderer(System.Windows.Forms.ToolStrip menu)
            : base(menu, "main-menu")
        {
        }

        /// <summary>
        /// Items with an OwnerItem sit inside a dropdown and keep the context-menu look; only
        /// top-level bar items reach the code below.
        /// </summary>
        protected override void OnRenderMenuItemBackground(System.Windows.Forms.ToolStripItemRenderEventArgs e)
        {
            try {
                if (!e.Item.Enabled) {
                    return;
                }

                if (e.Item.OwnerItem != null) {
                    base.OnRenderMenuItemBackground(e);
                    return;
                }

                // The pressed image is stretched over the whole item.
                System.Drawing.Rectangle rc = new Rectangle(0, 0, e.Item.Width, e.Item.Height);
                if (e.Item.Pressed) {
                    e.Graphics.DrawImage(_menuItemBgImageP, rc);
                } else if (e.Item.Selected) {
                    if (_menuItemBgImageH != null) {
                        // The hover image is drawn in three slices so its rounded ends are not
                        // stretched. For a 60-pixel item, the 5-pixel left cap goes to 0..5, the
                        // right cap from the image's last 5 columns goes to 55..60, and a 2-pixel
                        // strip from x = 5 is stretched across the 50 pixels between.
                        System.Drawing.Rectangle rs = new Rectangle(0, 0, 5, e.Item.Height),
                            rm = new Rectangle(5, 0, e.Item.Width - 10, e.Item.Height),
                            re = new Rectangle(e.Item.Width - 5, 0, 5, e.Item.Height);

                        // Source heights use the item height, so the image is not scaled
                        // vertically.
                        e.Graphics.DrawImage(_menuItemBgImageH, rs, 0.0f, 0.0f, 5, e.Item.Height, GraphicsUnit.Pixel);
                        e.Graphics.DrawImage(_menuItemBgImageH, rm, 5, 0, 2, e.Item.Height, GraphicsUnit.Pixel, _iaX);
                        e.Graphics.DrawImage(_menuItemBgImageH, re, _menuItemBgImageH.Width - 5, 0, 5, e.Item.Height, GraphicsUnit.Pixel);
                    }
                }
            } catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Only the MenuStrip bar itself takes the stretched bar image. Dropdowns, or a missing
        /// image, fall back to the tiled context-menu background.
        /// </summary>
        protected override void OnRenderToolStripBackground(System.Windows.Forms.ToolStripRenderEventArgs e)
        {
            try {
                if (_menuBgImage != null && e.ToolStrip is System.Windows.Forms.MenuStrip) {
                    e.Graphics.DrawImage(_menuBgImage, e.ToolStrip.ClientRectangle);
                } else {
                    base.OnRenderToolStripBackground(e);
                }
            } catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        protected override void OnRenderItemText(System.Windows.Forms.ToolStripItemTextRenderEventArgs e)
        {
            try {
                // Item text is forced to the strip's ForeColor before the base draws it.
                e.TextColor = e.ToolStrip.ForeColor;
                base.OnRenderItemText(e);
            } catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        public override void UpdateTheme(Theme theme, ThemeObject parent)
        {
            base.UpdateTheme(theme, parent);
            UpdateSchema();
        }

        /// <summary>
        /// The base call loads the shared context-menu resources and refreshes top-level images
        /// first. This method then adds the bar images on top.
        /// </summary>
        public override void UpdateSchema()
        {
            base.UpdateSchema();
            if (_theme.ShouldMergeTheme) {
                UpdateSchemaFromBoth();
            } else {
                UpdateSchemaFromTheme(_theme.AvailableElement as MainMenuTheme);
            }

            if (_menuBgImage != null) {
                // Also set as the strip's own background image, so WinForms paints it outside this
                // renderer too.
                _menu.BackgroundImage = _menuBgImage;
            }
        }

        /// <summary>
        /// Same rule as the base merge: a non-zero object-level id wins over the shared element's
        /// id.
        /// </summary>
        private void UpdateSchemaFromBoth()
        {
            MainMenuTheme mainMenuTheme = _theme.ObjElement as MainMenuTheme;
            MainMenuTheme parent = _theme.Element as MainMenuTheme;
            _menuBgImage = _theme.GetImage(mainMenuTheme.MenuBgImage != 0 ? mainMenuTheme.MenuBgImage : parent.MenuBgImage);
            _menuBgImageD = _theme.GetImage(mainMenuTheme.MenuBgImageD != 0 ? mainMenuTheme.MenuBgImageD : parent.MenuBgImageD);
            _menuItemBgImageH = _theme.GetImage(mainMenuTheme.MenuItemBgImageH != 0 ? mainMenuTheme.MenuItemBgImageH : parent.MenuItemBgImageH);
            _menuItemBgImageP = _theme.GetImage(mainMenuTheme.MenuItemBgImageP != 0 ? mainMenuTheme.MenuItemBgImageP : parent.MenuItemBgImageP);
            LoadResource();
        }

        private void UpdateSchemaFromTheme(MainMenuTheme t)
        {
            _menuBgImage = _theme.GetImage(t.MenuBgImage);
            _menuBgImageD = _theme.GetImage(t.MenuBgImageD);
            _menuItemBgImageH = _theme.GetImage(t.MenuItemBgImageH);
            _menuItemBgImageP = _theme.GetImage(t.MenuItemBgImageP);
            LoadResource();
        }

        /// <summary>
        /// Top-level pass. It skips separators and items whose name parses as an integer, and
        /// recurses into menu items that have dropdown entries.
        /// </summary>
        private void LoadResource()
        {
            int id;
            foreach (ToolStripItem item in _menu.Items) {
                if (item is ToolStripSeparator) {
                    continue;
                }
                // An item named "12" is skipped here, keeping its current image, and its dropdown
                // is not visited.
                if (int.TryParse(item.Name, out id)) {
                    continue;
                }

                item.Image = _theme.GetAppImage(item.Name, item.Image);
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null && menuItem.DropDownItems.Count > 0) {
                    LoadResource(menuItem);
                }
            }
        }

        /// <summary>
        /// Recursive pass over dropdown entries. Here anything that is not a ToolStripMenuItem is
        /// skipped, not only separators, along with integer-named items.
        /// </summary>
        private void LoadResource(System.Windows.Forms.ToolStripMenuItem item)
        {
            int id;
            foreach (ToolStripItem sub in item.DropDownItems) {
                if (!(sub is ToolStripMenuItem) || int.TryParse(sub.Name, out id)) {
                    continue;
                }

                sub.Image = _theme.GetAppImage(sub.Name, sub.Image);
                if (((ToolStripMenuItem)sub).DropDownItems.Count > 0) {
                    LoadResource((ToolStripMenuItem)sub);
                }
            }
        }
    }
}
