/*
 * Describes a date and time picker on top of IControl. It holds Value alongside MinDate and
 * MaxDate, formats with WinForms format and alignment enums, and raises drop-down, format and
 * value events.
 */
using System;
using System.Windows.Forms;

namespace SolsaVio
{
    public interface IDateTimePicker : IControl
    {
        bool Checked{get;set;}
        string CustomFormat{get;set;}
        LeftRightAlignment DropDownAlign{get;set;}
        DateTimePickerFormat Format{get;set;}
        DateTime MaxDate{get;set;}
        DateTime MinDate{get;set;}
        Padding Padding{get;set;}
        int PreferredHeight{get;}
        bool ShowCheckBox{get;set;}
        bool ShowUpDown{get;set;}
        DateTime Value{get;set;}

        event EventHandler CloseUp;
        event EventHandler DropDown;
        event EventHandler FormatChanged;
        event EventHandler PaddingChanged;
        event PaintEventHandler Paint;
        event EventHandler RightToLeftLayoutChanged;
        event EventHandler ValueChanged;

    }
}
