/*
 * Sets up the shared report engine to print clearing banks from a list view with the
 * ClearingBanks.lst template, adding no fields of its own.
 */
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Printing;
using combit.Reporting;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
	internal class LLClearingBanks : LLReportEngine
	{
		public LLClearingBanks(DataListView listView, EntitySpaces.Core.esEntity entity, ListLabel listLabel)
			: base(listView, entity, listLabel)
		{
			templateName = "ClearingBanks.lst";
			templateTitle = Strings.String17;
			llRowIndex = 0;
		}
	}
}
