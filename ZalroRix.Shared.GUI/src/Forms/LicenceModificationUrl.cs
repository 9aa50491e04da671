/*
 * Accumulates name=value query pairs behind a base URL; reading Url joins the base with the
 * encoded query built so far.
 */
using System.Text;
using System.Web;

namespace ZalroRix.Shared.GUI.Forms
{
    class LicenceModificationUrl
    {
        private string searchpath;
        private string url;

        public string Url
        {
            get
            {
                return (this.url + HttpUtility.UrlEncode(this.searchpath, Encoding.Default));
            }
        }

        public LicenceModificationUrl(string baseurl)
        {
            this.searchpath = "?";
            this.url = baseurl;
        }

        public void AddParameter(string parametername, string parametervalue)
        {
            // Each pair keeps a trailing "&", so AddParameter("a","b") turns "?" into "?a=b&".
            this.searchpath = this.searchpath + parametername + "=" + HttpUtility.UrlEncode(parametervalue, Encoding.Default) + "&";
        }

    }

}
