// Written anew (not in the tree): the marker LineChart draws on each point; the only marker the callers use is the empty one.
using System.Drawing;

namespace WebChart {
	public class LineMarker {

		/// <summary>Draws nothing; the default marker of every chart.</summary>
		public static readonly LineMarker EmptyLineMarker = new LineMarker();

		/// <summary>Draws the marker centred on the point x, y of the plot.</summary>
		public virtual void Render(Graphics graphics, int x, int y) {
		}
	}
}
