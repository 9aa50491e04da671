/*
 * Holds one data series and its appearance settings, and draws the series' data labels. DataBind
 * refills the point collection from an enumerable DataSource by reading the properties named by
 * DataXValueField and DataYValueField from each item. GetMinMaxMeanValue and GetMinMaxXValue
 * report the value and slot ranges of the series. RenderDataLabels measures, places and draws one
 * label per point using the scale factors of the assigned ChartEngine, so Engine must be set
 * before labels are drawn. LineChart overrides Render to draw the series and calls
 * RenderDataLabels when labels are visible.
 */
using System.Globalization;
using System;
using System.Collections;
using System.Drawing;
using System.Web.UI;
using System.ComponentModel;

namespace WebChart {
	public abstract partial class Chart {

		private string name = "";
		/// <summary>
		/// May be null if a constructor is handed null; DataBind creates a new collection in that
		/// case.
		/// </summary>
		private ChartPointCollection data;
		private ChartLine line = new ChartLine();
		private ChartInterior fill;
		/// <summary>
		/// Stays null until Engine is assigned (ChartCollection.Add does this). DataLabelMaxWidth
		/// and GetDataLabelRectangle read its size and scale factors without a null check.
		/// </summary>
		private ChartEngine engine = null;
		private string legend = "";
		internal bool showLegend = true;
		private object dataSource;
		private string dataXValueField = "";
		private string dataYValueField = "";
		internal ChartDataLabels dataLabels;
		internal ChartShadow shadow;
		/// <summary>
		/// Starts as the empty marker; LineChart calls its Render for each point while
		/// showLineMarkers is true.
		/// </summary>
		internal LineMarker lineMarker = LineMarker.EmptyLineMarker;
		internal bool showLineMarkers = true;


        protected Chart() : this(new ChartPointCollection()) {
        }

        protected Chart(ChartPointCollection data) : this(data, Color.Black) {
        }

        /// <summary>
        /// The line field's initializer has already run here, so Line is non-null when its color is
        /// set.
        /// </summary>
        protected Chart(ChartPointCollection data, Color lineColor) {
            this.data = data;
            Line.Color = lineColor;
			fill = new ChartInterior();
			dataLabels = new ChartDataLabels();
        }
       
        public void DataBind() {

            // With no source, binding is a silent no-op and existing points are kept.
            if(dataSource == null) {
                return;
            }
            if(dataSource is IEnumerable) {
                IEnumerable enumerable = (IEnumerable)dataSource;
                IEnumerator enumerator = enumerable.GetEnumerator();
                
                //clear
                if(data == null) {
                    data = new ChartPointCollection();
                }
                else {
                    // Points are cleared before the field names are checked, so a missing field
                    // name leaves the series empty when the exception below is thrown.
                    data.Clear();
                }

                // Both field names must be non-empty; either check throws ArgumentNullException
                // naming the property.
                if(dataXValueField == null || dataXValueField.Length == 0) {
                    throw new ArgumentNullException("DataXValueField", "The property DataXValueField needs to be set before calling DataBind");
                }
                if(dataYValueField == null || dataYValueField.Length == 0) {
                    throw new ArgumentNullException("DataYValueField", "The property DataYValueField needs to be set before calling DataBind");
                }

                while(enumerator.MoveNext()) {
                    object item = enumerator.Current;
                   
                    //find xvalue
                    string x = null;
                    float y;
                    object value = null;
                    
                    try {
                        // Reads the property by name through DataBinder. A string is used as is,
                        // any other value goes through ToString (an int 5 becomes "5"), and a null
                        // value leaves x null.
                        value = DataBinder.GetPropertyValue(item, dataXValueField);
                        x = value as string;
                        if(x == null && value != null) {
                            x = value.ToString();
                        }
                    }
                    catch(InvalidCastException cast) {
                        throw new InvalidCastException(String.Format("Couldn't convert x-value. to a string from {0}", value), cast);
                    }

                    try {
                        value = DataBinder.GetPropertyValue(item, dataYValueField);
                        // A database null becomes 0 rather than failing. Other values are
                        // converted with the invariant culture, so the string "3.5" gives 3.5.
                        if(value is DBNull) {
                            y = 0;
                        }
                        else {
                            y = Convert.ToSingle(value, CultureInfo.InvariantCulture);
                        }
                    }
                    catch(InvalidCastException cast) {
                        if(value == null) {
                            throw new InvalidCastException("Unable to read y-value", cast);
                        }
                        else {
                            throw new InvalidCastException("Unable to convert y-value, from " + item.GetType().ToString() + " to single", cast);
                        }
                    }
                    
                    Data.Add(new ChartPoint(x, y));
                }
            }
            else {
                throw new System.ApplicationException("Data Source has not been established");
            }
        }

