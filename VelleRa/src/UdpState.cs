/*
 * Pairs the heartbeat UdpClient with the platform endpoint it expects replies from, passed as the
 * receive state to ReceiveCallback.
 */
using System.Net.Sockets;
using System.Net;

namespace VelleRa
{
    /// <summary>
    /// UDP的状态对象
    /// </summary>
    public class UdpState
    {
        private UdpClient   u;
        private IPEndPoint  e;

        public UdpClient U
        {
            get { return u; }
            set { u = value; }
        }

        public IPEndPoint E
        {
            get { return e; }
            set { e = value; }
        }

    }
}
