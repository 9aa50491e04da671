/*
 * Prints beneficiaries through the shared report engine with the Beneficiaries.lst template. For
 * each printed row it adds a TypeImage field chosen by Beneficiary.GetTypeIconIndex, and
 * FormatLLField turns account columns into TN, PK or IBAN display form by length and prefix.
 */
using System;
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Printing;
using combit.Reporting;
using SELLAZA.CoreLib;
using EntitySpaces.Core;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
	internal class LLBeneficiaries : LLReportEngine
	{
		public LLBeneficiaries(DataListView listView, esEntity entity, ListLabel listLabel, ImageList images)
			: base(listView, entity, listLabel)
		{
			imageList = images;
			templateName = "Beneficiaries.lst";
			templateTitle = Strings.String77;
			llRowIndex = 0;
		}

		protected override void DefineFields(esEntity entity, ListLabel ll1, DefineElementsEventArgs e)
		{
			base.DefineFields(entity, ll1, e);

			// The designer has no current row, so image 0 serves as a placeholder and nothing else
			// is added.
			if (e.IsDesignMode)
			{
				ll1.Fields.Add("TypeImage", imageList.Images[0]);
				return;
			}

			var rowIndex = llRowIndex - 1;
			if (rowIndex < 0 || rowIndex >= DataItems.Count)
				return;

			// The row being defined is llRowIndex - 1; a direct cast is used, so each item must be
			// a Beneficiary.
			var beneficiary = (Beneficiary)DataItems[rowIndex];
			if (beneficiary != null)
			{
				var typeIconIndex = Beneficiary.GetTypeIconIndex(beneficiary);

				ll1.Fields.Add("TypeImage", imageList.Images[typeIconIndex]);
			}
		}

		protected override object FormatLLField(esEntity drv, string colName, object data)
		{
			if (colName == "BenAccount" || colName == "Number")
			{
				string accountNumber = data.ToString();

				// Nine characters starting 01 or 03 use the TN layout and other nine-character
				// numbers the PK layout; any other length is treated as an IBAN.
				if (accountNumber.Length == 9)
				{
					if (accountNumber.Substring(0, 2) == "01" || accountNumber.Substring(0, 2) == "03")
					{
						accountNumber = ESRFunc.DisplayFormatTN(accountNumber);
					}
					else
					{
						accountNumber = ESRFunc.DisplayFormatPK(accountNumber);
					}
				}
				else
				{
					accountNumber = IBANFunc.DisplayFormat(accountNumber);
				}

				return accountNumber;
			}

			return data;
		}
	}
}
