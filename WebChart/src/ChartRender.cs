// Written anew (the rest of the partial Chart was not in the tree): the drawing member every chart type overrides and
// ChartEngine.GetBitmap calls.
using System.Drawing;

namespace WebChart {
	public abstract partial class Chart {

		/// <summary>
		/// Draws the chart into the plot area of width x height pixels. The engine has moved the origin to the plot's
		/// left edge at the value 0 and set scaleX and scaleY, so a point's pixel position is its slot times scaleX
		/// and its value times scaleY (negative: values grow upwards).
		/// </summary>
		public abstract void Render(Graphics graphics, int width, int height);
	}
}
