/*
 * Holds the AdslPay class with an empty, parameterless Pay method.
 */
using VelleRa.Common;
using SolsaVio;
using VelleRa.Base;

namespace SyneVex
{
    public class AdslPay
    {
        public void Pay()
        {
        }
    }
}
