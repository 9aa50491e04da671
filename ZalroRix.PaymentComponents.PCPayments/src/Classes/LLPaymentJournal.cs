/*
 * Prints a payment journal from a binding list of pending payments (VWPayPayment) or archived
 * payments (VWArchiv). The constructor stores the payment count, total amount, bank name and file
 * name, and DefineVariables later exposes them together with the localized column captions. For
 * each row, DefineFields adds a type icon from the remapped payment type, a total caption, a flag
 * for whether the current mandator's fibu type is 1, and an Archived field when the view has none.
 * AddExtraFields adds that Archived field too, and FormatLLField puts account columns into TN, PK
 * or IBAN display form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Printing;
using combit.Reporting;
using SELLAZA.CoreLib;
using EntitySpaces.Core;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
	internal class LLPaymentJournal : LLReportEngine
	{
		private readonly decimal _totalAmount;
		private readonly string _bankName;
		private readonly int _numberOfPayments;
		private readonly string _fileName;
		private readonly DateTime _today;

		public LLPaymentJournal(IBindingList collection, esEntity entity, ListLabel listLabel, ImageList images, int numberOfPayments, decimal totalAmount, string bankName, string fileName)
			: base(collection, entity, listLabel)
		{
			imageList = images;
			_numberOfPayments = numberOfPayments;
			_bankName = bankName;
			_totalAmount = totalAmount;
			_fileName = fileName;
			templateName = "PaymentJournal.lst";
			templateTitle = Strings.String268;
			llRowIndex = 0;
			listLabel.Debug = LlDebug.Enabled;
			// The date is captured once, so every pending payment in one print shows the same
			// archive date.
			_today = DateTime.Now.Date;
			// BankName is excluded from the item properties, while the journal's own bank name is
			// supplied as a variable in DefineVariables.
			ExcludedItemProperties.Add("BankName");
		}

		protected override void DefineFields(esEntity entity, ListLabel ll1, DefineElementsEventArgs e)
		{
			base.DefineFields(entity, ll1, e);

			if (e.IsDesignMode)
			{
				ll1.Fields.Add("TypeImage", imageList.Images[0]);
			}
			else
			{
				var rowIndex = llRowIndex - 1;
				if (rowIndex < 0 || rowIndex >= DataItems.Count)
					return;

				var paymentType = GetPaymentType(rowIndex);

				ll1.Fields.Add("TypeImage", imageList.Images[paymentType.ToIconIndex()]);
			}

			// These fields are added in design mode as well, where the type image falls back to
			// image 0.
			ll1.Fields.Add("staticTotalbetrag", Strings.String188);
			ll1.Fields.Add("IsFibuAssigned", UserContext.Instance.CurrentMandatorFibuType == 1);
			AddArchivedFieldIfMissing(entity, ll1);
		}

		private void AddArchivedFieldIfMissing(esEntity drv, ListLabel llc)
		{
			// Both DefineFields and AddExtraFields call this method; the Contains check stops
			// Archived from being added twice.
			if (!llc.Fields.Contains("Archived"))
			{
				// We may have the archived field missing from the view; if so, explicitly add it.
				if (drv is VWPayPayment)
				{
					// A pending payment has no archive date, so today's date stands in, formatted
					// as day.month.year.
					llc.Fields.Add("Archived", _today.ToString("dd.MM.yyyy"));
				}
				else if (drv is VWArchiv)
				{
					// A null column value is passed through NullToDBNull, and FormatLLField
					// returns it unchanged because Archived is not an account column.
					llc.Fields.Add("Archived", FormatLLField(drv, "Archived", ConvertEx.NullToDBNull(drv.GetColumn("Archived"))));
				}
			}
		}

		protected override void AddExtraFields(esEntity drv, ListLabel llc)
		{
			base.AddExtraFields(drv, llc);
			// We may have the archived field missing from the view; if so, explicitly add it.
			AddArchivedFieldIfMissing(drv, llc);
		}

		/// <summary>
		/// Returns 0 for an out-of-range row or for another entity type. Codes 7-13, 16 and 17 are
		/// remapped as in the archive list, 18-20 all become 13, and any other code is kept as is.
		/// </summary>
		private int GetPaymentType(int rowIndex)
		{
			var intPaymentType = 0;
			if (rowIndex >= 0 && DataItems.Count > rowIndex)
			{
				var entity = DataItems[rowIndex];

				var vwPayPayment = entity as VWPayPayment;
				if (vwPayPayment != null)
				{
					intPaymentType = vwPayPayment.PaymentType.Value;
				}
				else
				{
					var vwArchiv = entity as VWArchiv;
					if (vwArchiv != null)
					{
						intPaymentType = vwArchiv.PaymentType.Value;
					}
				}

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

					case 18:
					case 19:
					case 20:
						intPaymentType = 13;
						break;
				}
			}

			return intPaymentType;
		}

		protected override object FormatLLField(esEntity entity, string colName, object data)
		{
			// Only payment and archive views get account formatting; any other entity's value is
			// returned unchanged.
			if (entity is VWPayPayment || entity is VWArchiv)
			{
				if (colName == "BenAccount" || colName == "Number")
				{
					string accountNumber = data.ToString();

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
			}

			return data;
		}

		protected override void DefineVariables(ListLabel llc, DefineElementsEventArgs e)
		{
			base.DefineVariables(llc, e);

			llc.Variables.Add("ColumnType", Strings.String289);
			llc.Variables.Add("ColumnTermin", Strings.String251);
			llc.Variables.Add("ColumnBetrag", Strings.String108);
			llc.Variables.Add("ColumnWaehrung", Strings.String109);
			llc.Variables.Add("ColumnBelastungskonto", Strings.String253);
			llc.Variables.Add("ColumnZugunstenKonto", Strings.String252);
			llc.Variables.Add("ColumnBeguenstigter", Strings.String80);
			llc.Variables.Add("ColumnBuchungstext", Strings.String254);
			llc.Variables.Add("ColumnFibu", Strings.String290);
			llc.Variables.Add("ColumnArchived", Strings.String265);
			llc.Variables.Add("staticTransferTo", Strings.String291);
			llc.Variables.Add("staticNumberOfPayments", Strings.String187);
			llc.Variables.Add("staticFilename", Strings.String292);
			llc.Variables.Add("TotalAmount", _totalAmount);
			llc.Variables.Add("BankName", _bankName);
			llc.Variables.Add("FileName", _fileName);
			llc.Variables.Add("NumberOfPayments", _numberOfPayments);
			llc.Variables.Add("ColumnDescription", Strings.ColumnDescription);
		}
	}
}
