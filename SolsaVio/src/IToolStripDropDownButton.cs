namespace SolsaVio
{
    public interface IToolStripDropDownButton : IToolStripDropDownItem
    {
        bool ShowDropDownArrow { get; set; }
    }
}
