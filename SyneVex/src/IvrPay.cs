/*
 * Declares the IvrPay type with a public parameterless Pay method.
 */
namespace SyneVex
{
    public class IvrPay
    {

        public void Pay() 
        { 
        
        }
    }
}
