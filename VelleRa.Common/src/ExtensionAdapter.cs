using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SolsaVio;

namespace VelleRa.Common
{
    /// <summary>
    /// Puts one plug-in's UI into one browser window: its main menus at the end of the menu bar,
    /// its context menus into the bars' right-click menu, its tool buttons on the bar their type
    /// names, its labels on the status bar and its pages on the side tab. A disabled plug-in gets
    /// no UI; a null bar or list is skipped.
    /// </summary>
    public class ExtensionAdapter
    {
        private IExtension _extension;
        private IUIFactory _uiFactory;
        private IMenuStrip _mainMenu;
        private IContextMenuStrip _contextMenu;
        private IToolStrip _browserToolBar;
        private IToolStrip _mainToolBar;
        private IStatusStrip _statusBar;
        private ISideTabControl _sideTab;

        /// <summary>
        /// Every item this adapter added, with the collection it went into, so RemoveUI can take them out.
        /// </summary>
        private List<KeyValuePair<ToolStripItemCollection, ToolStripItem>> _items = new List<KeyValuePair<ToolStripItemCollection, ToolStripItem>>();
        private List<ISideTabPage> _pages = new List<ISideTabPage>();

        public ExtensionAdapter(IExtension extension, IUIFactory uiFactory, IMenuStrip mainMenu,
            IContextMenuStrip contextMenu, IToolStrip browserToolBar, IToolStrip mainToolBar,
            IStatusStrip statusBar, ISideTabControl sideTab)
        {
            _extension = extension;
            _uiFactory = uiFactory;
            _mainMenu = mainMenu;
            _contextMenu = contextMenu;
            _browserToolBar = browserToolBar;
            _mainToolBar = mainToolBar;
            _statusBar = statusBar;
            _sideTab = sideTab;
        }

        public void CreateUI()
        {
            if (!_extension.Enable)
            {
                return;
            }
            if (_extension.MainMenus != null && _mainMenu != null)
            {
                foreach (IExtensionMenuItem menu in _extension.MainMenus)
                {
                    Add(_mainMenu.Items, CreateMenuItem(menu));
                }
            }
            if (_extension.ContextMenus != null && _contextMenu != null)
            {
                foreach (IExtensionMenuItem menu in _extension.ContextMenus)
                {
                    Add(_contextMenu.Items, CreateMenuItem(menu));
                }
            }
            if (_extension.ToolButtons != null)
            {
                foreach (IExtensionToolButton button in _extension.ToolButtons)
                {
                    IToolStrip bar = button.ButtonType == ExtensionButtonType.BrowserToolBar ? _browserToolBar : _mainToolBar;
                    if (bar != null)
                    {
                        Add(bar.Items, CreateToolButton(button));
                    }
                }
            }
            if (_extension.StatusLabels != null && _statusBar != null)
            {
                foreach (IExtensionLabelItem label in _extension.StatusLabels)
                {
                    Add(_statusBar.Items, CreateStatusLabel(label));
                }
            }
            if (_extension.SideTabPages != null && _sideTab != null)
            {
                foreach (IExtensionSideTabPage page in _extension.SideTabPages)
                {
                    _pages.Add(_sideTab.CreateAndAddPage(page.Control, page.Guid, page.ToolTip, page.Title));
                }
            }
        }

        /// <summary>
        /// Takes out of the window everything CreateUI put in.
        /// </summary>
        public void RemoveUI()
        {
            foreach (KeyValuePair<ToolStripItemCollection, ToolStripItem> pair in _items)
            {
                pair.Key.Remove(pair.Value);
            }
            _items.Clear();
            foreach (ISideTabPage page in _pages)
            {
                _sideTab.RemoveTabPage(page);
            }
            _pages.Clear();
        }

        private void Add(ToolStripItemCollection items, ToolStripItem item)
        {
            items.Add(item);
            _items.Add(new KeyValuePair<ToolStripItemCollection, ToolStripItem>(items, item));
        }

        private ToolStripItem CreateMenuItem(IExtensionMenuItem menu)
        {
            if (menu.MenuType == ExtensionMenuType.Separator)
            {
                return _uiFactory.CreateToolStripSeparator(menu.Guid).Item;
            }
            IToolStripMenuItem item = _uiFactory.CreateToolStripMenuItem(menu.Guid);
            item.CheckOnClick = menu.MenuType == ExtensionMenuType.Check;
            item.ShortcutKeys = menu.ShortcutKeys;
            item.ShortcutKeyDisplayString = menu.ShortcutKeyDisplayString;
            EventHandler update = delegate(object sender, EventArgs e)
            {
                item.Text = menu.MenuText;
                item.ToolTipText = menu.ToolTip;
                item.Image = menu.Image;
                item.Enabled = menu.Enable;
                item.Checked = menu.Checked;
            };
            update(null, EventArgs.Empty);
            menu.UpdateUI += update;
            item.Click += menu.OnClick;
            ((ToolStripMenuItem)item.Item).CheckedChanged += delegate(object sender, EventArgs e)
            {
                menu.Checked = item.Checked;
                menu.OnCheckedChanged(sender, e);
            };
            if (menu.DropDownMenu != null)
            {
                foreach (IExtensionMenuItem sub in menu.DropDownMenu)
                {
                    sub.Parent = menu;
                    item.DropDownItems.Add(CreateMenuItem(sub));
                }
            }
            return item.Item;
        }

        private ToolStripItem CreateToolButton(IExtensionToolButton button)
        {
            IToolStripItem item;
            if (button.DropDownMenu != null && button.DropDownMenu.Count > 0)
            {
                IToolStripDropDownButton dropDown = _uiFactory.CreateToolStripDropDownButton(button.Guid);
                foreach (IExtensionMenuItem sub in button.DropDownMenu)
                {
                    dropDown.DropDownItems.Add(CreateMenuItem(sub));
                }
                item = dropDown;
            }
            else
            {
                item = _uiFactory.CreateToolStripButton(button.Guid);
            }
            EventHandler update = delegate(object sender, EventArgs e)
            {
                item.Text = button.ButtonText;
                item.ToolTipText = button.ToolTip;
                item.Image = button.Image;
                item.Enabled = button.Enable;
            };
            update(null, EventArgs.Empty);
            button.UpdateUI += update;
            item.Click += button.OnClick;
            return item.Item;
        }

        private ToolStripItem CreateStatusLabel(IExtensionLabelItem label)
        {
            IToolStripStatusLabel item = _uiFactory.CreateToolStripStatusLabel(label.Guid);
            item.IsLink = label.LabelType == ExtensionLabelType.Link;
            EventHandler update = delegate(object sender, EventArgs e)
            {
                item.Text = label.LabelText;
                item.ToolTipText = label.ToolTip;
                item.Image = label.Image;
                item.Enabled = label.Enable;
            };
            update(null, EventArgs.Empty);
            label.UpdateUI += update;
            item.Click += label.OnClick;
            if (label.DropDownMenu != null && label.DropDownMenu.Count > 0)
            {
                IContextMenuStrip menu = _uiFactory.CreateContextMenuStrip(label.Guid);
                foreach (IExtensionMenuItem sub in label.DropDownMenu)
                {
                    menu.Items.Add(CreateMenuItem(sub));
                }
                item.MouseUp += delegate(object sender, MouseEventArgs e)
                {
                    menu.Show(Cursor.Position);
                };
            }
            return item.Item;
        }
    }
}
