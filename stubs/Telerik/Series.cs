// Stand-in for Telerik's chart series and data points (Telerik.WinControls.UI, Telerik.Charting), written from
// PCHousehold's LiquidityView: categorical points collected per series, drawn as bars or as a line by RadChartView.
using System.Collections.ObjectModel;
using System.Drawing;
using Telerik.Charting;

namespace Telerik.Charting
{
    public class DataPoint
    {
    }

    public class CategoricalDataPoint : DataPoint
    {
        public object Category { get; set; }
        public double Value { get; set; }
    }
}

namespace Telerik.WinControls.UI
{
    public abstract class ChartSeries
    {
        protected ChartSeries()
        {
            new ChartDataPointCollection(this);
        }

        /// <summary>The series' points: the last collection created for it.</summary>
        public ChartDataPointCollection DataPoints { get; internal set; }
        public string LegendTitle { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
    }

    public class LineSeries : ChartSeries
    {
    }

    public class BarSeries : ChartSeries
    {
    }

    /// <summary>The points of one series; creating it for a series makes it that series' points.</summary>
    public class ChartDataPointCollection : Collection<DataPoint>
    {
        public ChartDataPointCollection(ChartSeries owner)
        {
            owner.DataPoints = this;
        }

        public T Get<T>(int index) where T : DataPoint
        {
            return (T)this[index];
        }
    }
}
