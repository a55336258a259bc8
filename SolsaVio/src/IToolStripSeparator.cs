namespace SolsaVio
{
    public interface IToolStripSeparator : IToolStripItem
    {
    }
}
