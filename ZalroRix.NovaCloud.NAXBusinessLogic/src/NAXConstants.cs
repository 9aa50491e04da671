/*
 * Exposes the inherited database constants through a business-logic class with an empty
 * constructor.
 */
namespace ZalroRix.NovaCloud.NAXBusinessLogic
{
    public class NAXConstants : NAXDatabase.NAXDatabaseConstants
    {
        public NAXConstants()
        {
        }
    }
}
