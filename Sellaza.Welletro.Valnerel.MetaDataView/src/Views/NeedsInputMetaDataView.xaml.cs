/*
 * Code-behind for the prompt view. It binds to the given view model and copies typed passwords
 * into their DTOs, because PasswordBox.Password is not a bindable dependency property.
 */
using System.Windows;
using System.Windows.Controls;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.MetaDataView.ViewModels;

namespace Sellaza.Welletro.Valnerel.MetaDataView.Views
{
    public partial class NeedsInputMetaDataView : UserControl
    {
        private NeedsInputMetaDataViewModel _needsInputMetaDataViewModel;

        private MetaDataPageDTO _currentPage;

        public MetaDataPageDTO CurrentPage
        {
            get { return _currentPage;  }
            set
            {
                if (_currentPage != value)
                {
                    _currentPage = value;
                }    
            }
        
        }


        public NeedsInputMetaDataView(NeedsInputMetaDataViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            _needsInputMetaDataViewModel = viewModel;
            // A snapshot taken at construction, so Load must already have run. It does not follow
            // later changes to MetaDataPage.
            CurrentPage = _needsInputMetaDataViewModel.MetaDataPage;
        }

        private void PasswordBox_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (sender is PasswordBox)
            {
                var obj = (PasswordBox) sender;
                // The box's DataContext is the password item it shows, and any other context is
                // ignored. Each change overwrites Data with the full current password.
                var viewObj = obj.DataContext as MetaDataPasswordDTO;
                if (viewObj != null)
                    viewObj.Data = obj.Password;
            }
        }
        
    }

}
