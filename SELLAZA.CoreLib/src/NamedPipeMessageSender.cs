using System.IO;
using System.IO.Pipes;

namespace SELLAZA.CoreLib
{
    public class NamedPipeMessageSender : INamedPipeMessageSender
    {
        private const int ConnectTimeoutMilliseconds = 1000;

        private readonly string pipeName;

        public NamedPipeMessageSender(string pipeName)
        {
            this.pipeName = pipeName;
        }

        /// <summary>
        /// Throws a TimeoutException when no receiver takes the message within a second.
        /// </summary>
        public void Send(string message)
        {
            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.Out))
            {
                pipe.Connect(ConnectTimeoutMilliseconds);
                using (StreamWriter writer = new StreamWriter(pipe))
                    writer.Write(message);
            }
        }
    }
}
