// Written anew (not in the tree): the engine of this WebChart copy, from its callers (PCHousehold's BalanceGraph.LoadChart and the
// chart classes here). GetBitmap draws the titles, the legend, the value grid, the axis values and every chart with
// System.Drawing into a bitmap of the engine's size.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace WebChart {
	public enum GridLines {
		None,
		Horizontal
	}

	public class ChartEngine {

		private ChartCollection charts;
		private ChartLegend legend = new ChartLegend();
		/// <summary>Pixels per point slot, set by GetBitmap for the charts' Render.</summary>
		internal float scaleX;
		/// <summary>Pixels per value unit, negative because values grow upwards; set by GetBitmap.</summary>
		internal float scaleY;

		public ChartEngine() {
			charts = new ChartCollection(this);
			Size = new Size(400, 300);
			XValuesInterval = 1;
			XTicksInterval = 1;
			YValuesFormat = "{0}";
			ShowTitlesOnBackground = true;
		}

		public Size Size {get; set;}

		public ChartCollection Charts {
			get {return charts;}
			set {charts = value;}
		}

		public ChartLegend Legend {
			get {return legend;}
		}

		/// <summary>No text is drawn for a null title.</summary>
		public ChartText Title {get; set;}

		public ChartText XTitle {get; set;}

		public ChartText YTitle {get; set;}

		public bool ShowXValues {get; set;}

		public bool ShowYValues {get; set;}

		/// <summary>Every how many points an x value is written, centred over its points.</summary>
		public int XValuesInterval {get; set;}

		/// <summary>Every how many points a tick marks the x axis.</summary>
		public int XTicksInterval {get; set;}

		/// <summary>Value step of the y values and grid lines; 0 or less draws them at a tenth of the value range.</summary>
		public int YValuesInterval {get; set;}

		/// <summary>Composite format of a y value, for example "{0:###,##0}".</summary>
		public string YValuesFormat {get; set;}

		/// <summary>Blank margin around the whole picture.</summary>
		public int Padding {get; set;}

		/// <summary>Room left of the plot for the y values.</summary>
		public int LeftChartPadding {get; set;}

		/// <summary>Room below the plot, above the x values.</summary>
		public int BottomChartPadding {get; set;}

		public bool HasChartLegend {get; set;}

		/// <summary>True: the titles are drawn on the background around the plot and take room from it; false: over the plot's edges.</summary>
		[DefaultValue(true)]
		public bool ShowTitlesOnBackground {get; set;}

		public GridLines GridLines {get; set;}

		/// <summary>
		/// Draws every chart. The value axis always includes 0 and is widened to whole steps, so min -5 and max 42
		/// with a step of 10 give -10 to 50.
		/// </summary>
		public Bitmap GetBitmap() {
			Bitmap bitmap = new Bitmap(Math.Max(Size.Width, 1), Math.Max(Size.Height, 1));
			using(Graphics graphics = Graphics.FromImage(bitmap)) {
				graphics.Clear(Color.White);
				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				Rectangle area = new Rectangle(Padding, Padding, bitmap.Width - 2 * Padding, bitmap.Height - 2 * Padding);

				area = DrawTitle(graphics, Title, area, false, false);
				if(HasChartLegend) {
					int width = Math.Min(legend.Width, area.Width / 2);
					Rectangle column = legend.Position == LegendPosition.Left
						? new Rectangle(area.Left, area.Top, width, area.Height)
						: new Rectangle(area.Right - width, area.Top, width, area.Height);
					legend.Render(graphics, column, charts);
					area.Width -= width + 8;
					if(legend.Position == LegendPosition.Left) {
						area.X += width + 8;
					}
				}
				area = DrawTitle(graphics, YTitle, area, true, false);
				area = DrawTitle(graphics, XTitle, area, false, true);

				Font font = ChartText.DefaultFont;
				Rectangle plot = new Rectangle(area.Left + LeftChartPadding, area.Top,
					area.Width - LeftChartPadding, area.Height - BottomChartPadding - (ShowXValues ? font.Height + 4 : 0));
				if(plot.Width < 10 || plot.Height < 10) {
					return bitmap;
				}
				RenderPlot(graphics, plot, font);
			}
			return bitmap;
		}

		private void RenderPlot(Graphics graphics, Rectangle plot, Font font) {
			float min = 0;
			float max = 0;
			int points = 0;
			foreach(Chart chart in charts) {
				float chartMin, chartMax, mean;
				int first, last;
				chart.GetMinMaxMeanValue(out chartMin, out chartMax, out mean);
				chart.GetMinMaxXValue(out first, out last);
				min = Math.Min(min, chartMin);
				max = Math.Max(max, chartMax);
				points = Math.Max(points, last);
			}
			if(max <= min) {
				max = min + 1;
			}
			float step = YValuesInterval > 0 ? YValuesInterval : (max - min) / 10;
			if((max - min) / step > 100) {
				step = (max - min) / 10;
			}
			float bottom = (float)Math.Floor(min / step) * step;
			float top = (float)Math.Ceiling(max / step) * step;

			scaleX = points > 0 ? (float)plot.Width / points : plot.Width;
			scaleY = -plot.Height / (top - bottom);
			float zeroY = plot.Bottom + bottom * -scaleY;

			StringFormat right = new StringFormat();
			right.Alignment = StringAlignment.Far;
			right.LineAlignment = StringAlignment.Center;
			for(float value = bottom; value <= top + step / 2; value += step) {
				float y = zeroY + value * scaleY;
				if(GridLines == GridLines.Horizontal) {
					graphics.DrawLine(Pens.Gainsboro, plot.Left, y, plot.Right, y);
				}
				if(ShowYValues) {
					string text = String.Format(CultureInfo.CurrentCulture, YValuesFormat, value);
					graphics.DrawString(text, font, Brushes.Black, new RectangleF(plot.Left - LeftChartPadding, y - font.Height, LeftChartPadding - 4, 2 * font.Height), right);
				}
			}

			graphics.DrawRectangle(Pens.Gray, plot);
			graphics.DrawLine(Pens.Black, plot.Left, zeroY, plot.Right, zeroY);

			if(charts.Count > 0 && points > 0) {
				StringFormat centre = new StringFormat(StringFormatFlags.NoWrap);
				centre.Alignment = StringAlignment.Center;
				for(int index = 0; index < points; index++) {
					float x = plot.Left + index * scaleX;
					if(XTicksInterval > 0 && index % XTicksInterval == 0) {
						graphics.DrawLine(Pens.Gray, x, plot.Bottom, x, plot.Bottom + 4);
					}
					if(ShowXValues && XValuesInterval > 0 && index % XValuesInterval == 0 && index < charts[0].Data.Count) {
						float width = Math.Min(XValuesInterval, points - index) * scaleX;
						graphics.DrawString(charts[0].Data[index].XValue, font, Brushes.Black,
							new RectangleF(x, plot.Bottom + BottomChartPadding, width, font.Height + 4), centre);
					}
				}
			}

			graphics.SetClip(plot);
			graphics.TranslateTransform(plot.Left, zeroY);
			foreach(Chart chart in charts) {
				chart.Render(graphics, plot.Width, plot.Height);
			}
			graphics.ResetTransform();
			graphics.ResetClip();
		}

		/// <summary>
		/// Draws a title at the top (or bottom, or left edge for a vertical one) of the area and returns the area that
		/// is left; a title drawn over the plot (ShowTitlesOnBackground off) takes no room.
		/// </summary>
		private Rectangle DrawTitle(Graphics graphics, ChartText title, Rectangle area, bool left, bool bottom) {
			if(title == null || String.IsNullOrEmpty(title.Text)) {
				return area;
			}
			Font font = title.Font ?? ChartText.DefaultFont;
			int size = font.Height + 4;
			RectangleF place = left ? new RectangleF(area.Left, area.Top, size, area.Height)
				: bottom ? new RectangleF(area.Left, area.Bottom - size, area.Width, size)
				: new RectangleF(area.Left, area.Top, area.Width, size);
			using(Brush brush = new SolidBrush(title.ForeColor)) {
				graphics.DrawString(title.Text, font, brush, place, title.StringFormat);
			}
			if(!ShowTitlesOnBackground) {
				return area;
			}
			if(left) {
				return new Rectangle(area.Left + size, area.Top, area.Width - size, area.Height);
			}
			return bottom ? new Rectangle(area.Left, area.Top, area.Width, area.Height - size)
				: new Rectangle(area.Left, area.Top + size, area.Width, area.Height - size);
		}
	}
}
