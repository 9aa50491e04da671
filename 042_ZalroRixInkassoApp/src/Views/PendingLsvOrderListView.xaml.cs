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
    }
}
