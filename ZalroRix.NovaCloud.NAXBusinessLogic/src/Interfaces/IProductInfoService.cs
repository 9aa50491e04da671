/*
 * Contract that returns a ProductInformation object.
 */
using ZalroRix.Shared.DAL.DalWelletro;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface IProductInfoService
    {
        ProductInformation Get();
    }
}
