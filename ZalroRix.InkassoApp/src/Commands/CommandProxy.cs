/*
 * Holds the application's shared commands behind one interface. Only the payment-file command is
 * built here, and it wraps an async call to the import service. The three settable commands stay
 * null until something assigns them.
 */
using ZalroRix.InkassoApp.Services;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ZalroRix.InkassoApp.Commands
{
    public interface ICommandProxy
    {
        ICommand ReadPaymentFileCommand { get; }

        ICommand ReloadCreatedLsvOrderListViewCommand { get; set; }

        ICommand ReloadPendingOrderListViewCommand { get; set; }

        ICommand TerminateApplicationCommand { get; set; }
    }

    public class CommandProxy : ICommandProxy
    {
        private readonly IPaymentFileImportService _paymentFileImportService;

        public CommandProxy(IPaymentFileImportService paymentFileImportService)
        {
            _paymentFileImportService = paymentFileImportService;
            ReadPaymentFileCommand = new AsyncRelayCommand( ImportPaymentFile );
        }

        public ICommand ReloadPendingOrderListViewCommand { get; set; }

        public ICommand ReloadCreatedLsvOrderListViewCommand { get; set; }

        public ICommand TerminateApplicationCommand { get; set; }

        public ICommand ReadPaymentFileCommand { get; private set; }

        private async Task ImportPaymentFile()
        {
            // Passing the proxy itself gives the import service access to the reload and terminate
            // commands assigned to it; the bool result of Import is discarded here.
            await _paymentFileImportService.Import( this );
        }
    }
}
