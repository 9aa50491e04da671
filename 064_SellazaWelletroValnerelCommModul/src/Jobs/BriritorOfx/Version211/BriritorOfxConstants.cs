namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211
{
    public static class BriritorOfxConstants
    {
        /// <summary>
        /// Default service address when the config does not override it.
        /// </summary>
        public static readonly string URL = "https://ofxch.briritor.com/ofx/2_1_1/";
    }
}
