/*
 * Sets up an HIA order: with a configuration, CreateXml builds key data from the encryption and
 * authentication keys, sends it zlib-compressed as OrderData in an unsecured request, and writes
 * an OrderID only under H003.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Order
{
    public class OrderTypeHiaData : OrderTypeBaseData
    {
 
	    public OrderTypeHiaData(IValnerelLogManager logger, LogType logType, IHelperManager specificPlatform, string hostId, string partnerId, string userId, ClientConfiguration config, string ebicsVersion)
            : base(logger, logType, specificPlatform, ebicsVersion)
        {
            this.hostId = hostId;
            this.PartnerId = partnerId;
            this.UserId = userId;
            this.Config = config;

            this.orderdetailsOrderType = "HIA";
            
            this.useXmldsigReference = false;
            this.useNonce = false;

            this.sendPubKeys = true;
            this.useOrderId = true;

            this.orderdetailsOrderAttribute = "DZNNN";

            this.rootElementName = "ebicsUnsecuredRequest";
        }

    }
}
