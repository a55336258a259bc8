using System;
using VelleRa.Core.Common;
using VelleRa.Core;
using SolsaVio;
using System.Windows.Forms;
using VelleRa.Common.UI;
using System.Security.Cryptography;
using VelleRa.Core.Base;

namespace VelleRa.Common
{
    /// <summary>
    /// Event data from the host that carries a user id. It is 0 unless a value is set.
    /// </summary>
    public class HostEventArgs:EventArgs
    {
        private int _userId;

        public int UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public HostEventArgs()
            : base()
        {
        }
    }
}
