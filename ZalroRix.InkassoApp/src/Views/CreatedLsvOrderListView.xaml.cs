using ZalroRix.InkassoApp.ViewModels;
using System.Windows.Controls;

namespace ZalroRix.InkassoApp.Views
{
    /// <summary>
    /// Interaction logic for CreatedLsvOrderListView.xaml
    /// </summary>
    public partial class CreatedLsvOrderListView : UserControl
    {
        /// <summary>
        /// Only builds the XAML tree; the DataContext must be set from outside for bindings to
        /// work.
        /// </summary>
        public CreatedLsvOrderListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the grid's selected rows to the view model, which enables Delete for them.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (DataContext as CreatedLsvOrderListViewModel)?.SelectionChangedCommand.Execute(dataGrid.SelectedItems);
        }
    }
}
