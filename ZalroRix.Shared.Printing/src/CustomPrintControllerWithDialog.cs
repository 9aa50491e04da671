#region packages

using System.Drawing.Printing;
using System.Windows.Forms;

#endregion packages

namespace ZalroRix.Shared.Printing
{
    #region classes

    /// <summary>
    /// printing With Dialog
    /// </summary>
    public class CustomPrintControllerWithDialog : PrintController
    {
        #region attributes

        /// <summary> underlying print controller </summary>
        private readonly PrintController controller;

        /// <summary> printing dialog </summary>
        private CustomPrintDialog printDialog;

        /// <summary> state of printing dlialog </summary>
        private bool printingCancelled;

        /// <summary>print page no </summary>
        private int pageNo = 1;

        /// <summary> set start page</summary>
        public int StartPage
        {
            // Must be set before printing starts, because OnStartPage counts up from this value.
            set => pageNo = value;
        }

        #endregion attributes

        #region constructor

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="controller"> underlying print controller </param>
        public CustomPrintControllerWithDialog(PrintController controller)
        {
            this.controller = controller;
        }

        #endregion constructor

        #region public methods

        /// <summary>
        /// called on start print
        /// </summary>
        /// <param name="document"> pointer to PrintDocument</param>
        /// <param name="e"> PrintEventArgs event</param>
        public override void OnStartPrint(PrintDocument document,
            PrintEventArgs e)
        {
            // Disables the first open form so the user cannot act on it while pages print.
            // OnEndPrint enables it again.
            Application.OpenForms[0].Enabled = false;
            OpenPrintDialog(document.DocumentName);
            controller.OnStartPrint(document, e);
        }

        /// <summary>
        /// called on page start
        /// </summary>
        /// <param name="document"> pointer to PrintDocument</param>
        /// <param name="e"> PrintPageEventArgs event</param>
        /// <returns> graphics object for printing</returns>
        public override System.Drawing.Graphics OnStartPage(PrintDocument document,
            PrintPageEventArgs e)
        {
            // The first page keeps the dialog's initial text. With the default start of 1, the
            // label first shows page 2. With StartPage = 3, the first page shown is 3.
            if (pageNo > 1)
            {
                printDialog.lblText.Text = string.Format(Strings.String2, pageNo);
            }
            pageNo++;

            // Printing runs on the UI thread. Pumping messages here lets the progress dialog
            // repaint and lets a Cancel click run printDialog_Cancelled. Without it the flag could
            // not change until printing ends.
            Application.DoEvents();
            // Cancellation takes effect only at the start of the next page, and is passed on to
            // the wrapped controller.
            e.Cancel = printingCancelled;
            return controller.OnStartPage(document, e);
        }

        /// <summary>
        /// called on page end
        /// </summary>
        /// <param name="document"> pointer to PrintDocument</param>
        /// <param name="e"> PrintPageEventArgs event</param>
        public override void OnEndPage(PrintDocument document,
            PrintPageEventArgs e)
        {
            controller.OnEndPage(document, e);
        }

        /// <summary>
        /// called on print end
        /// </summary>
        /// <param name="document"> pointer to PrintDocument</param>
        /// <param name="e"> PrintEventArgs event</param>
        public override void OnEndPrint(PrintDocument document,
            PrintEventArgs e)
        {
            // The form is enabled again before the dialog closes and before the wrapped controller
            // finishes.
            Application.OpenForms[0].Enabled = true;
            printDialog.Close();
            controller.OnEndPrint(document, e);
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// open print dialog
        /// </summary>
        /// <param name="documentName"> document name to be displayed in printing dialog</param>
        private void OpenPrintDialog(string documentName)
        {
            printDialog = new CustomPrintDialog();
            printDialog.Text = documentName;
            printDialog.CancelClicked += printDialog_Cancelled;
            printDialog.Show();
        }

        /// <summary>
        /// printing canceled by user
        /// </summary>
        private void printDialog_Cancelled()
        {
            // Only records the request. OnStartPage acts on it.
            printingCancelled = true;
        }

        #endregion private methods
    }

    #endregion classes
}
