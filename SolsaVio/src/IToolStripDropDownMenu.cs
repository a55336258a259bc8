namespace SolsaVio
{
    public interface IToolStripDropDownMenu : IToolStripDropDown
    {
        bool ShowCheckMargin { get; set; }
        bool ShowImageMargin { get; set; }
    }
}
