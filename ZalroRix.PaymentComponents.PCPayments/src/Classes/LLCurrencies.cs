/*
 * Sets up the shared report engine to print currencies from a list view with the Currencies.lst
 * template and adds no fields of its own.
 */
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Printing;
using combit.Reporting;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
	internal class LLCurrencies : LLReportEngine
	{
		public LLCurrencies(DataListView listView, EntitySpaces.Core.esEntity entity, ListLabel listLabel)
			: base(listView, entity, listLabel)
		{
			templateName = "Currencies.lst";
			templateTitle = Strings.String13;
			llRowIndex = 0;
		}
	}
}
