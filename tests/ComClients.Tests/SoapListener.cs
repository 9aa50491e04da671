using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace ComClients.Tests
{
    /// <summary>
    /// Stands in for the service on 127.0.0.1: takes one request, keeps its body and answers with the given envelope.
    /// </summary>
    internal sealed class SoapListener : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Task<string> request;

        public SoapListener(string responseBody, string contentType = "text/xml; charset=utf-8")
        {
            // Port 0 lets the OS pick a free port; it is released before HttpListener binds it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/service/";
            listener.Prefixes.Add(Url);
            listener.Start();
            // Only one request is answered; a second call would get no reply.
            request = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                byte[] answer = Encoding.UTF8.GetBytes(responseBody);
                context.Response.ContentType = contentType;
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
                return body;
            });
        }

        public string Url { get; }

        /// <summary>
        /// Waits up to 10 seconds; null if no request arrived.
        /// </summary>
        public string RequestBody => request.Wait(TimeSpan.FromSeconds(10)) ? request.Result : null;

        /// <summary>
        /// Closing the listener makes a still pending GetContext throw inside the task.
        /// </summary>
        public void Dispose() => listener.Close();
    }
}
