using ZalroRix.InkassoApp.ViewModels;
using System.Windows.Controls;

namespace ZalroRix.InkassoApp.Views
{
    /// <summary>
    /// Interaction logic for PendingLsvOrderListView.xaml
    /// </summary>
    public partial class PendingLsvOrderListView : UserControl
    {
        /// <summary>
        /// Only builds the XAML tree; the DataContext must be set from outside for bindings to
        /// work.
        /// </summary>
        public PendingLsvOrderListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the grid's selected rows to the view model, which enables Delete for them.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (DataContext as PendingLsvOrderListViewModel)?.SelectionChangedCommand.Execute(dataGrid.SelectedItems);
        }
    }
}
