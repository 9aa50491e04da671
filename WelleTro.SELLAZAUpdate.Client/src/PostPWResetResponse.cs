/*
 * Reply to a password reset request; its constructor keeps nothing from the document.
 */
using System.Xml;
using System.Web;

namespace WelleTro.SELLAZAUpdate.Client
{
    public class PostPWResetResponse
    {

        public PostPWResetResponse(XmlDocument xmlDocument)
        {
        }
    }
}
