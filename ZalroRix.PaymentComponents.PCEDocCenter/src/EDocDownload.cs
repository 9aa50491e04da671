/*
 * Starts electronic document downloads through the VALNEREL layer and processes the response bag
 * that comes back. DownloadEDocuments fills a CommonResponseBag supplied by the caller.
 * ImportEDocuments takes such a bag, saves any received documents through EDocSave, and decides
 * from the gateway response which message, if any, to show. Its dialogs depend on showMessage and
 * on the VALNEREL login state, while unexpected exceptions are logged and shown in an error box.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.DAL.DalUserData;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ZalroRix.Shared.GUI.Classes;
using Strings = ZalroRix.PaymentComponents.PCEDocCenter.Properties.Resources;
using Valnerel = ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;

namespace ZalroRix.PaymentComponents.PCEDocCenter
{
  /// <summary>
  /// Thin static entry points that hand electronic document downloads to the VALNEREL layer and then
  /// store and report what came back.
  /// </summary>
  public class EDocDownload
  {
    //-------------------------------------------------------------------------
    internal static void DownloadEDocuments( EDocsDownloadRequestBag eDocsDownloadRequestBag, CommonResponseBag commonResponseBag )
    {
      // A new wrapper is created for each call, and its results are written into the passed-in
      // response bag rather than returned.
      var valnerelTaskWrapper = new Valnerel.ValnerelFinancialBusinessFunctions();
      valnerelTaskWrapper.EDocsDownload( eDocsDownloadRequestBag, commonResponseBag );
    }

    //-------------------------------------------------------------------------
    public static void ImportEDocuments( CommonResponseBag commonResponseBag, string valnerelClearingNo, BackgroundWorker backgroundWorker, bool showMessage, SaveSpaceInfoDownload saveSpaceInfoDownload, IWin32Window parentWindow )
    {
      try
      {
        LogManager.Instance.WriteLogMsg( LogManager.LogLevel.Debug, LogManager.LogType.Service, "ImportEDocuments started", string.Empty );

        var failedTransfer = false;

        if( commonResponseBag.ListEDocumentInfos != null )
        {
          LogManager.Instance.WriteLogMsg( LogManager.LogLevel.Debug, LogManager.LogType.ImportEDocuments, string.Format( Strings.EDocsReceived, commonResponseBag.ListEDocumentInfos.Count ), string.Empty );
          // SaveEDocuments returns whether a transfer failed, and that value later decides whether
          // a warning with no specific text is suppressed.
          failedTransfer = EDocSave.SaveEDocuments( commonResponseBag.ListEDocumentInfos, valnerelClearingNo, backgroundWorker, saveSpaceInfoDownload );
        }
        else
        {
          // Here showMessage controls only a debug log entry, not a dialog.
          if( showMessage )
            LogManager.Instance.WriteLogMsg( LogManager.LogLevel.Debug, LogManager.LogType.ImportEDocuments, Strings.NoEDocsReceived, string.Empty );
        }

        if( commonResponseBag.BankGatewayResponse != BankGatewayResponse.Success )
        {
          // A file-exists response shows only an information box, and a Warning response shows
          // nothing. Any other non-success result goes on to build a warning text.
          if( commonResponseBag.BankGatewayResponse == BankGatewayResponse.TransferFailedFileExists )
          {
            if( showMessage )
              MessageBox.Show( parentWindow, Strings.NoData2, Strings.NoData, MessageBoxButtons.OK, MessageBoxIcon.Information );
          }
          else if( commonResponseBag.BankGatewayResponse != BankGatewayResponse.Warning )
          {
            // A bank message containing this error text ends the import silently, before any
            // dialog is shown.
            if( !string.IsNullOrEmpty( commonResponseBag.BankMessage ) && commonResponseBag.BankMessage.IndexOf( "Err Id E-Link: 1153" ) != -1 )
            {
              return;
            }

            if( showMessage )
            {
              var message = string.Empty;

              // For example, no document list plus a bank error gives the no-documents text, a
              // blank line, and then the error wrapped in the bank template.
              if( commonResponseBag.ListEDocumentInfos == null )
                message = Strings.NoEDocsReceived;

              if( !string.IsNullOrEmpty( commonResponseBag.ErrorMessage ) )
              {
                if( !string.IsNullOrEmpty( message ) )
                  message += "" + Environment.NewLine + Environment.NewLine;

                if( commonResponseBag.ErrorMessageIsFromBank )
                  message += string.Format( Strings.MessageFromBank, commonResponseBag.ErrorMessage );
                else
                  message += commonResponseBag.ErrorMessage;
              }


              if( string.IsNullOrEmpty( message ) )
              {
                // When there is no specific text, a failed transfer reported by SaveEDocuments
                // ends the method without a box; otherwise the generic transfer-failed text is
                // used.
                if( failedTransfer )
                  return;

                message = Strings.TransferFailedEDoc;
              }

              // No warning box is shown while the VALNEREL login has failed, which avoids stacking a
              // second dialog on top of that failure.
              if( !LogManager.valnerelLoginFailed )
                MessageBox.Show( parentWindow, message, Strings.EDokumentCenter, MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }
          }
        }
      }
      catch( Exception ex )
      {
        // An exception raised while saving or showing messages is logged and shown in an error
        // box, whatever the value of showMessage.
        LogManager.Instance.WriteLogMsg( LogManager.LogLevel.Error, LogManager.LogType.Service, "EventCenter_ImportEDocumentsHandler reports an exception", ex );

        var messageText = string.Format( Strings.ErrrorImportEDocuments, ex.Message );
        MessageBox.Show( parentWindow, messageText, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error );
      }
    }
  }
}
