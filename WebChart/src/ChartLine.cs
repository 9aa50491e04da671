// Written anew (not in the tree): the pen of a chart's line and of a label border, from its callers in Chart and LineChart.
using System.ComponentModel;
using System.Drawing;

namespace WebChart {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ChartLine {

		private Color color = Color.Black;
		private float width = 1;

		[NotifyParentProperty(true)]
		[DefaultValue(typeof(Color), "Black")]
		public Color Color {
			get {return color;}
			set {color = value;}
		}

		[NotifyParentProperty(true)]
		[DefaultValue(1f)]
		public float Width {
			get {return width;}
			set {width = value;}
		}

		/// <summary>A new pen the caller disposes.</summary>
		public Pen GetPen(Graphics graphics) {
			return new Pen(color, width);
		}
	}
}
