/*
 * Describes a data grid on top of IControl. It uses the WinForms DataGridView types for columns,
 * rows, cells and selections, and it offers the edit cycle of BeginEdit, CommitEdit, EndEdit and
 * CancelEdit. Six events are exposed, covering row edit cancellation, the start of a cell edit,
 * cell border style and cell clicks.
 */
using System;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IDataGridView : IControl
    {

        bool AllowUserToAddRows{get;set;}
        bool AllowUserToDeleteRows{get;set;}
        bool AllowUserToResizeColumns{get;set;}
        bool AllowUserToResizeRows{get;set;}
        int ColumnCount{get;set;}
        int ColumnHeadersHeight{get;set;}
        DataGridViewColumnHeadersHeightSizeMode ColumnHeadersHeightSizeMode{get;set;}
        bool ColumnHeadersVisible{get;set;}
        DataGridViewColumnCollection Columns{get;}
        DataGridViewCell CurrentCell{get;set;}
        DataGridViewRow CurrentRow{get;}
        string DataMember{get;set;}
        object DataSource{get;set;}
        bool IsCurrentCellDirty{get;}
        bool IsCurrentCellInEditMode{get;}
        bool IsCurrentRowDirty{get;}
        bool MultiSelect{get;set;}
        DataGridViewRowHeadersWidthSizeMode RowHeadersWidthSizeMode{get;set;}
        DataGridViewRowCollection Rows{get;}
        DataGridViewSelectedCellCollection SelectedCells{get;}
        DataGridViewSelectedColumnCollection SelectedColumns{get;}
        DataGridViewSelectedRowCollection SelectedRows{get;}
        DataGridViewSelectionMode SelectionMode{get;set;}
        bool RowHeadersVisible{get;set;}
        bool ShowCellErrors{get;set;}
        bool ShowCellToolTips{get;set;}
        bool ShowEditingIcon{get;set;}
        bool ShowRowErrors{get;set;}
        bool StandardTab{get;set;}
        bool VirtualMode{get;set;}

        /// <summary>
        /// Uses the WinForms QuestionEventHandler, whose QuestionEventArgs carries a Response flag
        /// that the handler can set.
        /// </summary>
        event QuestionEventHandler CancelRowEdit;
        event DataGridViewCellCancelEventHandler CellBeginEdit;
        event EventHandler CellBorderStyleChanged;
        event DataGridViewCellEventHandler CellClick;
        event DataGridViewCellEventHandler CellContentClick;
        event DataGridViewCellEventHandler CellContentDoubleClick;

        bool AreAllCellsSelected(bool includeInvisibleCells);
        void AutoResizeColumn(int columnIndex);
        void AutoResizeColumn(int columnIndex, DataGridViewAutoSizeColumnMode autoSizeColumnMode);
        void AutoResizeColumnHeadersHeight();
        void AutoResizeColumns();
        /// <summary>
        /// Each edit-cycle method returns bool, so callers should check the result before assuming
        /// that the cell entered, committed or left edit mode.
        /// </summary>
        bool BeginEdit(bool selectAll);
        bool CancelEdit();
        void ClearSelection();
        /// <summary>
        /// CommitEdit and the second EndEdit overload take a DataGridViewDataErrorContexts value
        /// that describes the context in which a data error would be reported.
        /// </summary>
        bool CommitEdit(DataGridViewDataErrorContexts context);
        int DisplayedColumnCount(bool includePartialColumns);
        bool EndEdit();
        bool EndEdit(DataGridViewDataErrorContexts context);
        /// <summary>
        /// The Update methods take column and row indices as separate ints, with the column first
        /// where both appear.
        /// </summary>
        void UpdateCellErrorText(int columnIndex, int rowIndex);
        void UpdateCellValue(int columnIndex, int rowIndex);
        void UpdateRowErrorText(int rowIndex);
        void UpdateRowErrorText(int rowIndexStart, int rowIndexEnd);
        void UpdateRowHeightInfo(int rowIndex, bool updateToEnd);
    }
}
