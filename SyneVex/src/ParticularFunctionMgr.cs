/*
 * Declares an internal class that has only an empty constructor and holds no state.
 */
using VelleRa;
using VelleRa.Base;
using VelleRa.Common;
using SolsaVio;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using VelleRa.CustomSetting;
using VelleRa.ExtensionSetting;
using System.Windows.Forms;

namespace SyneVex
{
    class ParticularFunctionMgr
    {

        public ParticularFunctionMgr()
        {
        }
    }
}
