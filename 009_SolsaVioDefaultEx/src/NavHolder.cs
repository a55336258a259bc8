using BaseUI;
using System.Windows.Forms;

 namespace SolsaVio.DefaultEx
{
    /// <summary>
    /// The values are Right and Left.
    /// </summary>
    enum NavType
    {
        Right,
        Left   
    }



    public delegate void NodeSelectEventHandler();
    

}
