namespace SolsaVio
{
    public delegate void StatusLinkedLabelEventHandler(object sender, StatusLinkLabelEventArgs e);
}
