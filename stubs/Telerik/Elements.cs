// Stand-in for Telerik's element tree (Telerik.WinControls), written from PCHousehold's LiquidityView: the root element the
// designer code sets, the chart element with its background picture and legend.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Telerik.WinControls
{
    public class RadElement
    {
    }

    /// <summary>The control's root element; its settings come from the designer's resources and change nothing drawn here.</summary>
    public class RootRadElement : RadElement
    {
        public string AccessibleDescription { get; set; }
        public string AccessibleName { get; set; }
        public ContentAlignment Alignment { get; set; }
        public float AngleTransform { get; set; }
        public bool FlipText { get; set; }
        public Padding Margin { get; set; }
        public string Text { get; set; }
        public Orientation TextOrientation { get; set; }
    }
}

namespace Telerik.WinControls.UI
{
    /// <summary>The chart element: the picture drawn under the chart and the legend.</summary>
    public class RadChartElement : RadElement
    {
        public Image BackgroundImage { get; set; }
        public ImageLayout BackgroundImageLayout { get; set; }
        public ChartLegendElement LegendElement { get; } = new ChartLegendElement();
        public bool ShowLegend { get; set; }
    }

    public class ChartLegendElement
    {
        /// <summary>One item per series added to the chart.</summary>
        public List<LegendItem> Items { get; } = new List<LegendItem>();
    }

    public class LegendItem
    {
        public LegendItem(ChartSeries series)
        {
            Series = series;
        }

        public ChartSeries Series { get; }
    }
}
