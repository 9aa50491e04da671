using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace ZalroRix.Shared.SDK
{
    public static class Cryptui
    {
        /// <summary>
        /// Shows the certificate that signed the file in the system's certificate dialog. Where the
        /// runtime has no such dialog (Mono) the certificate is shown as text.
        /// </summary>
        public static void ShowUiDlgSignerInfo(string fileName, IntPtr hwndParent)
        {
            IWin32Window owner = Control.FromHandle(hwndParent);
            X509Certificate2 certificate;
            try
            {
                certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(fileName));
            }
            catch (CryptographicException)
            {
                MessageBox.Show(owner, "Die Datei ist nicht digital signiert.", Path.GetFileName(fileName), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                X509Certificate2UI.DisplayCertificate(certificate, hwndParent);
            }
            catch (Exception ex) when (ex is NotImplementedException || ex is PlatformNotSupportedException)
            {
                MessageBox.Show(owner, certificate.ToString(true), Path.GetFileName(fileName), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
