/*
 * Represents a single chart point made of a text x-value (a category) and a float y-value.
 */
using System;
using System.Globalization;
using System.ComponentModel;

namespace WebChart {
	public class ChartPoint {
		/// <summary>
		/// These fields are internal so that Chart and ChartPointCollection can read them directly
		/// without going through the properties.
		/// </summary>
		internal string xvalue;
		internal float yvalue;

        [NotifyParentProperty(true)]
        public string XValue {
            get {return xvalue;}
            set {xvalue = value;}
        }

        [NotifyParentProperty(true)]
        public float YValue {
            get {return yvalue;}
            set {yvalue = value;}
        }

        public ChartPoint() {
        }

        public ChartPoint(string xvalue, float yvalue) {
            this.xvalue = xvalue;
            this.yvalue = yvalue;
        }

        /// <summary>
        /// Formats as "x, y" with the invariant culture, so x "Jan" and y 12.5 give "Jan, 12.5".
        /// </summary>
        public override string ToString() {
            return String.Format(CultureInfo.InvariantCulture, "{0}, {1}", xvalue, yvalue.ToString(CultureInfo.InvariantCulture));
        }
    }
}
