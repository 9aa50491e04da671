/*
 * Holds one GGdiPlusDeviceContext, built once by the static constructor and shared by all callers.
 */
namespace ZalroRix.Shared.GUI.Controls.GMarkupLabel
{
    public static class Globals
    {
        public static readonly GGdiPlusDeviceContext GdiPlusDevice;
        static Globals()
        {
            GdiPlusDevice = new GGdiPlusDeviceContext();
        }
    }
}
