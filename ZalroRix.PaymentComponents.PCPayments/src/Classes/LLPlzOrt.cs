/*
 * Sets up the shared report engine to print the list view's rows with the PlzOrt.lst template,
 * adding no fields of its own.
 */
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Printing;
using combit.Reporting;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
	internal class LLPlzOrt : LLReportEngine
	{
		public LLPlzOrt(DataListView listView, EntitySpaces.Core.esEntity entity, ListLabel listLabel)
			: base(listView, entity, listLabel)
		{
			templateName = "PlzOrt.lst";
			templateTitle = Strings.String24;
			llRowIndex = 0;
		}
	}
}
