using System;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface ITextBox : IControl
    {
        event EventHandler AcceptsTabChanged;
        event EventHandler BorderStyleChanged;
        event EventHandler HideSelectionChanged;
        event EventHandler ModifiedChanged;
        event EventHandler MultilineChanged;
        event EventHandler ReadOnlyChanged;
        event EventHandler TextAlignChanged;

        bool AcceptsReturn { get; set; }
        bool AcceptsTab { get; set; }
        AutoCompleteStringCollection AutoCompleteCustomSource { get; set; }
        AutoCompleteMode AutoCompleteMode { get; set; }
        AutoCompleteSource AutoCompleteSource { get; set; }
        BorderStyle BorderStyle { get; set; }
        bool CanUndo { get; }
        CharacterCasing CharacterCasing { get; set; }
        string[] Lines { get; set; }
        int MaxLength { get; set; }
        bool Modified { get; set; }
        bool Multiline { get; set; }
        char PasswordChar { get; set; }
        bool ReadOnly { get; set; }
        ScrollBars ScrollBars { get; set; }
        int SelectionStart { get; set; }
        HorizontalAlignment TextAlign { get; set; }
        bool UseSystemPasswordChar { get; set; }

        void AppendText(string value);
        void Clear();
        void ClearUndo();
        void Copy();
        void Cut();
        void DeselectAll();
        int GetFirstCharIndexFromLine(int lineNumber);
        int GetFirstCharIndexOfCurrentLine();
        void Paste();
        void ScrollToCaret();
        void Select(int start, int length);
        void SelectAll();
        void Undo();
    }
}
