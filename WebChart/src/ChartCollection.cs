namespace WebChart {
using System.Collections;
using System.Drawing.Design;
using System.Globalization;
using System.ComponentModel;
using System.Web.UI;
using WebChart.Design;

/// <summary>Easily let the user define or automatically generate a collections of charts.</summary>
[PersistenceMode(PersistenceMode.InnerProperty), Editor(typeof(ChartCollectionEditor), typeof(UITypeEditor))]
public class ChartCollection : IList {

	private ArrayList listItems;
	private ChartEngine engine;

	/// <summary>Gets the number of items in the collection.</summary>
	public int Count {
		get {return (listItems.Count);}
	}

	/// <summary>Gets or sets a specific chart among the collection.</summary>
	[NotifyParentProperty(true)]
	public Chart this[int index] {
		get {return ((Chart)listItems[index]);}
		set {listItems[index] = value;}
	}

#region IList implementation

	/// <summary>
	/// These cast to Chart, so a non-Chart object added through IList throws InvalidCastException.
	/// </summary>
	object IList.	this[int index] {
		get {return(this[index]);}
		set {this[index] = (Chart)value;}
	}

	int IList.	Add(object value) {return(Add((Chart)value));}

	bool IList.	Contains(object item) {return(Contains((Chart)item));}

	int IList.	IndexOf(object item) {return(IndexOf((Chart)item));}

	void IList.	Insert(int index, object item) {Insert(index, (Chart)item);}

	void IList.	Remove(object value) {Remove((Chart)value);}

#endregion

	/// <summary>Initialize a new instance of the <see cref="WebChart.ChartCollection">ChartCollection</see> class.</summary>
	public ChartCollection(ChartEngine engine) {
		this.engine = engine;
		listItems = new ArrayList();
	}

	/// <summary>
	/// Add a chart into the collection.
	/// </summary>
	/// <param name="chart">The chart to add into the collection.</param>
	/// <returns>The position of the chart within the collection.</returns>
	public int Add(Chart chart) {
		chart.Engine = engine;
		return (listItems.Add(chart));
	}

	/// <summary>
	/// Find the chart with the specified name.
	/// </summary>
	/// <param name="name">The name of the chart to look for.</param>
	/// <returns>The chart that matches the specified name.</returns>
	public Chart FindChart(string name) {
		foreach(Chart c in listItems) {
			// Names match without regard to case, using invariant rules; the first match in list
			// order is returned, so duplicate names hide later charts.
			if(string.Compare(c.Name, name, true, CultureInfo.InvariantCulture) == 0) {
				return c;
			}
		}
		return null;
	}

	/// <summary>
	/// Inserts a given chart into the collection at a given position.
	/// </summary>
	/// <param name="index">The position within the collection where the new chart should be inserted.</param>
	/// <param name="item">The chart to insert.</param>
	public void Insert(int index, Chart item) {
		listItems.Insert(index, item);
	}

	/// <summary>
	/// Copies a portion from the current collection, to another collection.
	/// </summary>
	/// <param name="charts">The target collection on which to copy to.</param>
	/// <param name="index">The position at which to start the copy.</param>
	public void CopyTo(ChartCollection charts, int index) {
		for(int i = index; i < listItems.Count; i++) {
			charts.listItems.Add(listItems[i]);
		}
	}

	/// <summary>
	/// Gets the position of a given chart within the collection.
	/// </summary>
	/// <param name="chart">The chart to look for.</param>
	/// <returns>The 0-based index of the item if it exists, -1 otherwise.</returns>
	public int IndexOf(Chart chart) {
		return (listItems.IndexOf(chart));
	}
	
	/// <summary>
	/// Indicates whether a given chart exists within the collection.
	/// </summary>
	public bool Contains(Chart chart) {
		return (listItems.Contains(chart));
	}
	
	/// <summary>
	/// Removes a chart from the collection.
	/// </summary>
	/// <param name="chart">The chart to remove.</param>
	public void Remove(Chart chart) {
		listItems.Remove(chart);
	}
	
	/// <summary>
	/// Removes all the charts from the collection.
	/// </summary>
	public void Clear() {
		listItems.Clear();
	}
	
	/// <summary>
	/// Removes a chart from the collection.
	/// </summary>
	/// <param name="index">The position of the chart to remove.</param>
	public void RemoveAt(int index) {
		listItems.RemoveAt(index);
	}
	
	#region IList implementation

	bool IList.	IsFixedSize {
		get {return(listItems.IsFixedSize);}
	}

	bool ICollection.	IsSynchronized {
		get {return(listItems.IsSynchronized);}
	}

	object ICollection.	SyncRoot {
		get {return(listItems.SyncRoot);}
	}

	bool IList.	IsReadOnly {
		get {return(listItems.IsReadOnly);}
	}

	void ICollection.	CopyTo(System.Array array, int index) {listItems.CopyTo(array, index);}
	IEnumerator IEnumerable.	GetEnumerator() {return(listItems.GetEnumerator());}
	
	#endregion
	
}

}
