/*
 * Holds mandate data: the identification, the signature date and electronic signature, an
 * amendment flag and amendment details, the first and final collection dates, and the frequency.
 * Clone copies the strings and nullable values directly. It deep-copies the amendment details
 * through their own Clone and leaves them null when they are absent.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class MandateReleatedInformation
    {
        public string MandateIdentification { get; set; }
        public DateTime? DateOfSignature { get; set; }
        public bool? AmendmentIndicator { get; set; }
        public AmendmentInformationDetails AmendmentInformationDetails { get; set; }
        public string ElectronicSignature { get; set; }
        public DateTime? FirstCollectionDate { get; set; }
        public DateTime? FinalCollectionDate { get; set; }
        public string Frequency { get; set; }

        public MandateReleatedInformation Clone()
        {
            var result = new MandateReleatedInformation();
            result.MandateIdentification = MandateIdentification;
            result.DateOfSignature = DateOfSignature;
            // AmendmentIndicator and AmendmentInformationDetails are copied independently; nothing
            // here checks that the details are present only when the indicator is true.
            result.AmendmentIndicator = AmendmentIndicator;

            if (AmendmentInformationDetails != null)
            {
                result.AmendmentInformationDetails = AmendmentInformationDetails.Clone();
            }

            result.ElectronicSignature = ElectronicSignature;
            result.FirstCollectionDate = FirstCollectionDate;
            result.FinalCollectionDate = FinalCollectionDate;
            result.Frequency = Frequency;
            return result;
        }
    }
}
