namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211
{
    public static class BriritorOfxConstants
    {
        /// <summary>
        /// Default service address when the config does not override it.
        /// </summary>
        public static readonly string URL = "https://ofxch.briritor.com/ofx/2_1_1/";
        public static readonly string USER_AGENT = Jobs.BriritorOfx.BriritorOfxConstants.USER_AGENT;
        // The OFX 2.1.1 messages are exchanged as UTF-8, as the requests are sent.
        public static readonly string ENCODING = "UTF-8";
    }
}
