using System;
using System.Diagnostics;
using ZalroRix.Shared.Core;

namespace ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions
{
    /// <summary>
    /// Object that keeps track of the amount, currency, and description of a
    /// transaction.
    /// </summary>
    public class StatementDescriptionDetail
    {
        /// <summary>
        /// Used to indicate the type of transaction
        /// </summary>
        public enum DetailType { Unknown=1, Booking=2, DetailText=3 }

        /// <summary>
        /// Amount to of the transaction
        /// </summary>
        public Amount amount = null;

        /// <summary>
        ///  Currency used in the transaction
        /// </summary>
        public string currency = null;

        /// <summary>
        /// Description of the transaction
        /// </summary>
        public string description = null;

        /// <summary>
        /// Indicates the type of transaction
        /// </summary>
        public DetailType detailType = DetailType.Unknown;

        /// <summary>
        /// Constructs a new StatementDescriptionDetail object initialized
        /// with the text of the statement description detail
        /// </summary>
        /// <param name="detailText">
        /// The text of the statement description detail
        /// </param>
        public StatementDescriptionDetail(string detailText)
        {
            // This constructor always yields a DetailText entry with amount and currency left
            // null.
            SetDetailText(detailText);
        }

        /// <summary>
        /// Constructs a new StatementDescriptionDetail object initialized
        /// with the amount, currency, and text of the statement description
        /// detail
        /// </summary>
        /// <param name="amount">
        /// Amount to of the transaction
        /// </param>
        /// <param name="currency">
        /// Currency used in the transaction
        /// </param>
        /// <param name="detailText">
        /// The text of the statement description detail
        /// </param>
        public StatementDescriptionDetail(Amount amount, string currency,
            string detailText)
        {
            SetBooking(amount, currency, detailText);
        }

        /// <summary>
        /// Constructs a new StatementDescriptionDetail object initialized
        /// with the type of tranaction description, the amount, the currency,
        /// and the description text.
        /// Note, when the detail type of a transaction description is not
        /// set, the function checks if a valid amount is given, and if it is
        /// it's assumed the transaction description detail is a booking, and
        /// otherwise is assumed to be description text.
        /// </summary>
        /// <param name="textDetailType">
        /// The detail type of the tranaction description
        /// </param>
        /// <param name="textAmount">
        /// The amount of the transaction
        /// </param>
        /// <param name="currency">
        /// The currency of the transaction
        /// </param>
        /// <param name="detailText">
        /// The text of the statement description detail
        /// </param>
        public StatementDescriptionDetail(string textDetailType, string textAmount,
            string currency, string detailText)
        {
            // A null or empty type text leaves detailType at its initial Unknown, which sends it
            // to the default branch below.
            if (!string.IsNullOrEmpty(textDetailType))
            {
                try
                {
                    // Enum.Parse accepts either a member name such as "Booking" or a numeric
                    // string such as "2". A numeric string that matches no member, such as "7", is
                    // accepted without an exception and reaches the default branch.
                    detailType = (DetailType)Enum.Parse(typeof(DetailType), textDetailType);
                }
                catch (Exception e)
                {
                    // An unparsable type is logged rather than thrown, so bad input degrades to
                    // the amount-based guess in the default branch.
                    detailType = DetailType.Unknown;
                    Trace.Write(e.Message + "\n",
                        string.Format("Error trying to convert \"{0}\" to enum DetailType",
                        textDetailType));
                }
            }

            switch (detailType)
            {
                case DetailType.Booking:
                    // Even an explicit Booking type becomes DetailText when the amount text is
                    // null or empty; see SetBooking(string, ...).
                    SetBooking(textAmount, currency, detailText);
                    break;
                case DetailType.DetailText:
                    SetDetailText(detailText);
                    break;
                default:
                    // With an unknown type, the presence of amount text alone decides between a
                    // booking and plain detail text.
                    if (!string.IsNullOrEmpty(textAmount) && !string.IsNullOrEmpty(textAmount))
                        SetBooking(textAmount, currency, detailText);
                    else
                        SetDetailText(detailText);
                    break;
            }
        }

        /// <summary>
        /// Sets the amount, currency, and description embedded in the
        /// statement description detail
        /// </summary>
        /// <param name="textAmount">
        /// The amount of the transaction
        /// </param>
        /// <param name="currency">
        /// The currency of the transaction
        /// </param>
        /// <param name="detailText">
        /// The text of the statement description detail
        /// </param>
        private void SetBooking(string textAmount, string currency, string detailText)
        {
            // Without an amount text the entry falls back to DetailText, and the currency passed
            // in is discarded.
            if (!string.IsNullOrEmpty(textAmount) && !string.IsNullOrEmpty(textAmount))
            {
                // Whether malformed amount text throws depends on Amount; no exception is caught
                // here, so any failure reaches the caller.
                Amount amount = new Amount(textAmount);
                SetBooking(amount, currency, detailText);
            }
            else
                SetDetailText(detailText);
        }

        /// <summary>
        /// Sets the amount, currency, and description embedded in the
        /// statement description detail
        /// </summary>
        /// <param name="amount">
        /// Amount of the transaction
        /// </param>
        /// <param name="currency">
        /// Currency used in the transaction
        /// </param>
        /// <param name="description">
        /// The text of the statement description detail
        /// </param>
        private void SetBooking(Amount amount, string currency, string description)
        {
            // Every path that sets values also sets detailType, so after construction it is never
            // Unknown.
            this.detailType = DetailType.Booking;
            this.amount = amount;
            this.currency = currency;
            this.description = description;
        }

        /// <summary>
        /// Sets the description embedded in the statement description detail
        /// </summary>
        /// <param name="description">
        /// The text of the statement description detail
        /// </param>
        private void SetDetailText(string description)
        {
            // The amount and currency fields are not cleared here; in this class they are only
            // ever assigned by SetBooking.
            this.detailType = DetailType.DetailText;
            this.description = description;
        }
    }
}
