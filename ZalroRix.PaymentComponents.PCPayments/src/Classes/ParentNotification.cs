/*
 * Base for the notification types: the constructor creates a Notification instance, and LoadXml
 * passes an XML string to its DeserializeObject.
 */
namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    public class ParentNotification
    {
        public Notification xmlNotification;
        public ParentNotification()
        {
            this.xmlNotification = new Notification();
        }

        public void LoadXml(string xml)
        {
            this.xmlNotification.DeserializeObject(xml);
        }
    }
}
