/*
 * Sets up an HPB order sent as an ebicsNoPubKeyDigestsRequest. Its body is empty because no keys,
 * receipt, signature or upload data are set. The nonce is created once per instance, so repeated
 * CreateXml calls reuse it, each with a new timestamp.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Order

{
    public class OrderTypeHpbData: OrderTypeBaseData
    {
        public OrderTypeHpbData(IValnerelLogManager logger, LogType logType, IHelperManager specificPlatform, string hostId, string partnerId, string userId, ClientConfiguration config, string ebicsVersion)
            : base(logger, logType, specificPlatform, ebicsVersion)
        {
            this.hostId = hostId;
            this.PartnerId = partnerId;
            this.UserId = userId;
            this.Config = config;

            this.orderdetailsOrderType = "HPB";

            this.useXmldsigReference = true;
            this.useNonce = true;
            
            CreateNonce(out nonce);
            
            this.sendPubKeys = false;
            this.useOrderId = false;

            this.orderdetailsOrderAttribute = "DZHNN";

            this.rootElementName="ebicsNoPubKeyDigestsRequest";

            this.useStandardOrderParams = false;
        }
    }
}
