// Stands in for the program's update site (the web server RegiHelperSrc.UpdateLatestVersion asks):
// it answers GET <site>/index.jsp with the newest build number, here the one it is given. It listens
// on 127.0.0.1 only; point the setting RegiHelperSrc.UpdateSiteUri (registry value "UpdateSiteUri")
// at http://127.0.0.1:<port>.
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace UpdateServer
{
    public class UpdateSiteServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        /// <summary>The build number served.</summary>
        private readonly string version;

        /// <summary>Starts serving version on the port.</summary>
        public UpdateSiteServer(string version, int port)
        {
            this.version = version;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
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
                    byte[] body = Encoding.UTF8.GetBytes(version + "\r\n");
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
