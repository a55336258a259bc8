/*
 * Carries a user id with an event; the id starts at zero and is set afterwards through its
 * property.
 */
using System;
using SolsaVio;
using System.Windows.Forms;
using VelleRa.Common.UI;
using System.Security.Cryptography;

namespace VelleRa.Common
{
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
