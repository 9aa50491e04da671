namespace ZalroRix.NovaCloud.NAXGUI.Interfaces
{
    /// <summary>
    /// Interface, that must be implemented by all commands
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// Execute the command
        /// </summary>
        void Execute();
    }
}
