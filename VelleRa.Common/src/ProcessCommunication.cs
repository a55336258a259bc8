using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using VelleRa.Base;

namespace VelleRa.Common
{
    /// <summary>
    /// The hidden window of a program. Other processes find it by its title and hand it message
    /// strings, which it raises as ReceiveMessage on its own thread. The window listens on a
    /// named pipe named after its title (window messages do not cross processes everywhere); a
    /// title another live window already has is left to that window.
    /// </summary>
    public class ProcessCommunication : Form
    {
        public delegate void CommunicateEventHandler(string msg);

        public event CommunicateEventHandler ReceiveMessage;

        private const int ConnectTimeout = 200;

        private NamedPipeServerStream _server = null;

        public ProcessCommunication()
        {
            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// Tells whether a window with this exact title is up in some process.
        /// </summary>
        public static bool CustomizedFindWindow(string windowTitle)
        {
            try
            {
                using (NamedPipeClientStream client = new NamedPipeClientStream(".", windowTitle, PipeDirection.Out))
                {
                    client.Connect(ConnectTimeout);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Hands a message to the window with this title; does nothing when there is none.
        /// </summary>
        public static void SendMessageEx(string message, string windowTitle)
        {
            try
            {
                using (NamedPipeClientStream client = new NamedPipeClientStream(".", windowTitle, PipeDirection.Out))
                {
                    client.Connect(ConnectTimeout);
                    byte[] data = Encoding.UTF8.GetBytes(message);
                    client.Write(data, 0, data.Length);
                    client.Flush();
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Listen(this.Text);
        }

        protected override void Dispose(bool disposing)
        {
            StopListening();
            base.Dispose(disposing);
        }

        private void Listen(string title)
        {
            StopListening();
            if (String.IsNullOrEmpty(title) || CustomizedFindWindow(title))
            {
                return;
            }

            NamedPipeServerStream server = new NamedPipeServerStream(title, PipeDirection.In, 1);
            _server = server;
            Thread receiver = new Thread(delegate() { ReceiveMessages(server); });
            receiver.IsBackground = true;
            receiver.Name = "ProcessCommunication";
            receiver.Start();
        }

        private void StopListening()
        {
            if (null != _server)
            {
                _server.Dispose();
                _server = null;
            }
        }

        /// <summary>
        /// One message a connection, read to its end; a connection with nothing in it is a look-up.
        /// Ends when the pipe is closed.
        /// </summary>
        private void ReceiveMessages(NamedPipeServerStream server)
        {
            try
            {
                while (true)
                {
                    server.WaitForConnection();
                    string msg = ReadMessage(server);
                    server.Disconnect();
                    if (msg.Length > 0)
                    {
                        BeginInvoke(new CommunicateEventHandler(OnReceiveMessage), msg);
                    }
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }

        /// <summary>
        /// A sender that breaks off leaves no message, and the window goes on listening.
        /// </summary>
        private static string ReadMessage(NamedPipeServerStream server)
        {
            try
            {
                return new StreamReader(server, Encoding.UTF8).ReadToEnd();
            }
            catch (IOException)
            {
                return String.Empty;
            }
        }

        private void OnReceiveMessage(string msg)
        {
            CommunicateEventHandler handler = ReceiveMessage;
            if (null != handler)
            {
                handler(msg);
            }
        }
    }
}