        [DefaultValue("")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        public string Name {
            get {return name;}
            set {name = value;}
        }

		/// <summary>
		/// Returns the y-value minimum, maximum and mean of the points. When labels are visible,
		/// max is raised by a tenth of the range to leave room for them: min 0 and max 50 give an
		/// increment of 5 and a max of 55. If all values are equal, the increment is 0.
		/// </summary>
		public virtual void GetMinMaxMeanValue(out float min, out float max, out float mean){
			data.GetMinMaxMeanValue(out min, out max, out mean);
			
			// increment the maximum value if we are showing data labels
			// this is because the datalabels need to have a little space to draw stuff into
			if(dataLabels.visible){
				float increment = (max-min)/10;
				max+=increment;
			}
		}
		
		/// <summary>
		/// The x range is 0 to the number of points, one slot per point; with no collection it is 0
		/// to 0.
		/// </summary>
		public virtual void GetMinMaxXValue(out int min , out int max){
			min = 0;
			if(Data!=null){
				max = Data.Count;
			}
			else{
				max=0;
			}
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DefaultValue(null)]
        [Category("Appearance")]

        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Bindable(true)]
        public ChartPointCollection Data {
            get {return data;}
        }

        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public ChartLine Line {
            get {return line;}
        }

        [DefaultValue(null)]
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Bindable(true)]
        [Category("Appearance")]
        public ChartInterior Fill {
            get {return fill;}
            set {fill = value;}
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotifyParentProperty(true)]
        [Browsable(false)]
        public ChartEngine Engine {
            get {return engine;}
            set {engine = value;}
        }

