/*
 * Holds one currency's rate together with a timestamp and a lookup state. The constructor stamps
 * the local DateTime.Now and marks the state Ok.
 */
using System;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
  /// <summary>
  /// Holds data concerning a currency rate.
  /// </summary>
  public class RateObject
  {
    private string concurrency;
    /// <summary>
    /// The -1 never survives construction, because the only constructor overwrites it with the
    /// passed rate.
    /// </summary>
    private decimal rate = -1;
    /// <summary>
    /// Nullable although the constructor always sets it; only a setter can clear it.
    /// </summary>
    private DateTime? date;
    private RateState state;

    public RateObject(string currencyCode, decimal rate)
    {
      this.Concurrency = currencyCode;
      this.Rate = rate;
      this.Date = DateTime.Now;
      this.State = RateState.Ok;
    }

    public string Concurrency
    {
      get { return this.concurrency; }

      set { this.concurrency = value; }
    }

    public decimal Rate
    {
      get { return this.rate; }

      set { this.rate = value; }
    }

    public DateTime? Date
    {
      get { return this.date; }

      set { this.date = value; }
    }

    public RateState State
    {
      get { return this.state; }

      set { this.state = value; }
    }

    public enum RateState
    {
      /// <summary>
      /// Ok
      /// </summary>
      Ok,

      /// <summary>
      /// CurrencyNotFound
      /// </summary>
      CurrencyNotFound,

      /// <summary>
      /// FormatError
      /// </summary>
      FormatError
    }
  }
}
