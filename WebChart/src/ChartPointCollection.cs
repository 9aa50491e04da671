/*
 * Provides a list of ChartPoint objects backed by an ArrayList and exposed through IList. The
 * typed public members forward to the ArrayList. The explicit IList members cast each object to
 * ChartPoint, so passing another type throws InvalidCastException. GetMinMaxMeanValue summarizes
 * the y-values for axis scaling.
 */
using System;
using System.Collections;

namespace WebChart {

	public class ChartPointCollection : IList {

		private ArrayList listItems;

		public int Count {
			get {return listItems.Count;}
		}

        public ChartPoint this[int index] {
            get {return (ChartPoint)listItems[index];}
            set {listItems[index] = value;}
        }

        #region IList implementation
        /// <summary>
        /// Casts through the typed indexer, so only ChartPoint objects (or null) can be stored this
        /// way.
        /// </summary>
        object IList.this[int index] {
            get {return this[index];}
            set {this[index] = (ChartPoint)value;}
        }

        int IList.Add(object value) {
            return Add((ChartPoint)value);
        }

        bool IList.Contains(object item) {
            return Contains((ChartPoint)item);
        }

        int IList.IndexOf(object item) {
            return IndexOf((ChartPoint)item);
        }

        void IList.Insert(int index, object item) {
            Insert(index, (ChartPoint)item);
        }

        void IList.Remove(object value) {
            Remove((ChartPoint)value);
        }
        #endregion

        public ChartPointCollection() {
			listItems = new ArrayList();
		}
        
        /// <summary>
        /// Copies the points in array order. ArrayList.AddRange throws ArgumentNullException for a
        /// null array.
        /// </summary>
        public ChartPointCollection(ChartPoint[] points) {
			listItems = new ArrayList();
            listItems.AddRange(points);
		}

		public int Add(ChartPoint point) {
			return listItems.Add(point);
		}
		
		/// <summary>
		/// An empty collection reports 0 for all three values. Otherwise min and max start at the
		/// float extremes so the first point replaces both. For values 2, 8 and 5 the result is min
		/// 2, max 8 and mean 15 / 3 = 5.
		/// </summary>
		public void GetMinMaxMeanValue(out float min, out float max, out float mean){
			min = 0;
			max = 0;
			mean = 0;
			if(listItems.Count==0){
				return;
			}
			float sum=0;
			min = float.MaxValue;
			max = float.MinValue;
			float value;
			
			foreach(ChartPoint p in this){
				value = p.yvalue;
				if(value<min){
					min = value;
				}
				if(value>max){
					max = value;
				}
				sum+=value;
			}
			
			mean = sum/listItems.Count;
		}

        public void Insert(int index, ChartPoint point) {
            listItems.Insert(index, point);
        }
        
        /// <summary>
        /// Appends the items from index to the end onto the target's list. Because points are
        /// objects, both collections then hold the same ChartPoint instances. An index at or past
        /// Count copies nothing.
        /// </summary>
        public void CopyTo(ChartPointCollection data, int index) {
            for(int i = index; i < listItems.Count; i++) {
                data.listItems.Add(listItems[i]);
            }
        }

        public int IndexOf(ChartPoint point) {
            return listItems.IndexOf(point);
        }
        
        public bool Contains(ChartPoint point) {
            return listItems.Contains(point);
        }

        public void Remove(ChartPoint point) {
            listItems.Remove(point);
        }

        public void Clear() {
            listItems.Clear();
        }
		
        public void RemoveAt(int index) {
            listItems.RemoveAt(index);
        }
        
        void ICollection.CopyTo(System.Array array, int index) {
            listItems.CopyTo(array, index);
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return listItems.GetEnumerator();
        }

        #region IList implementation
        bool IList.IsFixedSize {
            get {return listItems.IsFixedSize;}
        }

        bool ICollection.IsSynchronized {
            get {return listItems.IsSynchronized;}
        }

        object ICollection.SyncRoot {
            get {return listItems.SyncRoot;}
        }

        bool IList.IsReadOnly {
            get {return listItems.IsReadOnly;}
        }
        #endregion
    }
}
