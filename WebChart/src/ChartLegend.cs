// Written anew (not in the tree): the legend ChartEngine draws beside the plot, one line per chart that shows its legend.
using System.ComponentModel;
using System.Drawing;

namespace WebChart {
	public enum LegendPosition {
		Right,
		Left
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ChartLegend {

		private ChartInterior background = new ChartInterior();
		private LegendPosition position = LegendPosition.Right;
		private int width = 100;

		[NotifyParentProperty(true)]
		public ChartInterior Background {
			get {return background;}
		}

		[NotifyParentProperty(true)]
		[DefaultValue(LegendPosition.Right)]
		public LegendPosition Position {
			get {return position;}
			set {position = value;}
		}

		/// <summary>Width in pixels; the plot gets what is left.</summary>
		[NotifyParentProperty(true)]
		[DefaultValue(100)]
		public int Width {
			get {return width;}
			set {width = value;}
		}

		/// <summary>
		/// Draws a box at the top of the given column: per chart a square in its line colour and its legend text,
		/// cut to the legend's width.
		/// </summary>
		internal void Render(Graphics graphics, Rectangle column, ChartCollection charts) {
			Font font = ChartText.DefaultFont;
			int lineHeight = font.Height + 4;
			int lines = 0;
			foreach(Chart chart in charts) {
				if(chart.ShowLegend) {
					lines++;
				}
			}
			if(lines == 0) {
				return;
			}

			Rectangle box = new Rectangle(column.Left, column.Top, column.Width, System.Math.Min(column.Height, lines * lineHeight + 8));
			using(Brush brush = background.GetBrush(graphics)) {
				graphics.FillRectangle(brush, box);
			}
			graphics.DrawRectangle(Pens.Gray, box);

			StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
			format.Trimming = StringTrimming.EllipsisCharacter;
			format.LineAlignment = StringAlignment.Center;
			int top = box.Top + 4;
			foreach(Chart chart in charts) {
				if(!chart.ShowLegend) {
					continue;
				}
				using(Brush swatch = new SolidBrush(chart.Line.Color)) {
					graphics.FillRectangle(swatch, box.Left + 4, top + (lineHeight - 10) / 2, 10, 10);
				}
				graphics.DrawString(chart.Legend, font, Brushes.Black, new RectangleF(box.Left + 18, top, box.Width - 22, lineHeight), format);
				top += lineHeight;
			}
		}
	}
}
