/*
 * Shows a standard open-file dialog and returns the chosen path, or an empty string when nothing
 * is chosen.
 */
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    public class EsrV11Import
    {
        public string ImportFile()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.ShowDialog();
                return dialog.FileName;
            }
        }
    }
}
