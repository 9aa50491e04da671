/*
 * Extends the pending order row with a creation date, a payment date and a paid amount, each
 * raising a change notification only when its value differs. Status is derived from these and the
 * inherited Amount and DueDate, so the view can show a payment state without storing one.
 */
using ZalroRix.InkassoApp.Enums;
using System;
using System.Linq;

namespace ZalroRix.InkassoApp.ViewModelDtos
{
    public class CreatedLsvOrderViewModelDto : PendingLsvOrderViewModelDto
    {
        private DateTime? _lsvCreationDate;
        private DateTime? _paid;
        private decimal? _amountPaid;

        public DateTime? LsvCreationDate
        {
            get
            {
                return _lsvCreationDate;
            }
            set
            {
                if (_lsvCreationDate != value)
                {
                    _lsvCreationDate = value;
                    NotifyPropertyChanged(nameof(LsvCreationDate));
                }
            }
        }

        public DateTime? Paid
        {
            get
            {
                return _paid;
            }
            set
            {
                if (_paid != value)
                {
                    _paid = value;
                    NotifyPropertyChanged(nameof(Paid));
                }
            }
        }

        public decimal? AmountPaid
        {
            get
            {
                return _amountPaid;
            }
            set
            {
                if (_amountPaid != value)
                {
                    _amountPaid = value;
                    NotifyPropertyChanged(nameof(AmountPaid));
                }
            }
        }

        public LSVStatus Status
        {
            get
            {
                // Paid and PartiallyPaid both need a payment date and a paid amount. Example with
                // Amount 100: AmountPaid 100 or 120 gives Paid, and 40 gives PartiallyPaid.
                // AmountPaid 0 falls through to the date check even when a payment date is set.
                if (Paid.HasValue)
                {
                    if (AmountPaid.HasValue)
                    {
                        if (AmountPaid.Value >= Amount)
                        {
                            return LSVStatus.Paid;
                        }

                        if (AmountPaid.Value > 0.0m && AmountPaid.Value < Amount)
                        {
                            return LSVStatus.PartiallyPaid;
                        }
                    }
                }

                // note that DueDate may be retrieved from sqlite string, the time part may not be 0:00:00
                if (DueDate < DateTime.Now.Date)
                {
                    return LSVStatus.Overdue;
                }

                return LSVStatus.Pending;
            }

            set
            {
                // dummy setter to enable XAML binding, when there is only getter
            }
        }
    }
}
