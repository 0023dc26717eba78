using System;
using System.Net;

namespace ValdeFen
{
    /// <summary>A WebClient whose requests give up after the given number of milliseconds.</summary>
    public class MyWebClient : WebClient
    {
        private readonly int timeoutMs;

        public MyWebClient(int timeoutMs)
        {
            this.timeoutMs = timeoutMs;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            request.Timeout = timeoutMs;
            return request;
        }
    }
}
