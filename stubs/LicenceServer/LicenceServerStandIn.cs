// Stand-in for the licence (serial activation) server that CAuthServer.ConnectAuthSvr asks:
// GET /serial_<mode>1.jsp?ser=..&mac=..&dummy=.. (or /api_pen/serial_L2.jsp on the TSO domain)
// over HTTP/1.1 on port 80. It listens on 127.0.0.1 only and ALWAYS refuses: every request is
// answered with the server's "serial not valid" error, ErrorCode[1404], which CAuthServer reads
// and wndConfig shows. It issues no code for any serial.
// A run points the program at it on this machine by resolving the server's host name
// (serial.example, or the TSO domain, e.g. cloud.example) to 127.0.0.1 in the hosts file and
// starting it, e.g. from PowerShell:
//   Add-Type -Path Stubs.dll; $s = New-Object LicenceServer.LicenceServerStandIn 80
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LicenceServer
{
    public sealed class LicenceServerStandIn : IDisposable
    {
        /// <summary>The refusal every request gets.</summary>
        public const string REFUSAL = "ErrorCode[1404]";

        private readonly TcpListener listener;
        private readonly Thread thread;

        public LicenceServerStandIn(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    try
                    {
                        NetworkStream stream = client.GetStream();
                        ReadHeaders(stream);
                        string reply = "HTTP/1.1 200 OK\r\nContent-Type: text/html\r\nContent-Length: " + REFUSAL.Length
                            + "\r\nConnection: close\r\n\r\n" + REFUSAL;
                        byte[] bytes = Encoding.ASCII.GetBytes(reply);
                        stream.Write(bytes, 0, bytes.Length);
                    }
                    catch (System.IO.IOException)
                    {
                        // The client went away; wait for the next one.
                    }
                }
            }
            catch (SocketException)
            {
                // Stopped.
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        private static string ReadHeaders(NetworkStream stream)
        {
            StringBuilder sb = new StringBuilder();
            byte[] buffer = new byte[1024];
            while (sb.ToString().IndexOf("\r\n\r\n") < 0)
            {
                int n = stream.Read(buffer, 0, buffer.Length);
                if (n <= 0)
                    break;
                sb.Append(Encoding.ASCII.GetString(buffer, 0, n));
            }
            return sb.ToString();
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
