/*
 * Prepares standing orders for printing with List & Label. The constructor sets the template, the
 * title and whether only selected rows print. DefineFields fills each row's fields, including a
 * type icon taken from the image list, and reads the entry at llRowIndex - 1 in DataItems.
 * FormatLLField turns account ids and account numbers into display form and period codes into
 * text. DefineVariables adds the column captions.
 */
using System;
using System.Windows.Forms;
using combit.Reporting;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.Printing;
using ZalroRix.Shared.DAL.DalUserData;
using EntitySpaces.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.PaymentComponents.PCAccounts.Forms;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
  internal class LLStandingOrders : LLReportEngine
	{
    #region Constructor / Destructor

    /// <summary>
    /// printAll false limits the report to the entities selected in listView; images must cover
    /// every index DefineFields can pick, which is up to 12.
    /// </summary>
    public LLStandingOrders( DataListView listView, bool printAll, esEntity entity, ListLabel listLabel, ImageList images )
      : base( listView, entity, listLabel )
		{
      imageList = images;
			templateName = "StandingOrders.lst";
			templateTitle = Strings.StandingOrders;
      llRowIndex = 0;
			selectedEntitiesOnly = !printAll;
      // users is loaded only when the standing-order feature is enabled and stays null otherwise.
      if (UserContext.Instance.IsEnabled(Feature.PaymentStandingOrder))
      {
        users = User.GetCollection();
      }
    }

    #endregion

    #region Overrided Methods

    protected override void DefineFields(esEntity entity, ListLabel ll1, DefineElementsEventArgs e)
    {
      base.DefineFields(entity, ll1, e);

      // The designer has no current row, so the fields get sample values, with image 0 as the type
      // icon.
      if (e.IsDesignMode)
      {
        ll1.Fields.Add("TypeImage", imageList.Images[0]);
        ll1.Fields.Add("Visum1", "Visum1");
        ll1.Fields.Add("Visum2", "Visum2");
      }
      else
      {
        // The current row is llRowIndex - 1, so a counter of 1 reads DataItems[0]; at 0 or past
        // the end no row fields are added.
        int index = llRowIndex - 1;
        if ((index < 0) || (index >= DataItems.Count))
          return;

        StandingOrder drv = DataItems[index] as StandingOrder;
        if (drv != null)
        {
          // Type values up to 5 serve directly as image indexes; larger ones are mapped below to
          // images 3, 4 or 6 to 12, and any unlisted value falls back to image 0.
          int imageIndex = Utilities.GetSafeInt(drv.StandingOrderType);

          if (imageIndex > 5)
          {
            switch (imageIndex)
            {
              case (int)Constants.PaymentType.PGI:
                imageIndex = 6;
                break;

              case (int)Constants.PaymentType.GIP:
                imageIndex = 7;
                break;

              case (int)Constants.PaymentType.BGI:
                imageIndex = 8;
                break;

              case (int)Constants.PaymentType.PCA:
                imageIndex = 9;
                break;

              case (int)Constants.PaymentType.ZA:
                imageIndex = 10;
                break;

              case (int)Constants.PaymentType.WIRESR:
                imageIndex = 11;
                break;

              case (int)Constants.PaymentType.WIRDIR:
                imageIndex = 12;
                break;

              case (int)Constants.PaymentType.ESRI:
                imageIndex = 3;
                break;

              case (int)Constants.PaymentType.Salary:
                imageIndex = 4;
                break;

              default:
                imageIndex = 0;
                break;

            }
          }

          ll1.Fields.Add("TypeImage", imageList.Images[imageIndex]);
          // A standing order carries no approvers: the approver fields the designer offers print
          // empty.
          ll1.Fields.Add("Visum1", string.Empty);
          ll1.Fields.Add("Visum2", string.Empty);

          // Blank or whitespace-only address lines print as empty strings.
          ll1.Fields["BenAddr1"] = string.IsNullOrWhiteSpace(drv.BenAddr1) ? string.Empty : drv.BenAddr1;
          ll1.Fields["BenAddr2"] = string.IsNullOrWhiteSpace(drv.BenAddr2) ? string.Empty : drv.BenAddr2;
          ll1.Fields["BenAddr3"] = string.IsNullOrWhiteSpace(drv.BenAddr3) ? string.Empty : drv.BenAddr3;
          ll1.Fields["BenAddr4"] = string.IsNullOrWhiteSpace(drv.BenAddr4) ? string.Empty : drv.BenAddr4;
        }
      }
    }

    protected override object FormatLLField(esEntity drv, string colName, object data)
    {
      StandingOrder standingOrder = (StandingOrder)drv;
      // The stored value is an account Guid whose number is looked up in the active database; if
      // parsing or lookup fails, the error is logged and acc stays empty, so it takes the IBAN
      // branch below.
      if (colName == "AccountId")
      {
        string acc = "";
        try
        {
          Guid accId = new Guid(data.ToString());
          acc = Account.GetAccount(KindOfDB.Active, accId).Number;
        }
        catch (Exception ex)
        {
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, ex);
        }

        acc = acc.ToString();
        // A 9-character number starting with 01 or 03, such as 010001234, gets the TN format;
        // other 9-character numbers get the PK format; any other length is formatted as IBAN.
        if (acc.Length == 9)
        {
          if ((acc.Substring(0, 2) == "01") || (acc.Substring(0, 2) == "03"))
          {
            acc = SELLAZA.CoreLib.ESRFunc.DisplayFormatTN(acc);
          }
          else
          {
            acc = SELLAZA.CoreLib.ESRFunc.DisplayFormatPK(acc);
          }
        }
        else
        {
          acc = SELLAZA.CoreLib.IBANFunc.DisplayFormat(acc);
        }
        return acc;
      }

      // The beneficiary value is the number itself, so the same length and prefix rule applies
      // without a lookup.
      if (colName == "BenAccount")
      {
        string benAcc = data.ToString();
        if (benAcc.Length == 9)
        {
          if ((benAcc.Substring(0, 2) == "01") || (benAcc.Substring(0, 2) == "03"))
          {
            benAcc = SELLAZA.CoreLib.ESRFunc.DisplayFormatTN(benAcc);
          }
          else
          {
            benAcc = SELLAZA.CoreLib.ESRFunc.DisplayFormatPK(benAcc);
          }
        }
        else
        {
          benAcc = SELLAZA.CoreLib.IBANFunc.DisplayFormat(benAcc);
        }
        return benAcc;
      }

      if (colName == "Period")
      {
        // Period codes become display text; all other columns are returned unchanged.
        return Period.GetDispayText(data.ToString());
      }

      return data;
    }

    /// <summary>
    /// Column captions for type, Fibu and Visum come from resource strings and are added after the
    /// base variables.
    /// </summary>
    protected override void DefineVariables(ListLabel llc, DefineElementsEventArgs e)
    {
      base.DefineVariables(llc, e);
      llc.Variables.Add("ColumnType", Strings.String289);
      llc.Variables.Add("ColumnFibu", Strings.String290);
      llc.Variables.Add("ColumnVisum", Strings.String258);
    }
    #endregion
    #region Private Fields

    private UserCollection users;

    #endregion

  }
}
