namespace ZalroRix.PaymentComponents.PCPayments.ch.c_channel.dom_001.it1.currency
{
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;

    /// <summary>
    /// SOAP client of the currency update web service, written from its caller
    /// (CurrencyContainer.GetRate): the rate of one currency. The caller sets the Url (InfoUrl
    /// "CurrencyUpdateWebservice_Prod").
    /// </summary>
    [WebServiceBinding(Name = "CurrencyUpdateServiceSoap", Namespace = "http://tempuri.org/")]
    public class CurrencyUpdateService : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://tempuri.org/GetCurrencyRate", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public decimal GetCurrencyRate(string rateName)
        {
            return (decimal)Invoke("GetCurrencyRate", new object[] { rateName })[0];
        }
    }
}
