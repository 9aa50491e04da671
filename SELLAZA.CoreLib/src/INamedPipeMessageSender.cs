namespace SELLAZA.CoreLib
{
    /// <summary>
    /// Sends a text message through a named pipe to the process that receives on it.
    /// </summary>
    public interface INamedPipeMessageSender
    {
        void Send(string message);
    }
}
