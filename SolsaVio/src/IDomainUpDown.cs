/*
 * Describes a domain up-down control on top of IControl whose entries live in the WinForms
 * DomainUpDownItemCollection; an entry is selected by index or by item, and Sorted and Wrap flags
 * are provided.
 */
using System;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IDomainUpDown : IControl
    {
        DomainUpDown.DomainUpDownItemCollection Items{get;}
        Padding Padding{get;set;}
        int SelectedIndex{get;set;}
        object SelectedItem{get;set;}
        bool Sorted{get;set;}
        bool Wrap{get;set;}

        event EventHandler PaddingChanged;
        event EventHandler SelectedItemChanged;
    }
}
