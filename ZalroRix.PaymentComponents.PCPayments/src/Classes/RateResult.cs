using System.Collections.Generic;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
  /// <summary>
  /// Contains a list of rates and the state of the result.
  /// </summary>
  public class RateResult
  {
    /// <summary>
    /// The constructor fills this with an empty list, so a result with no rates has Count 0, not
    /// null.
    /// </summary>
    private List<RateObject> rates;
    private ResultState state;

    public RateResult()
    {
      this.Rates = new List<RateObject>();
      // Starts as Ok; only a caller that hits a connection failure changes it.
      this.State = ResultState.Ok;
    }

    public List<RateObject> Rates
    {
      get { return this.rates; }

      set { this.rates = value; }
    }

    public ResultState State
    {
      get { return this.state; }

      set { this.state = value; }
    }

    public enum ResultState
    {
      /// <summary>
      /// Ok
      /// </summary>
      Ok,

      /// <summary>
      /// ConnectionFailed
      /// </summary>
      ConnectionFailed
    }
  }
}
