// Written anew (not in the tree): the design-time editor ChartCollection names in its Editor attribute.
namespace WebChart.Design {
	using System;
	using System.ComponentModel.Design;

public class ChartCollectionEditor : CollectionEditor {

    public ChartCollectionEditor(Type type) : base(type) {
    }
}
}
