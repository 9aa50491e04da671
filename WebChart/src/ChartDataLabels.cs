// Written anew (not in the tree): the value labels a chart draws over its points (Chart.RenderDataLabels), from its callers.
using System.ComponentModel;
using System.Drawing;

namespace WebChart {
	public enum DataLabelPosition {
		Above,
		Center
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ChartDataLabels {

		internal bool visible;
		internal bool showValue = true;
		internal bool showLegend;
		internal bool showXTitle;
		internal bool showZeroValues;
		internal string numberFormat = "";
		internal string separator = " ";
		/// <summary>Widest label in point slots; 0 or less allows the whole chart width.</summary>
		internal int maxPointsWidth;
		internal Font font;
		internal Color foreColor = Color.Black;
		internal ChartInterior background = new ChartInterior();
		internal ChartLine border = new ChartLine();
		internal DataLabelPosition position = DataLabelPosition.Above;

		[NotifyParentProperty(true)]
		public ChartInterior Background {
			get {return background;}
		}

		[NotifyParentProperty(true)]
		[DefaultValue(DataLabelPosition.Above)]
		public DataLabelPosition Position {
			get {return position;}
			set {position = value;}
		}
	}
}
