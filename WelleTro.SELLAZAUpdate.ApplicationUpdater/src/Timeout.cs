using System.Windows.Forms;

namespace WelleTro.SELLAZAUpdate.ApplicationUpdater
{
  /// <summary>
  /// Fragt, ob weiter auf das Beenden der Applikation gewartet werden soll.
  /// </summary>
  public static class Timeout
  {
    public enum Answer
    {
      Wait,
      Cancel
    }

    public static Answer Display(Progress owner, string applicationName)
    {
      return owner.ShowRetryMessageBox(string.Format(Strings.TIMEOUT, applicationName), Strings.ProgressCaption) == DialogResult.Cancel ? Answer.Cancel : Answer.Wait;
    }
  }
}
