/*
 * Checks whether a WebBrowser control managed to show a URL whose path ends in ".pdf", and tells
 * the user when it did not. DetectAndShowPDFErrorState gets the result from DetectPDFState and
 * turns it into a dialog. DetectPDFState judges the outcome from the browser's document type, text
 * and ready state. An instance field makes sure a failure is logged only once per detector
 * instance.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.GUI.Classes
{
    public class BrowserErrorDetector
    {
        public void DetectAndShowPDFErrorState(WebBrowserDocumentCompletedEventArgs e, WebBrowser browser, IWin32Window dialogOwner = null)
        {
            if (e != null && e.Url != null && 
                e.Url.AbsolutePath.EndsWith(".pdf", true, CultureInfo.CurrentCulture))
            {
                // Form.ActiveForm can itself be null when no form of the application has focus.
                var owner = dialogOwner ?? Form.ActiveForm;
                var state = DetectPDFState(e, browser);
                switch (state)
                {
                    case ViewState.TYPE_NOT_SUPPORTED:
                        MessageBox.Show(owner, 
                            Strings.WebBrowserPDFViewerNotInstalled, 
                            Strings.WebBrowserPDFViewerErrorTitle, 
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case ViewState.IEINTEGRATION_DISABLED:
                        MsgBoxCheck msg = new MsgBoxCheck();
                        msg.Show("HidePDFIntegrationError", DialogResult.No, Strings.String48, 
                            Strings.WebBrowserPDFViewerIntegration, 
                            Strings.WebBrowserPDFViewerErrorTitle, 
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    // UNKNOWN and SUCCESS show nothing.
                    default:
                        return;
                }
            }
        }

        public ViewState DetectPDFState(WebBrowserDocumentCompletedEventArgs e, WebBrowser browser)
        {
            var state = ViewState.UNKNOWN;
            if (e != null && e.Url != null && 
                e.Url.AbsolutePath.EndsWith(".pdf", true, CultureInfo.CurrentCulture))
            {
                // A .pdf URL counts as a success unless the browser reports Complete with
                // non-empty DocumentText. A null argument or a URL that is not a .pdf stays
                // UNKNOWN.
                state = ViewState.SUCCESS;

                var documentType = browser.DocumentType;
                var documentText = browser.DocumentText;
                var readyState = browser.ReadyState;
                if (!string.IsNullOrEmpty(documentText) && readyState == WebBrowserReadyState.Complete)
                {
                    if (logPDFIntegrationError)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.WARN, LogManager.LogType.LOG_ALL_CLIENT,
                                        string.Format("Viewing a PDF-File in the Browser failed. Document-Title:{0}, Document-Type:{1}, Document-Length:{2}", 
                                            browser.DocumentTitle, documentType, documentText.Length));

                        // only log once per application runtime, to avoid congesting the logs!
                        logPDFIntegrationError = false;
                    }

                    // An empty DocumentType maps to TYPE_NOT_SUPPORTED. Any other type maps to
                    // IEINTEGRATION_DISABLED.
                    if (string.IsNullOrEmpty(documentType))
                    {
                        state = ViewState.TYPE_NOT_SUPPORTED;
                    }
                    else
                    {
                        state = ViewState.IEINTEGRATION_DISABLED;
                    }
                }
            }
            return state;
        }

        /// <summary>
        /// Starts true and is cleared after the first logged failure, so later failures on this
        /// instance are not logged.
        /// </summary>
        bool logPDFIntegrationError = true;
    }
}
