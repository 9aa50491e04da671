/*
 * One kind of batch log item, executed against a contract detail with a boolean outcome.
 */
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet
{
    public interface IBatchLogItemType
    {
        Task<bool> Execute(ContractDetailDTO contractDetailDto, BatchLogItemDTO item);
    }
}
