/*
 * Carries optional filter criteria for statement queries as mutable state with no behaviour of its
 * own. Each criterion pairs one or more values with its own on/off flag, and the two are
 * independent: setting BookingText does not set BookingTextFilterSet, so callers must set both for
 * a criterion to count. FilterSet reports whether at least one flag is on. Nothing here validates
 * values or keeps them consistent with their flags.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
  using System;

  /// <summary>
  ///   Hilfsklasse zur einfachen Uebergabe von Filterkriterien fuer Datenbankabfragen
  /// </summary>
  public class StatementFilter
  {
    private bool bookingTextFilterSet;

    private bool amountFilterSet;

    private bool categoryFilterSet;

    private bool costCenterFilterSet;

    private bool commentFilterSet;

    private bool fibuSearchTextSet;

    private string bookingText;

    private decimal amountFrom;

    private decimal amountTo;

    private AmountFilterType amountType;

    private Guid? categoryId;

    private Guid? costCenterId;

    private string comment;

    private string fibuSearchText;

    /// <summary>
    /// Every flag starts off, so FilterSet is false until a caller sets one. Values start neutral:
    /// strings are empty rather than null, amounts are zero, the amount type is Debit, and the
    /// category and cost center are null.
    /// </summary>
    public StatementFilter()
    {
      this.bookingText = string.Empty;
      this.amountFrom = 0;
      this.amountTo = 0;
      this.amountType = AmountFilterType.Debit;
      this.categoryId = null;
      this.costCenterId = null;
      this.comment = string.Empty;
      this.fibuSearchText = string.Empty;

      this.bookingTextFilterSet = false;
      this.amountFilterSet = false;
      this.categoryFilterSet = false;
      this.costCenterFilterSet = false;
      this.commentFilterSet = false;
      this.fibuSearchTextSet = false;
    }

    #region properties

    public bool FilterSet
    {
      get
      {
        // The flags are ORed together. FibuSearchTextSet is read through its property, which
        // returns the same field that the other flags read directly.
        if ( this.bookingTextFilterSet || this.amountFilterSet || this.categoryFilterSet || this.commentFilterSet ||
             this.costCenterFilterSet || this.FibuSearchTextSet )
        {
          return true;
        }
        return false;
      }
    }

    public bool CommentFilterSet
    {
      get
      {
        return this.commentFilterSet;
      }
      set
      {
        this.commentFilterSet = value;
      }
    }

    public bool BookingTextFilterSet
    {
      get
      {
        return this.bookingTextFilterSet;
      }
      set
      {
        this.bookingTextFilterSet = value;
      }
    }

    /// <summary>
    /// This one flag governs AmountFrom, AmountTo and AmountType together. Nothing requires
    /// AmountFrom to be at most AmountTo or rejects negative amounts.
    /// </summary>
    public bool AmountFilterSet
    {
      get
      {
        return this.amountFilterSet;
      }
      set
      {
        this.amountFilterSet = value;
      }
    }

    public bool CategoryFilterSet
    {
      get
      {
        return this.categoryFilterSet;
      }
      set
      {
        this.categoryFilterSet = value;
      }
    }

    public bool CostCenterFilterSet
    {
      get
      {
        return this.costCenterFilterSet;
      }
      set
      {
        this.costCenterFilterSet = value;
      }
    }

    public bool FibuSearchTextSet
    {
      get
      {
        return this.fibuSearchTextSet;
      }
      set
      {
        this.fibuSearchTextSet = value;
      }
    }

    /// <summary>
    /// The setter stores null as given; only the constructor ensures an empty string.
    /// </summary>
    public string BookingText
    {
      get
      {
        return this.bookingText;
      }
      set
      {
        this.bookingText = value;
      }
    }

    public string Comment
    {
      get
      {
        return this.comment;
      }
      set
      {
        this.comment = value;
      }
    }

    public decimal AmountFrom
    {
      get
      {
        return this.amountFrom;
      }
      set
      {
        this.amountFrom = value;
      }
    }

    public decimal AmountTo
    {
      get
      {
        return this.amountTo;
      }
      set
      {
        this.amountTo = value;
      }
    }

    public AmountFilterType AmountType
    {
      get
      {
        return this.amountType;
      }
      set
      {
        this.amountType = value;
      }
    }

    /// <summary>
    /// CategoryFilterSet is a separate flag, so the category filter can be switched on while this
    /// id is still null. The same holds for CostCenterId.
    /// </summary>
    public Guid? CategoryId
    {
      get
      {
        return this.categoryId;
      }
      set
      {
        this.categoryId = value;
      }
    }

    public Guid? CostCenterId
    {
      get
      {
        return this.costCenterId;
      }
      set
      {
        this.costCenterId = value;
      }
    }

    public string FibuSearchText
    {
      get
      {
        return this.fibuSearchText;
      }
      set
      {
        this.fibuSearchText = value;
      }
    }

    #endregion

    #region types

    /// <summary>
    /// Debit is 0, so it is both the constructor's choice and the value of a zeroed enum.
    /// </summary>
    public enum AmountFilterType
    {
      Debit = 0,

      Credit = 1
    }

    #endregion
  }
}
