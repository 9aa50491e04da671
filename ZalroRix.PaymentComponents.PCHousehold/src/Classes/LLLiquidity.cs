/*
 * Feeds a List & Label report with one account row per DefineFields call. In design mode it
 * supplies fixed sample values. Otherwise it reads the list view item at llRowIndex and adds its
 * formatted account number, currency, description and the liquidity parameters looked up by
 * account id, then advances the index. The constructor sets the template and title and starts the
 * index at zero, and the report engine keeps calling DefineFields until IsLastRecord is set.
 */
using ZalroRix.PaymentComponents.PCHousehold.Controls;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Printing;
using combit.Reporting;
using EntitySpaces.Core;
using System;
using System.Data;

namespace ZalroRix.PaymentComponents.PCHousehold.Classes
{
    /// <summary>
    /// Prints one row per account with its liquidity parameters from AccountParameters.
    /// </summary>
    class LLLiquidity : LLReportEngine
    {
        public LLLiquidity(DataListView listView, esEntity entity, ListLabel listLabel) : base(listView, entity, listLabel)
        {
            this.templateName = "Liquidity.lst";
            this.templateTitle = Strings.String82;
            // Starting at zero makes the first DefineFields call print the first list view item.
            this.llRowIndex = 0;
        }

        protected override void DefineFields(esEntity entity, ListLabel ll1, DefineElementsEventArgs e)
        {
            // Design mode gets fixed sample values, so the template designer can show every field
            // without real data.
            if (e.IsDesignMode)
            {
                ll1.Fields.Add("Account", "1234567890");
                ll1.Fields.Add("Currency", "CHF");
                ll1.Fields.Add("Description", "Beispiel Konto");
                ll1.Fields.Add("UpperBasicAmount", "10000.00");
                ll1.Fields.Add("LowerBasicAmount", "1000.00");
                ll1.Fields.Add("CreditLimit", "5000.00");
                ll1.Fields.Add("InterestCredit", "3%");
                ll1.Fields.Add("InterestOverdraft", "10%");
            }
            else
            {
                // With an empty list no fields are added, and the check below marks the last
                // record on the first call.
                if (llRowIndex < listView.Items.Count)
                {
                    // Each list item's RowObject is cast to DataRowView, so the list must be bound
                    // to DataRowView rows.
                    DataRowView row = (DataRowView)((OLVListItem)listView.Items[llRowIndex]).RowObject;
                    ll1.Fields.Add("Account", GetFormattedAccountNumber(row));
                    ll1.Fields.Add("Currency", row["Currency"].NullToDBNull());
                    ll1.Fields.Add("Description", row["Description"].NullToDBNull());

                    // Accounts without stored parameters print empty strings instead of failing.
                    AccountParameterItem accountParameter = AccountParameters.GetItem(LiquidityContainer.GetAccountId(row));
                    ll1.Fields.Add("UpperBasicAmount", accountParameter?.UpperBasicAmount ?? string.Empty);
                    ll1.Fields.Add("LowerBasicAmount", accountParameter?.LowerBasicAmount ?? string.Empty);
                    ll1.Fields.Add("CreditLimit", accountParameter?.CreditLimit ?? string.Empty);
                    ll1.Fields.Add("InterestCredit", accountParameter?.InterestCredit ?? string.Empty);
                    ll1.Fields.Add("InterestOverdraft", accountParameter?.InterestOverdraft ?? string.Empty);

                    // Incrementing before the percentage is computed lets the final row reach 100,
                    // and multiplying before dividing keeps the integer result from truncating to
                    // zero: with 4 items the first call gives 100 * 1 / 4 = 25.
                    llRowIndex++;
                    // Same progress and end-of-data rule as the balance analysis report.
                    e.ProgressPercent = 100 * llRowIndex / listView.Items.Count;
                }

                // This runs after the increment, so the call that supplies the final row also sets
                // IsLastRecord.
                if (llRowIndex >= listView.Items.Count)
                {
                    e.IsLastRecord = true;
                }
            }
        }

        private string GetFormattedAccountNumber(DataRowView row)
        {
            string accountNumber = row["PropNumber"] != null ? row["PropNumber"].ToString() : string.Empty;
            string cbtype = row["Type"] != null ? row["Type"].ToString() : string.Empty;
            // The raw Number is combined with the property number and type to build the printed
            // account text.
            string accountNumberAsDisplayText = row["Number"].ToString().GetNumberAsDisplayText(accountNumber, string.Empty, cbtype);

            return accountNumberAsDisplayText;
        }
    }
}
