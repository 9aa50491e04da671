/*
 * View model for the main window. It binds the terminate command to shutting down the WPF
 * application and exposes commands held by the shared command proxy. Each construction replaces
 * the static Current with the newest instance.
 */
using ZalroRix.InkassoApp.Commands;
using ZalroRix.InkassoApp.ViewModels;
using System.Windows;
using System.Windows.Input;

namespace ZalroRix.InkassoApp
{
    public class MainWindowModel : ViewModelBase
    {
        public static MainWindowModel Current { get; private set; }

        public MainWindowModel(ZalroRix.InkassoDatabase.Interfaces.Sqlite.IInkassoSqliteDbRepository repo, ZalroRix.InkassoDatabase.Interfaces.IObjectConverter converter, ICommandProxy commandProxy) : base(repo, converter, commandProxy)
        {
            // The proxy is registered as a single instance, so this assignment sets the terminate
            // command for everyone who uses the proxy.
            CommandProxy.TerminateApplicationCommand = new RelayCommand(OnTerminate);

            Current = this;
        }

        public ICommand TerminateCommand => CommandProxy.TerminateApplicationCommand;
        public ICommand ReadPaymentFileCommand => CommandProxy.ReadPaymentFileCommand;

        void OnTerminate() => Application.Current.Shutdown();
    }
}
