/*
 * Plain data holder for one payment list row, with get/set properties and no validation.
 */
using System;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
  public class PaymentListObject
  {
    /// <summary>
    /// These defaults apply until a setter runs. Type starts at the enum's zero value and Salary
    /// starts false.
    /// </summary>
    private string beneficiary = "AAAAA";
    private string currency = "CHF";
    private Shared.Core.Constants.PaymentType type;
    /// <summary>
    /// Low word 12345 with scale 2 gives 123.45.
    /// </summary>
    private decimal amount = new decimal(12345, 0, 0, false, 2);
    private string account = "01-1234-1";
    private string debitAccount = "CH650023023011111111P";
    private string comReference = string.Empty;
    private bool salary;

    public string Beneficiary
    {
      get { return this.beneficiary; }

      set { this.beneficiary = value; }
    }

    public string Currency
    {
      get { return this.currency; }

      set { this.currency = value; }
    }

    public Shared.Core.Constants.PaymentType Type
    {
      get { return this.type; }

      set { this.type = value; }
    }

    public decimal Amount
    {
      get { return this.amount; }

      set { this.amount = value; }
    }

    public string Account
    {
      get { return this.account; }

      set { this.account = value; }
    }

    public string DebitAccount
    {
      get { return this.debitAccount; }

      set { this.debitAccount = value; }
    }

    public string ComReference
    {
      get { return this.comReference; }

      set { this.comReference = value; }
    }

    public bool Salary
    {
      get { return this.salary; }

      set { this.salary = value; }
    }
  }
}
