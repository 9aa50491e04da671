using System;
using System.Collections;
using Xunit;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.Tests;
using ZalroRix.Shared.PayMaker32Interface;

namespace ZalroRix.Shared.FinancialBusinessFunctions.Tests
{
    /// <summary>
    /// PayMaker32Interface's WinPay payment import: the records its reader hands on, made here, and the native reader it
    /// needs, which is not on this machine.
    /// </summary>
    public class PayMaker32Tests : IDisposable
    {
        private readonly TestDatabases databases = new TestDatabases();

        public void Dispose() => databases.Dispose();

        [Fact]
        public void WinPay_payment_records_find_or_create_their_payment_lists()
        {
            var import = new WinPayPaymentImport(databases.Folder);
            var lists = new Hashtable();

            Guid salaries = import.VerifyPaymentList(lists, new Hashtable { { "LISTE", "Löhne Dezember" } });
            Assert.NotEqual(Guid.Empty, salaries);
            Assert.Equal(salaries, PaymentList.GetIdFromName("Löhne Dezember"));
            Assert.Equal(salaries, import.VerifyPaymentList(lists, new Hashtable { { "LISTE", "Löhne Dezember" } }));

            // a record without list goes to the migration's default list
            Guid fallback = import.VerifyPaymentList(lists, new Hashtable { { "LISTE", "" } });
            Assert.NotEqual(salaries, fallback);
            Assert.Equal(fallback, PaymentList.GetIdFromName("Auswahl ZalroRix Migration"));
        }

        [Fact]
        public void WinPay_debit_accounts_are_found_in_transfer_format_or_handed_to_the_add_account_handler()
        {
            Guid accountId = Guid.NewGuid();
            var accounts = new Hashtable { { ImportTests.Iban1, accountId } };
            var import = new WinPayPaymentImport(databases.Folder);
            int asked = 0;
            import.WinPayPaymentImportAddDebitAccount += (account, all, fields) => { asked++; return Guid.Empty; };

            Assert.Equal(accountId, import.VerifyDebitAccount(accounts, new Hashtable { { "LASTKONTO", "CH93 0076 2011 6238 5295 7" } }));
            Assert.Equal(Guid.Empty, import.VerifyDebitAccount(accounts, new Hashtable { { "LASTKONTO", "CH5604835012345678009" } }));
            Assert.Equal(1, asked);
        }

        [Fact]
        public void WinPay_reader_without_its_native_library_reports_it_cannot_load()
        {
            Assert.Equal(PayMaker32InterfaceError.InitDllFailed, new WinPayPaymentImport(databases.Folder).InitDBase());
        }
    }
}
