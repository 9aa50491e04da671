using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace SELLAZA.CoreLib
{
    /// <summary>
    /// Listens on the named pipe on a background thread, one message per connection, until the message
    /// StopMessage arrives.
    /// </summary>
    public class NamedPipeMessageReceiver : INamedPipeMessageReceiver
    {
        public const string StopMessage = "StopNamedPipeMessageReceiver";

        private readonly string pipeName;

        public NamedPipeMessageReceiver(string pipeName)
        {
            this.pipeName = pipeName;
        }

        public bool IsStarted { get; private set; }

        public void Start(Action<string> onMessage)
        {
            IsStarted = true;
            new Thread(() => Receive(onMessage)) { IsBackground = true, Name = pipeName }.Start();
        }

        private void Receive(Action<string> onMessage)
        {
            try
            {
                while (true)
                {
                    string message;
                    using (NamedPipeServerStream pipe = new NamedPipeServerStream(pipeName, PipeDirection.In))
                    {
                        pipe.WaitForConnection();
                        using (StreamReader reader = new StreamReader(pipe))
                            message = reader.ReadToEnd();
                    }
                    if (message == StopMessage)
                        break;
                    onMessage(message);
                }
            }
            finally
            {
                IsStarted = false;
            }
        }
    }
}
