namespace SolsaVio
{
    /// <summary>
    /// The colour view id that means "no colour set".
    /// </summary>
    public static class SchemaColor
    {
        public const ushort None = 0;
    }

    /// <summary>
    /// The image view id that means "no image set".
    /// </summary>
    public static class DecorationImage
    {
        public const ushort None = 0;
    }
}
