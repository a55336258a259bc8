using System;
using System.Windows.Forms;
using System.Drawing;

namespace SolsaVio
{
    /// <summary>
    /// List box contract that mirrors the WinForms ListBox, with data binding members.
    /// </summary>
    public interface IListBox : IControl
    {
        int ColumnWidth{get;set;}
        /// <summary>
        /// Used only when UseTabStops is true; it holds the tab positions used to align text in
        /// columns.
        /// </summary>
        ListBox.IntegerCollection CustomTabOffsets{get;}
        /// <summary>
        /// 데이터의 source를 지정합니다
        /// </summary>
        object DataSource{get;set;}
        /// <summary>
        /// 아이템 중의 어느 필드를 텍스트로 사용할지 명시합니다.
        /// DataSource를 화면에 표시하려면 반드시 설정해야한다.
        /// </summary>
        string DisplayMember{get;set;}
        /// <summary>
        /// Has an effect only when HorizontalScrollbar is true; it is the scrollable width in
        /// pixels.
        /// </summary>
        int HorizontalExtent{get;set;}
        bool HorizontalScrollbar{get;set;}
        int ItemHeight{get;set;}
        ListBox.ObjectCollection Items{get;}
        /// <summary>
        /// In multi-column mode ColumnWidth sets how wide each column is.
        /// </summary>
        bool MultiColumn{get;set;}
        bool ScrollAlwaysVisible{get;set;}
        /// <summary>
        /// index번째 아이템을 선택합니다.
        /// </summary>
        int SelectedIndex{get;set;}
        /// <summary>
        /// 선택된 아이템들의 인덱스
        /// </summary>
        ListBox.SelectedIndexCollection SelectedIndices {get;}
        /// <summary>
        /// 선택된 아이템
        /// </summary>
        object SelectedItem{get;set;}
        /// <summary>
        /// Holds several items only when SelectionMode allows multiple selection.
        /// </summary>
        ListBox.SelectedObjectCollection SelectedItems{get;}
        object SelectedValue{get;set;}
        SelectionMode SelectionMode{get;set;}
        bool Sorted{get;set;}
        /// <summary>
        /// DataSource에 지정된 객체의 멤버중 값으로 사용할 멤버명.
        /// 명시됐다면, SelectedValue는 ValueMember에 설정된 객체의 멤버를 리턴한다.
        /// </summary>
        string ValueMember{get;set;}
        bool UseTabStops{get;set;}

        event EventHandler ValueMemberChanged;
        event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Pair each BeginUpdate with EndUpdate, or the list stays unpainted.
        /// </summary>
        void BeginUpdate();
        void ClearSelected();
        void EndUpdate();
        /// <summary>
        /// Returns -1 when no item starts with s.
        /// </summary>
        int FindString(string s);
        int FindString(string s, int startIndex);
        int FindStringExact(string s);
        int FindStringExact(string s, int startIndex);
        /// <summary>
        /// Returns a per-item height only for owner-drawn variable lists; otherwise every item has
        /// the same height.
        /// </summary>
        int GetItemHeight(int index);
        Rectangle GetItemRectangle(int index);
        string GetItemText(object Item);
        /// <summary>
        /// index must be a valid item index.
        /// </summary>
        bool GetSelected(int index);
    }
}
