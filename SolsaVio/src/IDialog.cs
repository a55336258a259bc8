namespace SolsaVio
{
    /// <summary>
    /// A themed dialog window: the compact window under the name its older callers use.
    /// </summary>
    public interface IDialog : ICompactWindow
    {
    }
}
