// Written anew (not in the tree): the shadow LineChart draws under its line, from its callers.
using System.ComponentModel;
using System.Drawing;

namespace WebChart {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ChartShadow {

		private bool visible = true;
		private Color color = Color.LightGray;
		private int offsetX = 2;
		private int offsetY = 2;

		[NotifyParentProperty(true)]
		[DefaultValue(true)]
		public bool Visible {
			get {return visible;}
			set {visible = value;}
		}

		[NotifyParentProperty(true)]
		[DefaultValue(typeof(Color), "LightGray")]
		public Color Color {
			get {return color;}
			set {color = value;}
		}

		/// <summary>Pixels to the right of the line.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue(2)]
		public int OffsetX {
			get {return offsetX;}
			set {offsetX = value;}
		}

		/// <summary>Pixels below the line.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue(2)]
		public int OffsetY {
			get {return offsetY;}
			set {offsetY = value;}
		}
	}
}
