using System.Collections.Generic;

namespace SolsaVio
{
    /// <summary>
    /// Creates every themed window and control of the programs. The name given to a Create method
    /// is the control's Name, by which the theme template finds the control's own settings.
    /// </summary>
    public interface IUIFactory
    {
        /// <summary>
        /// The theme packages found beside the program.
        /// </summary>
        List<IThemeMeta> Themes { get; }

        /// <summary>
        /// Switches the theme or, for the current theme, only its schema.
        /// </summary>
        void ChangeTheme(string themeID, string schemaID);

        IButton CreateButton(string name);
        ICheckBox CreateCheckBox(string name);
        IComboBox CreateComboBox(string name);
        IComboBoxTree CreateComboBoxTree(string name);
        ICompactWindow CreateCompactWindow(string name);
        IContextMenu CreateContextMenu(string name);
        IContextMenuStrip CreateContextMenuStrip(string name);
        IDataGridView CreateDataGridView(string name);
        IDateTimePicker CreateDateTimePicker(string name);
        IDialog CreateDialog(string name);
        IDomainUpDown CreateDomainUpDown(string name);
        IDownloadStateBoxList CreateDownloadStateBoxList(string name);
        IExtenManagerListView CreateExtenManagerListView(string name);
        IExtWebBrowser CreateExtWebBrowser(string name);
        IGroupBox CreateGroupBox(string name);
        IHistoryObj CreateHistoryObject();
        ILabel CreateIamgeLabel(string name, bool autoSize);
        ILabel CreateLabel(string name);
        ILinkLabel CreateLinkLabel(string name);
        IListBox CreateListBox(string name);
        IListView CreateListView(string name);
        IMainTabControl CreateMainTabControl(string name);
        IMainWindow CreateMainWindow(string name);
        IMenuItem CreateMenuItem(string name);
        IMenuStrip CreateMenuStrip(string name);
        IMessageBox CreateMessageBox(string name);
        IMicroimage CreateMicroimage(string name);
        INumericUpDown CreateNumericUpDown(string name);
        IPanel CreatePanel(string name);
        IPassWordStrengh CreatePassWordStrengh(string name);
        IPictureBox CreatePictureBox(string name);
        IProgressBar CreateProgressBar(string name);
        IPropertyGrid CreatePropertyGrid(string name);
        IRadioButton CreateRadioButton(string name);
        IPanel CreateSettingDlgPanel(string name);
        ISideTabControl CreateSideTabControl(string name);
        IToolStrip CreateSideTabToolStrip(string name);
        ISplitContainer CreateSplitContainer(string name);
        IStatusLinkedLabel CreateStatusLinkedLabel(string name);
        IStatusProcgressBar CreateStatusProcgressBar(string name);
        IStatusStrip CreateStatusStrip(string name);
        ITabControl CreateTabControl(string name);
        ITabPage CreateTabPage(string name);
        ITextBox CreateTextBox(string name);
        IToolStrip CreateToolStrip(string name);
        IToolStripButton CreateToolStripButton(string name);
        IToolStripDropDownButton CreateToolStripDropDownButton(string name);
        IToolStripLabel CreateToolStripLabel(string name);
        IToolStripMenuItem CreateToolStripMenuItem(string name);
        IToolStripSeparator CreateToolStripSeparator(string name);
        IToolStripStatusLabel CreateToolStripStatusLabel(string name);
        ITrackBar CreateTrackBar(string name);
        ITreeView CreateTreeView(string name);
    }
}
