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
    }
}
