/*
 * Defines the visitor contract that a data contract's Accept dispatches to, one visitor per
 * element type.
 */
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    public interface IValnerelDataContractVisitor<T> : IDataContractBaseVisitor where T : DataContractBase
    {
        void Visit(T element);
    }
}
