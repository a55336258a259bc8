namespace SolsaVio
{
    public delegate void UIToolStripItemEventHandler(object sender, UIToolStripItemEventArgs e);
    public delegate void UIToolStripItemClickedEventHandler(object sender, UIToolStripItemClickedEventArgs e);
}
