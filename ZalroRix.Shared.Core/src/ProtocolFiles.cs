namespace ZalroRix.Shared.Core
{
    public static class ProtocolFiles
    {
        /// <summary>
        /// The payment kinds as the payment and protocol lists name them, each with the stored
        /// Constants.PaymentType value it stands for. ESR to ESFIleWithData are the first six
        /// values, which the lists use as their picture index.
        /// </summary>
        public enum WelleTroType
        {
            ESR = Constants.PaymentType.ESR,
            BVR = Constants.PaymentType.ESR,
            ESData = Constants.PaymentType.ES,
            BANK = Constants.PaymentType.ES,
            InternationalPayment = Constants.PaymentType.FW,
            ESFIleWithData = Constants.PaymentType.BC,
            TM = Constants.PaymentType.PCA,
            SEPA = Constants.PaymentType.PGI,
            InternVesrIBANPayment = Constants.PaymentType.BGI,
            DDSLV = Constants.PaymentType.GIP,
            Postmandat = Constants.PaymentType.ZA,
            WIft = Constants.PaymentType.WIRESR,
            SEPADDSDD = Constants.PaymentType.WIRDIR,
            AccountTransfer = Constants.PaymentType.IU,
        }
    }
}
