/*
 * One name-value row of the property grid, itself a control. It has a settable name column width
 * and optional IControl slots for the name and the value.
 */
using System.Drawing;

namespace SolsaVio
{
    public interface IPropertyGridItem  : IControl 
    {
        Font ItemFont
        { get; }
        IControl AlternatingPropertyValue
        { get; set; }
        IControl AlternatingPropertyName
        { get; set; }
        string PropertyName
        { get; set; }
        string PropertyValue
        { get; set; }
        int PropertyNameWidth
        { get; set; }

    }
}
