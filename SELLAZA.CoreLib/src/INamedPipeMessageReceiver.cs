using System;

namespace SELLAZA.CoreLib
{
    /// <summary>
    /// Receives text messages that other processes send through a named pipe.
    /// </summary>
    public interface INamedPipeMessageReceiver
    {
        bool IsStarted { get; }

        /// <summary>
        /// Starts listening; each message is handed to onMessage on the receiver's thread.
        /// </summary>
        void Start(Action<string> onMessage);
    }
}
