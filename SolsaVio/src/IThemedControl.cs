/*
 * Contract for controls that restyle themselves from a Theme and a parent ThemeObject, or when the
 * schema changes.
 */
namespace SolsaVio
{
    public interface IThemedControl
    {
        string LayoutPath
        { get; }
        void UpdateTheme(Theme theme, ThemeObject parent);
        void UpdateSchema();
    }
}
