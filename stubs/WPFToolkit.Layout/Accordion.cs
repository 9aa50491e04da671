// Stand-in for the WPF Toolkit Accordion: a list of items of which, by SelectionMode, one or
// more are expanded; expanding an item in a single-selection mode collapses the others.
namespace System.Windows.Controls
{
    public enum AccordionSelectionMode
    {
        One,
        OneOrMore,
        ZeroOrOne,
        ZeroOrMore
    }

    public class Accordion : ItemsControl
    {
        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register(
            nameof(SelectionMode), typeof(AccordionSelectionMode), typeof(Accordion), new PropertyMetadata(AccordionSelectionMode.One));

        public Accordion()
        {
            AddHandler(Expander.ExpandedEvent, new RoutedEventHandler(OnItemExpanded));
            AddHandler(Expander.CollapsedEvent, new RoutedEventHandler(OnItemCollapsed));
        }

        public AccordionSelectionMode SelectionMode
        {
            get { return (AccordionSelectionMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is AccordionItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new AccordionItem();
        }

        private void OnItemExpanded(object sender, RoutedEventArgs e)
        {
            var expanded = e.OriginalSource as AccordionItem;
            if (expanded == null || !IsSingleSelection)
                return;
            foreach (var item in Items)
            {
                var other = ItemContainerGenerator.ContainerFromItem(item) as AccordionItem;
                if (other != null && other != expanded)
                    other.IsExpanded = false;
            }
        }

        private void OnItemCollapsed(object sender, RoutedEventArgs e)
        {
            var collapsed = e.OriginalSource as AccordionItem;
            if (collapsed == null)
                return;
            // In the modes that need one open item, the last open item stays open.
            if (SelectionMode == AccordionSelectionMode.One || SelectionMode == AccordionSelectionMode.OneOrMore)
            {
                foreach (var item in Items)
                {
                    var other = ItemContainerGenerator.ContainerFromItem(item) as AccordionItem;
                    if (other != null && other.IsExpanded)
                        return;
                }
                collapsed.IsExpanded = true;
            }
        }

        private bool IsSingleSelection
        {
            get { return SelectionMode == AccordionSelectionMode.One || SelectionMode == AccordionSelectionMode.ZeroOrOne; }
        }
    }

    /// <summary>
    /// One header with its collapsible content.
    /// </summary>
    public class AccordionItem : Expander
    {
    }
}
