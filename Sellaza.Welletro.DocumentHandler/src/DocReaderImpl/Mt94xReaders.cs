/*
 * Two readers share Mt94xReader and differ only in where each parsed AccountStatement is sent and
 * how movement booking dates are set. Mt940 statements go to Statement and Mt942 statements to
 * AccountReport. Both skip a null callback and wrap callback exceptions in CallbackException, so
 * consumer failures are kept apart from parse errors.
 */
using Sellaza.Welletro.DocumentHandler.DataContracts;
using System;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.Statements;
using Sellaza.Welletro.Portable.FormatHandler;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    #region Mt940
    internal class Mt940Reader : Mt94xReader
    {
        public Mt940Reader(IStatementCallbacks cb) : base(cb, "Mt940")
        {
        }

        protected override void ElementCallback(AccountStatement elem, byte[] data)
        {
            if (callbacks != null)
            {
                try
                {
                    callbacks.Statement(elem, data);
                }
                catch (Exception ex2)
                {
                    throw new CallbackException(ex2);
                }
            }
        }

        protected override void FixBookingDate(Movement mov)
        {
            // An Mt940 movement is marked as booked, with its booking date taken from its value
            // date.
            mov.BookingDate = mov.ValueDate;
            mov.State = Movement.MovementState.Booked;
        }
    }
    #endregion

    #region Mt942
    internal class Mt942Reader : Mt94xReader
    {
        public Mt942Reader(IStatementCallbacks cb) : base(cb, "Mt942")
        {
        }

        protected override void ElementCallback(AccountStatement elem, byte[] data)
        {
            if (callbacks != null)
            {
                try
                {
                    callbacks.AccountReport(elem, data);
                }
                catch (Exception ex2)
                {
                    throw new CallbackException(ex2);
                }
            }
        }

        protected override void FixBookingDate(Movement mov)
        {
            // An Mt942 movement stays pending, with no booking date.
            mov.BookingDate = null;
            mov.State = Movement.MovementState.Pending;
        }
    }
    #endregion
}
