using System;

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>
    /// Asks for the PayNet participant id (PID) and password for deactivating the e-bill link,
    /// and sends the deactivation.
    /// </summary>
    public class DlgPayNetDeactivate : DlgPayNetActivate
    {
        public DlgPayNetDeactivate()
        {
            Name = "DlgPayNetDeactivate";
            lbIntro.Text = "Geben Sie zum Deaktivieren Ihre PayNet-Teilnehmernummer (PID) und Ihr Passwort ein.";
            tbPasswordRepeat.Visible = false;
            lbPasswordRepeat.Visible = false;
        }

        /// <summary>
        /// Sends the deactivation and tells the user the outcome (see SendActivation).
        /// </summary>
        public bool SendDeactivation()
        {
            return Send(Strings.PayNetMessageDeactivationError);
        }
    }
}
