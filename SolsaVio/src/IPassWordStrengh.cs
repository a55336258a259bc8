/*
 * Control that shows a strength for the password and account passed to ShowStrengh.
 */
namespace SolsaVio
{
    public interface IPassWordStrengh:IControl 
    {
        void ShowStrengh(string passWord, string userAccont);
    }
}
