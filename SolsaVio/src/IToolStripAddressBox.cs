using System.Drawing;

namespace SolsaVio
{
    /// <summary>
    /// The browser address box on a tool strip: an address text with its site image and a drop-down
    /// list of addresses.
    /// </summary>
    public interface IToolStripAddressBox : IToolStripItem
    {
        bool AddressBoxFocused { get; set; }
        Image AddressImage { get; set; }
        int AddressSelectionLength { get; set; }
        int AddressSelectionStart { get; set; }
        string AddressText { get; set; }
        bool DroppedDown { get; }
        int SelectedIndex { get; set; }
        object SelectedItem { get; set; }
        string SelectedText { get; set; }
        object SelectedValue { get; set; }

        void AddItems(AddressItem[] items);
        void ClearItems();
        void ShowDropDownItems();
    }
}
