/*
 * Abstract base for the results of a communication exchange. On top of the inherited Id, it holds
 * technical and business codes with their texts, an optional HTTP status code, and free-form error
 * details. Setters notify under the nameof property name only when the value changes. Derived
 * types supply Clone, and the virtual CopyTo copies the shared members so overrides can add their
 * own.
 */
using Sellaza.Welletro.Common.DataContracts;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    /// <summary>
    /// KnownType and XmlInclude let the data-contract and XML serializers handle an
    /// EbicsCommResultDTO wherever a CommResultDTO is declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(EbicsCommResultDTO))]
    [XmlInclude(typeof(EbicsCommResultDTO))]

    public abstract class CommResultDTO : IdDTO
    {
        private string technicalCode;
        /// <summary>
        /// StringLength caps the code at 6 characters only for validation through data annotations;
        /// the setter itself accepts longer values.
        /// </summary>
        [DataMember]
        [StringLength(6)]
        public string TechnicalCode
        {
            get { return technicalCode; }
            set
            {
                if (value == technicalCode)
                    return;

                technicalCode = value;
                NotifyPropertyChanged(nameof(TechnicalCode));
            }
        }

        private string technicalText;
        [DataMember]
        [StringLength(512)]
        public string TechnicalText
        {
            get { return technicalText; }
            set
            {
                if (value == technicalText)
                    return;

                technicalText = value;
                NotifyPropertyChanged(nameof(TechnicalText));
            }
        }

        private string businessCode;
        [DataMember]
        [StringLength(6)]
        public string BusinesCode
        {
            get { return businessCode; }
            set
            {
                if (value == businessCode)
                    return;

                businessCode = value;
                NotifyPropertyChanged(nameof(BusinesCode));
            }
        }

        private string businessText;
        [DataMember]
        [StringLength(512)]
        public string BusinesText
        {
            get { return businessText; }
            set
            {
                if (value == businessText)
                    return;

                businessText = value;
                NotifyPropertyChanged(nameof(BusinesText));
            }
        }

        private int? httpStatusCode;
        [DataMember]
        public int? HttpStatusCode
        {
            get { return httpStatusCode; }
            set
            {
                // The lifted comparison treats null as distinct from every number, so moving
                // between null and a status code notifies.
                if (value == httpStatusCode)
                    return;

                httpStatusCode = value;
                NotifyPropertyChanged(nameof(HttpStatusCode));
            }
        }

        private string errorDetails;
        [DataMember]
        public string ErrorDetails
        {
            get { return errorDetails; }
            set
            {
                if (value == errorDetails)
                    return;

                errorDetails = value;
                NotifyPropertyChanged(nameof(ErrorDetails));
            }
        }

        public abstract CommResultDTO Clone();

        /// <summary>
        /// Copies Id and the six members through the target's setters; an override that skips this
        /// base call leaves these members uncopied.
        /// </summary>
        public virtual void CopyTo(CommResultDTO tgt)
        {
            tgt.Id = Id;
            tgt.ErrorDetails = ErrorDetails;
            tgt.HttpStatusCode = HttpStatusCode;
            tgt.BusinesCode = BusinesCode;
            tgt.BusinesText = BusinesText;
            tgt.TechnicalCode = TechnicalCode;
            tgt.TechnicalText = TechnicalText;
        }
    }
}
