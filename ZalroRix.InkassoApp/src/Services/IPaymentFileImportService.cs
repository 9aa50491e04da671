/*
 * Contract for an import that receives the command proxy and asynchronously yields a bool.
 */
using ZalroRix.InkassoApp.Commands;
using System.Threading.Tasks;

namespace ZalroRix.InkassoApp.Services
{
    public interface IPaymentFileImportService
    {
        Task<bool> Import( ICommandProxy commandProxy );
    }
}
