using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace ClientApp.Tests
{
    /// <summary>
    /// Answers the client's HTTP calls on the local address the test App.config names as the
    /// intermediate server. The answer for a request is chosen by method and path.
    /// </summary>
    public sealed class IntermediateServerFake : IDisposable
    {
        /// <summary>
        /// Fixed port; only one instance can listen at a time, so each test disposes its fake
        /// before the next one starts.
        /// </summary>
        public const string Address = "http://127.0.0.1:47621";

        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<string, string, Tuple<int, string>> _answer;
        private readonly Thread _thread;

        public IntermediateServerFake(Func<string, string, Tuple<int, string>> answer)
        {
            _answer = answer;
            _listener.Prefixes.Add(Address + "/");
            _listener.Start();
            // A background thread, so a fake left running does not keep the test process alive.
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        /// <summary>
        /// "METHOD path?query" of each request with its body and X-AUTH-TOKEN header.
        /// </summary>
        public List<Tuple<string, string, string>> Requests { get; } = new List<Tuple<string, string, string>>();

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Stop and Close in Dispose make the blocking GetContext throw, which ends the
                    // loop.
                    context = _listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                string body;
                // The body is read before answering so the answer callback can inspect it.
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                string request = context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery;
                // Requests are added on this thread while the test thread reads the list.
                lock (Requests)
                    Requests.Add(Tuple.Create(request, body, context.Request.Headers["X-AUTH-TOKEN"]));
                // A null answer means 200 with the body "ok".
                var answer = _answer(request, body) ?? Tuple.Create(200, "ok");
                var bytes = Encoding.UTF8.GetBytes(answer.Item2);
                context.Response.StatusCode = answer.Item1;
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
