/*
 * Name-value list control. Items are reached by position or by property name, and are added or
 * removed either as IPropertyGridItem objects or by name.
 */
namespace SolsaVio
{
    public interface IPropertyGrid : IControl
    {
        IPropertyGridItem this[int index]
        { get; }
        IPropertyGridItem this[string propertyName]
        { get; }
        int PropertiesCount
        { get; }
        void AddPropertyGridItem(string propertyName, string propertyValue);
        void AddPropertyGridItem(IPropertyGridItem Item);
        void Remove(IPropertyGridItem Item);
        void Remove(string propertyName);

    }
}
