// Written anew (not in the tree): the fill of a chart, of the legend and of a label background, from its callers.
using System.ComponentModel;
using System.Drawing;

namespace WebChart {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ChartInterior {

		private Color color = Color.White;

		[NotifyParentProperty(true)]
		[DefaultValue(typeof(Color), "White")]
		public Color Color {
			get {return color;}
			set {color = value;}
		}

		/// <summary>A new brush the caller disposes.</summary>
		public Brush GetBrush(Graphics graphics) {
			return new SolidBrush(color);
		}
	}
}
