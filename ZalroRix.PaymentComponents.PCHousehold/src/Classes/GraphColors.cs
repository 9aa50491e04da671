/*
 * Holds a fixed palette of ten colors, filled once by the static constructor, and hands one out
 * for any index, so callers can color successive items such as chart slices without running out of
 * colors.
 */
using System.Drawing;

namespace ZalroRix.PaymentComponents.PCHousehold.Classes
{
    public class GraphColors
    {
        public static Color[] sliceColor;

        static GraphColors()
        {
            sliceColor = new Color[10];
            sliceColor[0] = System.Drawing.Color.Red;
            sliceColor[1] = System.Drawing.Color.LightBlue;
            sliceColor[2] = System.Drawing.Color.Orange;
            sliceColor[3] = System.Drawing.Color.Lime;
            sliceColor[4] = System.Drawing.Color.Brown;
            sliceColor[5] = System.Drawing.Color.Blue;
            sliceColor[6] = System.Drawing.Color.Yellow;
            sliceColor[7] = System.Drawing.Color.Green;
            sliceColor[8] = System.Drawing.Color.Purple;
            sliceColor[9] = System.Drawing.Color.LightGreen;
        }

        #region Public Methods


        public static Color GetColor(int index)
        {
            // Modulo 10 wraps larger indices back into the palette: index 12 gives entry 2,
            // Orange.
            return sliceColor[index % 10];
        }
        #endregion
    }
}
