/*
 * Numeric spinner contract that matches the WinForms NumericUpDown with its scroll members. Value
 * is held as a decimal between Minimum and Maximum.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.ComponentModel;
namespace SolsaVio
{
    public interface INumericUpDown : IControl
    {
        Size AutoScrollMinSize { get; set; }
        Point AutoScrollOffset { get; set; }
        Point AutoScrollPosition { get; set; }
        bool AutoSize { get; set; }
        AutoValidate AutoValidate { get; set; }
        SizeF CurrentAutoScaleDimensions { get; }
        int DecimalPlaces { get; set; }
        bool Hexadecimal { get; set; }
        /// <summary>
        /// UpButton and DownButton move Value by Increment. For example, with Value 1 and Increment
        /// 0.5, one UpButton call gives 1.5; the result is clamped to Maximum.
        /// </summary>
        decimal Increment { get; set; }
        bool InterceptArrowKeys { get; set; }
        decimal Maximum { get; set; }
        decimal Minimum { get; set; }
        bool ReadOnly { get; set; }
        HorizontalAlignment TextAlign { get; set; }
        LeftRightAlignment UpDownAlign { get; set; }
        decimal Value { get; set; }
        event EventHandler ValueChanged;
        /// <summary>
        /// BeginInit and EndInit bracket setting Minimum, Maximum and Value together, so
        /// intermediate limits do not reject values.
        /// </summary>
        void BeginInit();
        void DownButton();
        void EndInit();
        void SetAutoScrollMargin(int x, int y);
        void UpButton();
    }
}
