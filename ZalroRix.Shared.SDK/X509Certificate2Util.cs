using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace ZalroRix.Shared.SDK
{
    public static class X509Certificate2Util
    {
        /// <summary>
        /// Checks the Authenticode certificate of a program file: the file must be signed, the certificate
        /// subject must name subjectName, its thumbprint be one of allowedThumbprints (when any are given)
        /// and its chain be valid. A thumbprint found valid before is taken from validCertCache (when given)
        /// and added to it. On failure errorTitle and errorText say why; wording names the program for them.
        /// </summary>
        public static bool VerifyExeCertificate(string exePathFileName, string wording, string subjectName, ref string errorTitle, ref string errorText, List<string> validCertCache, string[] allowedThumbprints)
        {
            X509Certificate2 certificate;
            try
            {
                certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(exePathFileName));
            }
            catch (Exception ex) when (ex is CryptographicException || ex is System.IO.IOException || ex is UnauthorizedAccessException)
            {
                errorTitle = string.Format("{0}: Die Datei ist nicht digital signiert.", wording);
                errorText = string.Format("ExeFile = \"{0}\"\n{1}", exePathFileName, ex.Message);
                return false;
            }

            string thumbprint = certificate.Thumbprint;
            if (validCertCache != null && validCertCache.Contains(thumbprint))
                return true;

            if (string.IsNullOrEmpty(subjectName) || certificate.Subject.IndexOf(subjectName, StringComparison.OrdinalIgnoreCase) < 0)
            {
                errorTitle = string.Format("{0}: Die Datei ist nicht vom erwarteten Herausgeber signiert.", wording);
                errorText = string.Format("ExeFile = \"{0}\"\nSubject = \"{1}\"", exePathFileName, certificate.Subject);
                return false;
            }

            if (allowedThumbprints != null && Array.Exists(allowedThumbprints, t => !string.IsNullOrEmpty(t))
                && !Array.Exists(allowedThumbprints, t => string.Equals(t, thumbprint, StringComparison.OrdinalIgnoreCase)))
            {
                errorTitle = string.Format("{0}: Das Zertifikat der Datei ist nicht zugelassen.", wording);
                errorText = string.Format("ExeFile = \"{0}\"\nThumbprint = {1}", exePathFileName, thumbprint);
                return false;
            }

            using (X509Chain chain = new X509Chain())
            {
                if (!chain.Build(certificate))
                {
                    List<string> states = new List<string>();
                    foreach (X509ChainStatus status in chain.ChainStatus)
                        states.Add(status.StatusInformation.Trim());
                    errorTitle = string.Format("{0}: Das Zertifikat der Datei ist ungültig.", wording);
                    errorText = string.Format("ExeFile = \"{0}\"\n{1}", exePathFileName, string.Join("\n", states));
                    return false;
                }
            }

            if (validCertCache != null)
                validCertCache.Add(thumbprint);
            return true;
        }
    }
}
