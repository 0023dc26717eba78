// Stands in for the program's update site (the web server RegiHelperSrc.UpdateLatestVersion asks):
// it answers GET <site>/index.jsp with the newest build number, here the one it is given. It listens
// on 127.0.0.1 only; point the setting RegiHelperSrc.UpdateSiteUri (registry value "UpdateSiteUri")
// at its Uri.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UpdateServer
{
    public class UpdateSiteServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;

        /// <summary>The build number served; may be changed while running.</summary>
        public string Version { get; set; }

        /// <summary>The site's address, e.g. http://127.0.0.1:18080 (without a trailing slash).</summary>
        public string Uri { get; private set; }

        /// <summary>Starts serving version on the port (0: a free one).</summary>
        public UpdateSiteServer(string version, int port = 0)
        {
            Version = version;
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Uri = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Uri + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                HttpListenerResponse response = context.Response;
                if (context.Request.Url.AbsolutePath.EndsWith("/index.jsp"))
                {
                    byte[] body = Encoding.UTF8.GetBytes(Version + "\r\n");
                    response.ContentType = "text/plain; charset=utf-8";
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                }
                else
                {
                    response.StatusCode = 404;
                }
                response.Close();
            }
        }

        public void Dispose()
        {
            try
            {
                listener.Stop();
                listener.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
