namespace SolsaVio
{
    /// <summary>
    /// The kinds of resource res.fct holds (its "type" attribute).
    /// </summary>
    public enum ResourceSchemaType
    {
        Color,
        Font,
        Image,
        Icon
    }
}