        [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string Legend {
            get {return legend;}
            set {legend = value;}
        }
        
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        public bool ShowLegend {
            get {return showLegend;}
            set {showLegend = value;}
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public object DataSource {
            get {return dataSource;}
            set {
                // Null is accepted and makes DataBind a no-op; any other value must be IEnumerable
                // or ArgumentException is thrown.
                if(value != null && !(value is IEnumerable)) {
                    throw new ArgumentException("Invalid data source type");
                }
                dataSource = value;
            }
        }
        
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string DataXValueField {
            get {return dataXValueField;}
            set {dataXValueField = value;}
        }
        
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string DataYValueField {
            get {return dataYValueField;}
            set {dataYValueField = value;}
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Bindable(true)]
        [NotifyParentProperty(true)]
        [Category("Appearance")]
        public ChartDataLabels DataLabels {
            get {
                // Creates the labels object on demand if the field is null.
                if (dataLabels == null){
                    dataLabels = new ChartDataLabels();
                }
                return dataLabels;
            }
        }
        
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartShadow Shadow {
            get {
                // The shadow is created only when first requested. LineChart checks the field for
                // null first, so a chart whose Shadow was never read draws no shadow.
                if (shadow == null){
                    shadow = new ChartShadow();
                }
                return shadow;
            }
        }
        
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotifyParentProperty(true)]
        [Browsable(false)]
        public LineMarker LineMarker {
            get {return lineMarker;}
            set {lineMarker = value;}
        }
        
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public bool ShowLineMarkers {
            get {return showLineMarkers;}
            set {showLineMarkers = value;}
        }

        /// <summary>
        /// Maximum width used to wrap a label's text. A maxPointsWidth of zero or less allows the
        /// whole engine width. Otherwise the width spans that many point slots: scaleX 40 and
        /// maxPointsWidth 2 give 80 pixels, with the fraction truncated.
        /// </summary>
        protected virtual int DataLabelMaxWidth {
            get {
                if(dataLabels.maxPointsWidth <= 0) {
                    return engine.Size.Width;
                }

                return (int)(engine.scaleX * dataLabels.maxPointsWidth);
            }
        }

        /// <summary>
        /// Fills the background, outlines the rectangle with the pen and draws the text inside it
        /// with the given format.
        /// </summary>
        protected virtual void DrawDataLabel(Graphics graphics, string text, RectangleF rectangle, Pen pen, Brush backgroundBrush, StringFormat format, Brush textBrush) {
            graphics.FillRectangle(backgroundBrush, rectangle);
            graphics.DrawRectangle(pen, rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height);
            graphics.DrawString(text, dataLabels.font, textBrush, rectangle, format);
        }

        protected virtual RectangleF GetDataLabelRectangle(Graphics graphics, float value, string text, int maxWidth, int pointIndex) {
            // Measures the text wrapped at maxWidth so that the rectangle fits the lines it will
            // actually occupy.
            SizeF size = graphics.MeasureString(text, dataLabels.font, maxWidth);
            // Centers the label on the point's slot: index 2, scaleX 40 and a text width of 30
            // give 80 + 20 - 15 = 85.
            float x = pointIndex * engine.scaleX + (engine.scaleX/2) - (size.Width/2);
            float y = value * engine.scaleY;

            // Above moves the rectangle by its full height so that its far edge meets the point,
            // Center moves it by half. Any other position leaves its top edge at the point.
            if(dataLabels.position == DataLabelPosition.Above) {
                y -= size.Height;
            }
            else if(dataLabels.Position == DataLabelPosition.Center) {
                y -= (size.Height/2);
            }

            // One extra unit of width is added to the measured text width.
            return new RectangleF(x, y, size.Width + 1, size.Height);
        }

        protected virtual string GetDataLabelText(ChartPoint point) {
            // Text begins with a space. Each enabled part is joined with the separator, so with
            // legend "Sales", separator ", ", x-value "Jan", value 12.5 and format "0.0" the label
            // is " Sales, Jan, 12.5". If the value is hidden, the text ends with the separator.
            string text = " ";
            if(dataLabels.showLegend) {
                text += legend + dataLabels.separator;
            }
            if(dataLabels.showXTitle) {
                text += point.xvalue + dataLabels.separator;
            }
            if(dataLabels.showValue) {
                text += point.yvalue.ToString(dataLabels.numberFormat, CultureInfo.InvariantCulture);
            }
            return text;
        }

		/// <summary>
		/// Creates the format, brushes and pen once for all points and disposes the brushes and pen
		/// after the loop. Font, background, border and colours come from the data labels settings.
		/// </summary>
		protected virtual void RenderDataLabels(Graphics graphics){
            // Falls back to the shared ChartText default font when none was set.
            if(dataLabels.font == null) {
                dataLabels.font = ChartText.DefaultFont;
            }

            int maxWidth = DataLabelMaxWidth;
			int pointIndex = 0;
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Near;

            Brush backgroundBrush = dataLabels.background.GetBrush(graphics);
            Pen pen = dataLabels.border.GetPen(graphics);
            Brush textBrush = new SolidBrush(dataLabels.foreColor);

			foreach(ChartPoint point in data) {
                string text = GetDataLabelText(point);
                RectangleF textRectangle = GetDataLabelRectangle(graphics, point.yvalue, text, maxWidth, pointIndex);
				// The index advances even for labels that are skipped below, so each label stays
				// aligned with its own point's slot.
				pointIndex++;
                
                // Points whose value is exactly 0 get no label unless showZeroValues is set.
                if(point.yvalue != 0 || dataLabels.showZeroValues) {
                    DrawDataLabel(graphics, text, textRectangle, pen, backgroundBrush, format, textBrush);
                }
			}

            textBrush.Dispose();
            pen.Dispose();
            backgroundBrush.Dispose();
		}
    }
}
