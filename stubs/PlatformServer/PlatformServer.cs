// Stands in for the operator's platform (sign-in, billing, push), which is not rebuilt: one small
// HTTP server on 127.0.0.1 answering each request the client sends with a reply built from the
// platform message classes (Brinovik.Platform.Share.GaldeVel). The system config it hands out
// points every service back at this server. Accounts, sessions and roamed settings are kept in
// memory; pushed tools, tabs, channels, adverts, simple information, resources, live-update
// lists and the products for sale are read from its data folder on each request, so a run can
// push items by editing files there. Pay and subscribe answer unpaid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace PlatformServer
{
    /// <summary>
    /// The listener, the table of paths and the sessions. The answers themselves are in the other
    /// files of this folder, one per concern (config and keep-alive, accounts, pushing, pay).
    /// </summary>
    public partial class PlatformServer : IDisposable
    {
        /// <summary>The session cookie that logon, keep-alive and validate codes go by.</summary>
        private const string SessionCookie = "sid";

        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, Action<Call>> _routes = new Dictionary<string, Action<Call>>();
        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        private readonly object _lock = new object();
        private readonly string _dataFolder;
        private Thread _thread;

        public PlatformServer(int port, string dataFolder)
        {
            Port = port;
            BaseUrl = "http://127.0.0.1:" + port;
            _dataFolder = dataFolder;
            KeepAliveInterval = 30;
            ConfigVersion = "1";
            _listener.Prefixes.Add(BaseUrl + "/");
            AddConfigRoutes();
            AddAccountRoutes();
            AddPushingRoutes();
            AddPayRoutes();
        }

        public int Port { get; private set; }

        /// <summary>http://127.0.0.1:port, the start of every address this server hands out.</summary>
        public string BaseUrl { get; private set; }

        /// <summary>The config service: the address clientsetting.xml names as config-server.</summary>
        public string ConfigUrl { get { return BaseUrl + "/config"; } }

        /// <summary>
        /// The version of every config section; raising it makes the next keep-alive tell the
        /// client to sync its config.
        /// </summary>
        public string ConfigVersion { get; set; }

        /// <summary>Seconds between keep-alives, handed out in the system config.</summary>
        public int KeepAliveInterval { get; set; }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Listen);
            _thread.IsBackground = true;
            _thread.Start();
        }

        public void Stop()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }
            _listener.Close();
        }

        public void Dispose()
        {
            Stop();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate
                {
                    // A reply whose connection went away (the server stopped, the client gave up)
                    // throws while it is answered; that ends this request, not the process.
                    try { Serve(context); }
                    catch (Exception ex) { Console.Error.WriteLine("{0}: {1}", context.Request.Url.AbsolutePath, ex.Message); }
                });
            }
        }

        private void Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            Call call = new Call(this, context);
            try
            {
                Action<Call> handler;
                if (_routes.TryGetValue(path, out handler))
                {
                    handler(call);
                }
                else if (path.StartsWith("/files/", StringComparison.Ordinal))
                {
                    ServeFile(call, path.Substring("/files/".Length));
                }
                else
                {
                    call.Status(404);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("{0} {1}: {2}", context.Request.HttpMethod, path, ex);
                call.Status(500);
            }
            Console.WriteLine("{0} {1} {2}", context.Request.HttpMethod, path, context.Response.StatusCode);
            context.Response.Close();
        }

        /// <summary>A file of the data folder's files\ folder (pages, update packages).</summary>
        private void ServeFile(Call call, string name)
        {
            string file = Path.Combine(Path.Combine(_dataFolder, "files"), Uri.UnescapeDataString(name));
            if (name.Contains("..") || !File.Exists(file))
            {
                call.Status(404);
                return;
            }
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string type = ext == ".htm" || ext == ".html" ? "text/html; charset=utf-8" : "application/octet-stream";
            call.Bytes(File.ReadAllBytes(file), type);
        }

        /// <summary>
        /// The text of a data file with "{server}" replaced by this server's address, so the files
        /// can point at pages and packages served here; null when the file is missing.
        /// </summary>
        private string ReadData(string name)
        {
            string file = Path.Combine(_dataFolder, name);
            if (!File.Exists(file))
            {
                return null;
            }
            return File.ReadAllText(file, Encoding.UTF8).Replace("{server}", BaseUrl);
        }

        /// <summary>A data file loaded into its message class, or the class left empty when the file is missing.</summary>
        private T LoadData<T>(string name) where T : IXmlDocument, new()
        {
            T doc = new T();
            string xml = ReadData(name);
            if (xml != null)
            {
                doc.LoadXml(xml);
            }
            return doc;
        }

        /// <summary>A platform user's session, opened by logon or by asking for a validate code.</summary>
        private class Session
        {
            /// <summary>The account name, or null when nobody or the anonymous user is logged on.</summary>
            public string User;
            public bool LoggedOn;
            public string ValidateCode;
        }

        /// <summary>One request: its body, its session, and the ways to answer it.</summary>
        private class Call
        {
            private readonly PlatformServer _server;
            private readonly HttpListenerContext _context;
            private string _body;

            public Call(PlatformServer server, HttpListenerContext context)
            {
                _server = server;
                _context = context;
            }

            public HttpListenerRequest Request { get { return _context.Request; } }

            /// <summary>The posted XML, loaded into its message class.</summary>
            public T Read<T>() where T : IXmlDocument, new()
            {
                if (_body == null)
                {
                    using (StreamReader reader = new StreamReader(Request.InputStream, Encoding.UTF8))
                    {
                        _body = reader.ReadToEnd();
                    }
                }
                T doc = new T();
                doc.LoadXml(_body);
                return doc;
            }

            /// <summary>
            /// The session of the request's cookie; with create, a new one (and its cookie) when
            /// the request has none. Null otherwise.
            /// </summary>
            public Session Session(bool create)
            {
                Cookie cookie = Request.Cookies[SessionCookie];
                lock (_server._lock)
                {
                    Session session;
                    if (cookie != null && _server._sessions.TryGetValue(cookie.Value, out session))
                    {
                        return session;
                    }
                    if (!create)
                    {
                        return null;
                    }
                    string id = Guid.NewGuid().ToString("N");
                    session = new Session();
                    _server._sessions[id] = session;
                    Cookie sid = new Cookie(SessionCookie, id, "/");
                    _context.Response.SetCookie(sid);
                    return session;
                }
            }

            public void Reply(IXmlDocument doc)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Encoding = new UTF8Encoding(false);
                    using (XmlWriter writer = XmlWriter.Create(stream, settings))
                    {
                        doc.ToXmlDocument().Save(writer);
                    }
                    Bytes(stream.ToArray(), "text/xml; charset=utf-8");
                }
            }

            public void Html(string title, string text)
            {
                string html = string.Format("<html><head><title>{0}</title></head><body><h1>{0}</h1><p>{1}</p></body></html>",
                    WebUtility.HtmlEncode(title), WebUtility.HtmlEncode(text));
                Bytes(Encoding.UTF8.GetBytes(html), "text/html; charset=utf-8");
            }

            public void Redirect(string url)
            {
                _context.Response.Redirect(url);
            }

            public void Bytes(byte[] data, string contentType)
            {
                _context.Response.ContentType = contentType;
                _context.Response.ContentLength64 = data.Length;
                _context.Response.OutputStream.Write(data, 0, data.Length);
            }

            public void Status(int code)
            {
                _context.Response.StatusCode = code;
            }
        }
    }
}
