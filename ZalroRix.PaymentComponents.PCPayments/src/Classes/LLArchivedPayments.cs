/*
 * Prints archived payments through the shared report engine with the ArchivedPayments.lst
 * template, using either all rows or only the selected ones. For each row, DefineFields adds a
 * type icon and the names of both visum users. FormatLLField turns account columns into display
 * form: 9-character numbers use the TN or PK layout and anything else uses the IBAN layout.
 * DefineVariables adds the localized column captions.
 */
using System;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Printing;
using combit.Reporting;
using SELLAZA.CoreLib;
using EntitySpaces.Core;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
	internal class LLArchivedPayments : LLReportEngine
	{
		/// <summary>
		/// This collection is loaded only when visum processing is enabled; otherwise it stays null
		/// and is passed as is to the name lookups.
		/// </summary>
		UserCollection users;

		public LLArchivedPayments(DataListView listView, bool printAll, esEntity entity, ListLabel listLabel, ImageList images)
			: base(listView, entity, listLabel)
		{
			imageList = images;
			templateName = "ArchivedPayments.lst";
			templateTitle = Strings.String51;
			llRowIndex = 0;
			selectedEntitiesOnly = !printAll;

			if (UserContext.Instance.IsEnabled(Feature.VisumProcessing))
			{
				users = User.GetCollection();
			}
		}

		protected override void DefineFields(esEntity entity, ListLabel ll1, DefineElementsEventArgs e)
		{
			base.DefineFields(entity, ll1, e);

			if (e.IsDesignMode)
			{
				ll1.Fields.Add("TypeImage", imageList.Images[0]);
				ll1.Fields.Add("Visum1", "Visum1");
				ll1.Fields.Add("Visum2", "Visum2");
			}
			else
			{
				// The row being defined is llRowIndex - 1; an index outside DataItems adds no row
				// fields.
				var rowIndex = llRowIndex - 1;
				if (rowIndex < 0 || rowIndex >= DataItems.Count)
					return;

				var entity1 = DataItems[rowIndex] as VWArchiv;
				if (entity1 != null)
				{
					int intPaymentType = Utilities.GetSafeInt(entity1.PaymentType);

					// Stored types 0-5 index the image list directly. Higher codes are remapped,
					// e.g. 8 → 6, 7 → 9 and 16 → 3, and any unlisted code above 5 falls back to
					// image 0.
					if (intPaymentType > 5)
					{
						switch (intPaymentType)
						{
							case 8:
								intPaymentType = 6;
								break;

							case 10:
								intPaymentType = 7;
								break;

							case 9:
								intPaymentType = 8;
								break;

							case 7:
								intPaymentType = 9;
								break;
							case 11:
								intPaymentType = 10;
								break;
							case 12:
								intPaymentType = 11;
								break;
							case 13:
								intPaymentType = 12;
								break;

							case 16:
								intPaymentType = 3;
								break;
							case 17:
								intPaymentType = 4;
								break;
							default:
								intPaymentType = 0;
								break;
						}
					}

					ll1.Fields.Add("TypeImage", imageList.Images[intPaymentType]);
					ll1.Fields.Add("Visum1", User.GetUserNameFromCollection(entity1.VisumUser1, users));
					ll1.Fields.Add("Visum2", User.GetUserNameFromCollection(entity1.VisumUser2, users));
				}
			}
		}

		protected override object FormatLLField(esEntity drv, string colName, object data)
		{
			var vwarchiv = (VWArchiv)drv;

			if (colName == "BenAccount" || colName == "Number")
			{
				string accountNumber = data.ToString();

				if (accountNumber.Length == 9)
				{
					// Nine-character numbers starting 01 or 03 get the TN layout and other
					// nine-character numbers the PK layout; any other length is treated as an
					// IBAN.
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

		protected override void DefineVariables(ListLabel llc, DefineElementsEventArgs e)
		{
			base.DefineVariables(llc, e);
			llc.Variables.Add("ColumnType", Strings.String289);
			llc.Variables.Add("ColumnFibu", Strings.String290);
			llc.Variables.Add("ColumnVisum", Strings.String258);
		}
	}
}
