/*
 * Reply to a posted log or service request; its constructor keeps nothing from the document.
 */
using System.Xml;
using System.Web;

namespace WelleTro.SELLAZAUpdate.Client
{
    public class PostLogResponse
    {

        public PostLogResponse(XmlDocument xmlDocument)
        {
        }
    }
}
