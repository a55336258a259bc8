namespace SyneVex
{
    /// <summary>
    /// Reply codes of the platform's responses that the pay dialogs compare against.
    /// </summary>
    internal static class Response
    {
        public static class Code
        {
            public const string OK = "200";
        }
    }
}
