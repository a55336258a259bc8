namespace SolsaVio
{
    /// <summary>
    /// How a theme part is painted. Inherit and None both mean "not set here".
    /// </summary>
    public enum ThemeDrawStyle
    {
        Inherit,
        None,
        Image,
        ImageStretch,
        Color,
        ColorGradient
    }
}
