// Stand-in for Telerik's chart axes, area and grid (Telerik.WinControls.UI, Telerik.Charting), written from
// PCHousehold's LiquidityView: the axis titles and the grid settings RadChartView draws with.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Telerik.Charting
{
    public enum AxisType
    {
        First
    }
}

namespace Telerik.WinControls.UI
{
    public abstract class Axis
    {
        public string Title { get; set; }
    }

    /// <summary>The category (horizontal) axis: one slot per category in the order the series bring them.</summary>
    public class CategoricalAxis : Axis
    {
    }

    /// <summary>The value (vertical) axis.</summary>
    public class LinearAxis : Axis
    {
        public Telerik.Charting.AxisType AxisType { get; set; }
    }

    public class CartesianArea
    {
        private readonly CartesianGrid grid = new CartesianGrid();

        public bool ShowGrid { get; set; }

        public T GetGrid<T>() where T : CartesianGrid
        {
            return (T)grid;
        }
    }

    /// <summary>Stripes are the grid lines, fills the alternate bands between them.</summary>
    public class CartesianGrid
    {
        public Color ForeColor { get; set; } = Color.LightGray;
        public DashStyle BorderDashStyle { get; set; }
        public bool DrawHorizontalStripes { get; set; } = true;
        public bool DrawVerticalStripes { get; set; }
        public bool DrawHorizontalFills { get; set; }
        public bool DrawVerticalFills { get; set; }
    }
}
