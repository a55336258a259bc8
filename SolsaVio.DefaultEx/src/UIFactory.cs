using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// Creates the default controls behind the SolsaVio interfaces. It loads every theme package
    /// under "Themes" beside the executable and selects the given theme and schema; windows are
    /// bound to its theme manager, other controls get their theme from the window they are added
    /// to. The constructor throws when the theme cannot be loaded, so callers can fall back to the
    /// default theme.
    /// </summary>
    public class UIFactory : IUIFactory
    {
        private ThemeManager _themeMgr;

        public UIFactory(string themeID, string schemaID)
        {
            _themeMgr = new ThemeManager();
            _themeMgr.Load();
            _themeMgr.Select(themeID, schemaID);
            if (_themeMgr.CurrentTheme == null)
                throw new ArgumentException(string.Format("Theme \"{0}\" is not installed.", themeID), "themeID");
        }

        public List<IThemeMeta> Themes
        {
            get { return _themeMgr.Themes; }
        }

        /// <summary>
        /// Every window made by this factory follows the change. A skin installed since the start
        /// (by the live updater) is loaded from its folder under "Themes" first.
        /// </summary>
        public void ChangeTheme(string themeID, string schemaID)
        {
            if (!_themeMgr.Themes.Exists(delegate(IThemeMeta meta) { return meta.ID == themeID; }))
                _themeMgr.Load(Path.Combine(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Themes"), themeID));
            _themeMgr.Select(themeID, schemaID);
        }

        #region Windows

        public ICompactWindow CreateCompactWindow(string name)
        {
            return new FcuiCompactWindow(_themeMgr, name);
        }

        public IDialog CreateDialog(string name)
        {
            return new FcuiCompactWindow(_themeMgr, name);
        }

        public IMessageBox CreateMessageBox(string name)
        {
            return new FcuiMessageBox(_themeMgr, name);
        }

        public IMainWindow CreateMainWindow(string name)
        {
            return new FcuiMainWindow(_themeMgr, name);
        }

        #endregion

        #region Controls

        public IButton CreateButton(string name)
        {
            return new ElvavelButton(name);
        }

        public ICheckBox CreateCheckBox(string name)
        {
            return new ElvavelCheckBox(name);
        }

        public IComboBox CreateComboBox(string name)
        {
            return new ElvavelComboBox(name);
        }

        public IComboBoxTree CreateComboBoxTree(string name)
        {
            return new ElvavelComboBoxTree(name);
        }

        public IDataGridView CreateDataGridView(string name)
        {
            return new ElvavelDataGridView(name);
        }

        public IDateTimePicker CreateDateTimePicker(string name)
        {
            return new ElvavelDateTimePicker(name);
        }

        public IDomainUpDown CreateDomainUpDown(string name)
        {
            return new ElvavelDomainUpDown(name);
        }

        public IDownloadStateBoxList CreateDownloadStateBoxList(string name)
        {
            return new DownloadStateBoxList(name);
        }

        public IExtenManagerListView CreateExtenManagerListView(string name)
        {
            return new ElvavelExtenManagerListView(name);
        }

        public IExtWebBrowser CreateExtWebBrowser(string name)
        {
            return new ExtWebBrowser(name);
        }

        public IGroupBox CreateGroupBox(string name)
        {
            return new ElvavelGroupBox(name);
        }

        public IHistoryObj CreateHistoryObject()
        {
            return new HistoryObj();
        }

        public ILabel CreateIamgeLabel(string name, bool autoSize)
        {
            return new FcuiAddressImageLabel(name, autoSize);
        }

        public ILabel CreateLabel(string name)
        {
            return new FcuiLabel(name);
        }

        public ILinkLabel CreateLinkLabel(string name)
        {
            return new ElvavelLinkLabel(name);
        }

        public IListBox CreateListBox(string name)
        {
            return new ElvavelListBox(name);
        }

        public IListView CreateListView(string name)
        {
            return new ElvavelListView(name);
        }

        public IMainTabControl CreateMainTabControl(string name)
        {
            return new SplittedTabHeader(name);
        }

        public IMicroimage CreateMicroimage(string name)
        {
            return new ElvavelMicroimage(name);
        }

        public INumericUpDown CreateNumericUpDown(string name)
        {
            return new ElvavelNumericUpDown(name);
        }

        public IPanel CreatePanel(string name)
        {
            return new FcuiPanel(name);
        }

        public IPassWordStrengh CreatePassWordStrengh(string name)
        {
            return new PassWordStrengh(name);
        }

        public IPictureBox CreatePictureBox(string name)
        {
            return new ElvavelPictureBox(name);
        }

        public IProgressBar CreateProgressBar(string name)
        {
            return new ElvavelProgressBar(name);
        }

        public IPropertyGrid CreatePropertyGrid(string name)
        {
            ElvavelPropertyGrid grid = new ElvavelPropertyGrid();
            grid.Name = name;
            return grid;
        }

        public IRadioButton CreateRadioButton(string name)
        {
            return new ElvavelRadioButton(name);
        }

        public IPanel CreateSettingDlgPanel(string name)
        {
            return new FcuiSettingDlgPanel(name);
        }

        public ISideTabControl CreateSideTabControl(string name)
        {
            return new SideTabControl(name);
        }

        public ISplitContainer CreateSplitContainer(string name)
        {
            return new ElvavelSplitContainer(name);
        }

        public ITabControl CreateTabControl(string name)
        {
            return new FlaTabControl(name);
        }

        public ITabPage CreateTabPage(string name)
        {
            return new FlaTabPage(name);
        }

        public ITextBox CreateTextBox(string name)
        {
            return new ElvavelTextBox(name);
        }

        public ITrackBar CreateTrackBar(string name)
        {
            return new ElvavelTrackBar(name);
        }

        public ITreeView CreateTreeView(string name)
        {
            return new ElvavelTreeView(name);
        }

        #endregion

        #region Menus and strips

        public IContextMenu CreateContextMenu(string name)
        {
            return new ElvavelContextMenu(name);
        }

        /// <summary>
        /// A context menu drops down on its own, outside any window, so it takes the current theme here.
        /// </summary>
        public IContextMenuStrip CreateContextMenuStrip(string name)
        {
            FcuiContextMenuStripp menu = new FcuiContextMenuStripp(name);
            menu.SetTheme(_themeMgr.CurrentTheme);
            return menu;
        }

        public IMenuItem CreateMenuItem(string name)
        {
            return new ElvavelMenuItem(name);
        }

        public IMenuStrip CreateMenuStrip(string name)
        {
            return new FcuiMenuStrip(name);
        }

        public IToolStrip CreateSideTabToolStrip(string name)
        {
            return new FcuiSideTabToolStrip(name);
        }

        public IToolStrip CreateToolStrip(string name)
        {
            return new FcuiToolStrip(name);
        }

        public IStatusStrip CreateStatusStrip(string name)
        {
            return new FcuiStatusStrip(name);
        }

        public IStatusLinkedLabel CreateStatusLinkedLabel(string name)
        {
            return new FcuiStatusLinkedLabel(name);
        }

        public IStatusProcgressBar CreateStatusProcgressBar(string name)
        {
            return new FcuiStatusProcgressBar(name);
        }

        public IToolStripButton CreateToolStripButton(string name)
        {
            return new FcuiToolStripButton(name);
        }

        public IToolStripDropDownButton CreateToolStripDropDownButton(string name)
        {
            return new FcuiToolStripDropDownButton(name);
        }

        public IToolStripLabel CreateToolStripLabel(string name)
        {
            return new FcuiToolStripLabel(name);
        }

        public IToolStripMenuItem CreateToolStripMenuItem(string name)
        {
            return new FcuiToolStripMenuItem(name);
        }

        public IToolStripSeparator CreateToolStripSeparator(string name)
        {
            return new FcuiToolStripSeparator(name);
        }

        public IToolStripStatusLabel CreateToolStripStatusLabel(string name)
        {
            return new FcuiToolStripStatusLabel(name);
        }

        #endregion
    }
}
