/*
 * Sets up an INI order: CreateXml sends the A005 signature key data, from Config.KeysIni or from
 * freshly generated keys when config is null, zlib-compressed in an unsecured request. Without a
 * configuration, the OrderID is "AAAA" under H003.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Order
{

    internal class OrderTypeIniData : OrderTypeBaseData
    {

        public OrderTypeIniData(IValnerelLogManager logger, LogType logType, IHelperManager specificPlatform, string hostId, string partnerId, string userId, ClientConfiguration config, string ebicsVersion)
            : base(logger, logType, specificPlatform, ebicsVersion)
        {

            this.hostId = hostId;
            this.PartnerId = partnerId;
            this.UserId = userId;
            this.Config = config;

            this.orderdetailsOrderType = "INI";

            this.useXmldsigReference = false;
            this.useNonce = false;

            this.sendPubKeys = true;
            this.useOrderId = true;

            this.orderdetailsOrderAttribute = "DZNNN";

            this.rootElementName = "ebicsUnsecuredRequest";
        }
    }
}
