/*
 * Sets up the shared report engine to print payment lists from a list view with the
 * PaymentLists.lst template and keeps the given image list, adding no fields of its own.
 */
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Printing;
using combit.Reporting;
using EntitySpaces.Core;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
	internal class LLPaymentLists : LLReportEngine
	{
		public LLPaymentLists(DataListView listView, esEntity entity, ListLabel listLabel, ImageList images)
			: base(listView, entity, listLabel)
		{
			imageList = images;
			templateName = "PaymentLists.lst";
			templateTitle = Strings.String184;
			llRowIndex = 0;
		}
	}
}
