/*
 * Request bag for an LSV upload, carrying the upload data as a string and an optional session
 * type.
 */
using System.Text;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
  public class LsvUploadRequestBag : RequestBag
  {
    /// <summary>
    /// Members start at 1, so the default value 0 of this enum is not a named session type.
    /// </summary>
    public enum LsvSessionType
    {
      Normal=1,
      PayComWeb=2,
      Test=3
    }

    #region Members
    private string data = string.Empty;
    /// <summary>
    /// Null means no session type was chosen; ToString then prints [null].
    /// </summary>
    private LsvSessionType? lsvSessionTyp = null;
    #endregion Members

    #region Properties
    public string Data
    {
      get { return data; }
      set { data = value; }
    }
    #endregion Properties

    #region Ctor
    public LsvUploadRequestBag() 
      : base()
    {
      
    }
    #endregion

    public LsvSessionType? LsvSessionTyp
    {
      get { return lsvSessionTyp; }
      set { lsvSessionTyp = value; }
    }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(base.ToString());
      // Only the session type is added to the base dump; the Data string is not logged.
      sb.Append(string.Format("LsvSessionTyp = \"{0}\"\r\n", (LsvSessionTyp.HasValue ? LsvSessionTyp.ToString() : "[null]")));
      return sb.ToString();
    }

  }
}
