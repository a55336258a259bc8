using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace VelleRa.Tests
{
    /// <summary>
    /// A local HTTP listener on a free port serving one file at /file.bin, or the path set in
    /// FilePath (any other path: 404), with byte ranges, 4 KiB at a time a little apart, so a download takes a while and can be
    /// paused midway.
    /// </summary>
    internal sealed class RangeFileServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly byte[] _file;
        private readonly int _pause;
        private int _ranges;
        private long _rangeBytes;

        public RangeFileServer(byte[] file, int pause)
        {
            _file = file;
            _pause = pause;
            FilePath = "/file.bin";
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            _listener.Prefixes.Add(Prefix);
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public string Prefix { get; private set; }

        /// <summary>The path the file is served at.</summary>
        public string FilePath { get; set; }

        /// <summary>A Content-Disposition header sent with the file, when set.</summary>
        public string Disposition { get; set; }

        /// <summary>When set, no Accept-Ranges header is sent, as from a server without ranges.</summary>
        public bool NoRanges { get; set; }

        /// <summary>The requests that asked for a range.</summary>
        public int Ranges
        {
            get { return _ranges; }
        }

        /// <summary>The bytes sent in answer to ranges.</summary>
        public long RangeBytes
        {
            get { return Interlocked.Read(ref _rangeBytes); }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                try
                {
                    HttpListenerContext context = _listener.GetContext();
                    ThreadPool.QueueUserWorkItem(Serve, context);
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        private void Serve(object state)
        {
            HttpListenerContext context = (HttpListenerContext)state;
            HttpListenerResponse response = context.Response;
            try
            {
                if (context.Request.Url.AbsolutePath != FilePath)
                {
                    response.StatusCode = 404;
                    response.Close();
                    return;
                }
                long start = 0, end = _file.Length - 1;
                string range = context.Request.Headers["Range"];
                if (!NoRanges)
                {
                    response.AddHeader("Accept-Ranges", "bytes");
                }
                response.ContentType = "application/octet-stream";
                if (Disposition != null)
                {
                    response.AddHeader("Content-Disposition", Disposition);
                }
                if (range != null)
                {
                    string[] bounds = range.Substring("bytes=".Length).Split('-');
                    start = long.Parse(bounds[0]);
                    end = bounds[1].Length > 0 ? long.Parse(bounds[1]) : end;
                    response.StatusCode = 206;
                    response.AddHeader("Content-Range", "bytes " + start + "-" + end + "/" + _file.Length);
                    Interlocked.Increment(ref _ranges);
                }
                response.ContentLength64 = end - start + 1;
                for (long at = start; at <= end; at += 4096)
                {
                    int count = (int)Math.Min(4096, end - at + 1);
                    response.OutputStream.Write(_file, (int)at, count);
                    if (range != null)
                    {
                        Interlocked.Add(ref _rangeBytes, count);
                    }
                    Thread.Sleep(_pause);
                }
                response.Close();
            }
            catch (Exception)
            {
                response.Abort();
            }
        }
    }
}
