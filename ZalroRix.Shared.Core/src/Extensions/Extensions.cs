/*
 * DeepCopy clones any value through a Json.NET round trip. The payment-type extensions all funnel
 * into one private mapper. That mapper folds ClientOrder, QrDomestic and QrForeign onto QrDomestic
 * and passes every other code through unchanged.
 */
using Newtonsoft.Json;

namespace ZalroRix.Shared.Core.Extensions
{
    public static class HelperExtensions
    {
        public static T DeepCopy<T>(this T self)
        {
            // The copy only carries what Json.NET writes out and can set back; members it skips
            // come back at their defaults.
            var serialized = JsonConvert.SerializeObject(self);
            return JsonConvert.DeserializeObject<T>(serialized);
        }
    }

    public static class PaymentTypeExtensions
    {
        public static int ToIconIndex(this Constants.PaymentType paymentType)
        {
            return ((int)paymentType).MapQRPaymentTypeToDomesticPaymentType();
        }

        public static int? ToIconIndex(this int? paymentType)
        {
            if (paymentType.HasValue)
            {
                return paymentType.Value.MapQRPaymentTypeToDomesticPaymentType();
            }
            // A null input is returned as null, with no mapping.
            return paymentType;
        }

        public static int ToIconIndex(this int paymentType)
        {
            return paymentType.MapQRPaymentTypeToDomesticPaymentType();
        }

        public static Constants.PaymentType ToPaymentRecordPaymentType(this Constants.PaymentType paymentType)
        {
            return (Constants.PaymentType) ((int) paymentType).MapQRPaymentTypeToDomesticPaymentType();
        }

        private static int MapQRPaymentTypeToDomesticPaymentType(this int paymentType)
        {
            // For example, QrForeign yields the QrDomestic code, while any code outside these
            // three is returned as given.
            if (paymentType == (int)Constants.PaymentType.ClientOrder ||
                paymentType == (int)Constants.PaymentType.QrDomestic ||
                paymentType == (int)Constants.PaymentType.QrForeign)
                return (int)Constants.PaymentType.QrDomestic;
            return paymentType;
        }
    }
}
