using System.CodeDom.Compiler;
using System.ComponentModel;

namespace WelleTro.SELLAZAUpdate.ApplicationUpdater.SELLAZAOnlineUpdateService
{
  [GeneratedCode("System.Web.Services", "4.0.30319.1")]
  public delegate void GetAddressInfoCompletedEventHandler(object sender, GetAddressInfoCompletedEventArgs e);

  [GeneratedCode("System.Web.Services", "4.0.30319.1")]
  public delegate void GetLicenseInfoCompletedEventHandler(object sender, GetLicenseInfoCompletedEventArgs e);

  [GeneratedCode("System.Web.Services", "4.0.30319.1")]
  public delegate void GetProductInfoCompletedEventHandler(object sender, GetProductInfoCompletedEventArgs e);

  [GeneratedCode("System.Web.Services", "4.0.30319.1")]
  public delegate void GetUpdateFileCompletedEventHandler(object sender, GetUpdateFileCompletedEventArgs e);

  [GeneratedCode("System.Web.Services", "4.0.30319.1")]
  public delegate void GetUpdateFileListCompletedEventHandler(object sender, GetUpdateFileListCompletedEventArgs e);

  [GeneratedCode("System.Web.Services", "4.0.30319.1")]
  public delegate void GetVersionCompletedEventHandler(object sender, GetVersionCompletedEventArgs e);

  [GeneratedCode("System.Web.Services", "4.0.30319.1")]
  public delegate void PostLogFileCompletedEventHandler(object sender, PostLogFileCompletedEventArgs e);

  [GeneratedCode("System.Web.Services", "4.0.30319.1")]
  public delegate void WriteLogEntryErrorCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

  [GeneratedCode("System.Web.Services", "4.0.30319.1")]
  public delegate void WriteLogEntryInformationCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
}
