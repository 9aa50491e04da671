/*
 * Bindable row for one pending order. Each property is backed by a private field, and its setter
 * calls NotifyPropertyChanged with the property name only when the new value differs. Assigning
 * the same value again therefore does not cause a UI refresh. PendingLsvOrderListViewModel fills
 * these rows through its converter. CreatedLsvOrderViewModelDto builds on them and reads DueDate
 * and Amount to work out its Status.
 */
using ZalroRix.InkassoDatabase.Enums;
using System;

namespace ZalroRix.InkassoApp.ViewModelDtos
{
    public class PendingLsvOrderViewModelDto : ViewModelDtoBase
    {
        private int _orderNumber;
        private LSVMethod _lsvMethod;
        private DateTime _dueDate;
        private string _currency;
        private decimal _amount;
        private string _payer;
        private string _iban;
        private string _bcNummber;
        private string _message1;
        private string _additionalText;
        /// <summary>
        /// Starts as Guid.Empty, unlike LsvOrderModelDto, which generates an Id.
        /// OnDeleteSelectedItems deletes orders by this value.
        /// </summary>
        private Guid _id;

        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                // Guid comparison is by value, so assigning an equal Guid does not notify.
                if (_id != value)
                {
                    _id = value;
                    NotifyPropertyChanged(nameof(Id));
                }
            }
        }

        public int OrderNumber
        {
            get
            {
                return _orderNumber;
            }
            set
            {
                if (_orderNumber != value)
                {
                    _orderNumber = value;
                    NotifyPropertyChanged(nameof(OrderNumber));
                }
            }
        }
        public LSVMethod LsvMethod
        {
            get
            {
                return _lsvMethod;
            }
            set
            {
                if (_lsvMethod != value)
                {
                    _lsvMethod = value;
                    NotifyPropertyChanged(nameof(LsvMethod)); 
                }
            }
        }

        /// <summary>
        /// CreatedLsvOrderViewModelDto.Status compares this value with today's date.
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                return _dueDate;
            }
            set
            {
                // DateTime equality compares ticks, so the same day with a different time part
                // counts as a change and notifies.
                if (_dueDate != value)
                {
                    _dueDate = value;
                    NotifyPropertyChanged(nameof(DueDate)); 
                }
            }
        }

        public string Currency
        {
            get
            {
                return _currency;
            }
            set
            {
                // String inequality compares by value, not reference. Null and an empty string
                // differ, so switching between them notifies.
                if (_currency != value)
                {
                    _currency = value;
                    NotifyPropertyChanged(nameof(Currency));
                }
            }
        }

        /// <summary>
        /// Amount feeds the paid and partially paid thresholds in
        /// CreatedLsvOrderViewModelDto.Status.
        /// </summary>
        public decimal Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                // Decimal equality ignores scale, so changing 1.0m to 1.00m is not a change and
                // raises no notification.
                if (_amount != value)
                {
                    _amount = value;
                    NotifyPropertyChanged(nameof(Amount));
                }
            }
        }

        /// <summary>
        /// A single display string, unlike the separate holder name and address fields in
        /// LsvOrderModelDto.
        /// </summary>
        public string Payer
        {
            get
            {
                return _payer;
            }

            set
            {
                if (_payer != value)
                {
                    _payer = value;
                    NotifyPropertyChanged(nameof(Payer));
                }
            }
        }

        public string Iban
        {
            get
            {
                return _iban;
            }
            set
            {
                if (_iban != value)
                {
                    _iban = value;
                    NotifyPropertyChanged(nameof(Iban));
                }
            }
        }

        public string BcNummber
        {
            get
            {
                return _bcNummber;
            }
            set
            {
                if (_bcNummber != value)
                {
                    _bcNummber = value;
                    NotifyPropertyChanged(nameof(BcNummber));
                }
            }
        }

        public string Message1
        {
            get
            {
                return _message1;
            }
            set
            {
                if (_message1 != value)
                {
                    _message1 = value;
                    NotifyPropertyChanged(nameof(Message1));
                }
            }
        }

        public string AdditionalText
        {
            get
            {
                return _additionalText;
            }
            set
            {
                if (_additionalText != value)
                {
                    _additionalText = value;
                    NotifyPropertyChanged(nameof(AdditionalText));
                }
            }
        }
    }
}
