using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace WelleTro.SELLAZAUpdate.ApplicationUpdater.SELLAZAOnlineUpdateService
{
  /// <summary>
  /// SOAP-Client des Webservice OnlineUpdate.asmx (nur die Protokoll-Methoden des Updaters). Die Adresse (Url) setzt der Aufrufer.
  /// </summary>
  [DebuggerStepThrough]
  [DesignerCategory("code")]
  [WebServiceBinding(Name = "SELLAZAOnlineUpdateSoap", Namespace = ServiceNamespace)]
  public class SELLAZAOnlineUpdate : SoapHttpClientProtocol
  {
    internal const string ServiceNamespace = "http://tempuri.org/";

    [SoapDocumentMethod(ServiceNamespace + "WriteLogEntryInformation")]
    public void WriteLogEntryInformation(string clientGUID, string message)
    {
      Invoke("WriteLogEntryInformation", new object[] { clientGUID, message });
    }

    [SoapDocumentMethod(ServiceNamespace + "WriteLogEntryError")]
    public void WriteLogEntryError(string clientGUID, string message)
    {
      Invoke("WriteLogEntryError", new object[] { clientGUID, message });
    }
  }

  // Argumente der Completed-Delegates in Reference.cs
  public class GetAddressInfoCompletedEventArgs : AsyncCompletedEventArgs
  {
    internal GetAddressInfoCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
  }

  public class GetLicenseInfoCompletedEventArgs : AsyncCompletedEventArgs
  {
    internal GetLicenseInfoCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
  }

  public class GetProductInfoCompletedEventArgs : AsyncCompletedEventArgs
  {
    internal GetProductInfoCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
  }

  public class GetUpdateFileCompletedEventArgs : AsyncCompletedEventArgs
  {
    internal GetUpdateFileCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
  }

  public class GetUpdateFileListCompletedEventArgs : AsyncCompletedEventArgs
  {
    internal GetUpdateFileListCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
  }

  public class GetVersionCompletedEventArgs : AsyncCompletedEventArgs
  {
    internal GetVersionCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
  }

  public class PostLogFileCompletedEventArgs : AsyncCompletedEventArgs
  {
    internal PostLogFileCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
  }
}
