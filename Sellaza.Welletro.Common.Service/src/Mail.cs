/*
 * Builds and sends one SMTP message: the constructor reads host, port, sender, test address and
 * timeout from appSettings, CreateMail starts a new MailMessage, AddRecipient and AddAttachment
 * extend it, and Send delivers it over the network. CreateMail must run first, since the other
 * methods use the message it creates. When a test address is set, mail goes only to it: CreateMail
 * uses it in place of the given address and AddRecipient ignores further recipients.
 */
using Sellaza.Welletro.DotNetExtensions;
using System.Configuration;
using System.Net.Mail;
using System.IO;

namespace Sellaza.Welletro.Common.Service
{
    public class Mail
    {
        private string host;
        private int port;
        private string sender;
        private int timeout;
        /// <summary>
        /// Test address; when visible it replaces all real recipients.
        /// </summary>
        private string testingTo;

        private MailMessage mail;

        public string Host { get => host; set => host = value; }
        public int Port { get => port; set => port = value; }
        public string Sender { get => sender; set => sender = value; }
        public int Timeout { get => timeout; set => timeout = value; }
        public string TestingTo { get => testingTo; set => testingTo = value; }

        public enum RecipientType { To, CC, BCC };

        /// <summary>
        /// The host argument is only a fallback: a visible MailHost setting replaces it, and Host
        /// stays null when neither is visible.
        /// </summary>
        public Mail(string host = "")
        {
            port = 25;
            // In milliseconds, as SmtpClient.Timeout expects, so 30000 is 30 seconds.
            timeout = 30000;

            #region Configuratie Bestand lezen

            string configHost = null;
            NameValueCollections.TryGetValue(ConfigurationManager.AppSettings, "MailHost", ref configHost);
            if (configHost.IsVisible())
                host = configHost;
            NameValueCollections.TryGetValue(ConfigurationManager.AppSettings, "MailPort", ref port);
            // A missing MailSender or MailTestTo key sets the field to null, while a missing
            // MailPort or MailTimeout key keeps 25 and 30000.
            NameValueCollections.TryGetValue(ConfigurationManager.AppSettings, "MailSender", ref sender);
            NameValueCollections.TryGetValue(ConfigurationManager.AppSettings, "MailTestTo", ref testingTo);
            NameValueCollections.TryGetValue(ConfigurationManager.AppSettings, "MailTimeout", ref timeout);

            if (host.IsVisible())
                Host = host;

            #endregion
        }

        public void CreateMail(string from, string to, string subject, string body)
        {
            // Each call replaces any message built earlier, dropping its recipients and
            // attachments.
            mail = new MailMessage();
            mail.From = new MailAddress(from);

            if (Sender.IsVisible())
                mail.Sender = new MailAddress(Sender);

            // MailAddressCollection.Add accepts a comma-separated list, so one string can carry
            // several addresses.
            if (TestingTo.IsVisible())
                mail.To.Add(TestingTo);
            else if (to.IsVisible())
                mail.To.Add(to);

            mail.Subject = subject;
            mail.Body = body;
        }

        public void AddAttachment(Stream attachment, string name)
        {
            Attachment atc = new Attachment(attachment, name);
            mail.Attachments.Add(atc);
        }

        public void AddAttachment(string fileName)
        {
            Attachment atc = new Attachment(fileName);
            mail.Attachments.Add(atc);
        }

        public void AddRecipient(string recipient, string recipientDisplayName, RecipientType recipientType = RecipientType.To)
        {
            string recipientAddress = GetAddress(recipient, recipientDisplayName);
            AddRecipient(recipientAddress, recipientType);
        }

        public void AddRecipient(string recipient, RecipientType recipientType = RecipientType.To)
        {
            if (TestingTo.IsInvisible())
            {
                switch (recipientType)
                {

                    case RecipientType.CC:
                        mail.CC.Add(recipient);
                        break;

                    case RecipientType.BCC:
                        mail.Bcc.Add(recipient);
                        break;

                    default:
                        mail.To.Add(recipient);
                        break;
                }
            }
        }

        public void Send()
        {
            // A new client per send, using Host, Port and Timeout as they are at this moment.
            SmtpClient smtpClient = new SmtpClient(Host, Port);
            smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
            smtpClient.Timeout = Timeout;
            smtpClient.Send(mail);
        }

        public static string GetAddress(string email, string displayName)
        {
            // Builds a display-name address, e.g. GetAddress(e, "Sales") gives "Sales <e>".
            return $"{displayName} <{email}>";
        }
    }
}
