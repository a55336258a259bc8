using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IToolStripTextBox : IToolStripControlHost
    {
        event EventHandler BorderStyleChanged;
        event EventHandler HideSelectionChanged;
        event EventHandler ModifiedChanged;
        event EventHandler MultilineChanged;
        event EventHandler ReadOnlyChanged;
        event EventHandler TextBoxTextAlignChanged;

        AutoCompleteStringCollection AutoCompleteCustomSource { get; set; }
        AutoCompleteMode AutoCompleteMode { get; set; }
        AutoCompleteSource AutoCompleteSource { get; set; }
        bool HideSelection { get; set; }
        string[] Lines { get; set; }
        int MaxLength { get; set; }
        bool Multiline { get; set; }
        bool ReadOnly { get; set; }
        string SelectedText { get; set; }
        int SelectionLength { get; set; }
        int SelectionStart { get; set; }
        bool ShortcutsEnabled { get; set; }
        ITextBox TextBox { get; }
        bool WordWrap { get; set; }

        void AppendText(string text);
        void Clear();
        void ClearUndo();
        void Copy();
        void Cut();
        void DeselectAll();
        char GetCharFromPosition(Point pt);
        int GetCharIndexFromPosition(Point pt);
        int GetFirstCharIndexFromLine(int lineNumber);
        int GetFirstCharIndexOfCurrentLine();
        int GetLineFromCharIndex(int index);
        Point GetPositionFromCharIndex(int index);
        void Paste();
        void ScrollToCaret();
        void Select(int start, int length);
        void SelectAll();
        void Undo();
    }
}
