/*
 * Shows the pending orders read from the repository, filtered by the selected currency, and
 * deletes the rows the user has selected. The constructor stores Reload on the shared command
 * proxy as ReloadPendingOrderListViewCommand, so other code, such as the payment file import, can
 * refresh this list. The first read of PendingLsvOrders, or a change of currency filter, runs
 * Reload and blocks until it finishes. The view reports its selection through
 * SelectionChangedCommand, and the copied selection decides whether DeleteCommand can run.
 */
using ZalroRix.InkassoApp.Commands;
using ZalroRix.InkassoApp.Enums;
using ZalroRix.InkassoApp.ViewModelDtos;
using ZalroRix.InkassoDatabase.Interfaces;
using ZalroRix.InkassoDatabase.Interfaces.Sqlite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ZalroRix.InkassoApp.ViewModels
{
    public class PendingLsvOrderListViewModel : ViewModelBase
    {
        private ObservableCollection<PendingLsvOrderViewModelDto> _pendingLsvOrders;
        /// <summary>
        /// Starts empty, so DeleteCommand starts disabled.
        /// </summary>
        private IList<PendingLsvOrderViewModelDto> _selectedItems = new List<PendingLsvOrderViewModelDto>();

        private LSVCurrencyFilterOption _selectedCurrencyFilterOption = LSVCurrencyFilterOption.Default;
        /// <summary>
        /// Shares the static option list, so every instance binds to the same collection.
        /// </summary>
        public ObservableCollection<LSVCurrencyFilterOption> CurrencyFilterOptions { get; private set; } = LSVCurrencyFilterOption.AllOptions;

        public PendingLsvOrderListViewModel(IInkassoSqliteDbRepository repo, IObjectConverter converter, ICommandProxy commandProxy) 
            : base(repo, converter, commandProxy)
        {
            // Overwrites any reload command already on the shared proxy, so the last constructed
            // instance is the one that gets refreshed.
            CommandProxy.ReloadPendingOrderListViewCommand = new AsyncRelayCommand(() => Reload());
            DeleteCommand = new RelayCommand(() => OnDeleteSelectedItems(), () => CanDeleteSelectedItems());
            SelectionChangedCommand = new RelayCommand<object>((param) => OnSelectionChanged(param));
        }

        public ObservableCollection<PendingLsvOrderViewModelDto> PendingLsvOrders
        {
            get
            {
                // The first read loads the list on a worker thread and waits for it; Reload sets
                // the field through the private setter.
                if (_pendingLsvOrders == null)
                {
                    Task.Run(() => Reload()).Wait();
                }

                return _pendingLsvOrders;
            }
            private set
            {
                if (value != _pendingLsvOrders)
                {
                    _pendingLsvOrders = value;
                    NotifyPropertyChanged(nameof(PendingLsvOrders));
                }
            }
        }

        public IList<PendingLsvOrderViewModelDto> SelectedItems
        {
            get
            {
                return _selectedItems;
            }

            private set
            {
                // There is no equality check, so every assignment, including null, raises
                // CanExecuteChanged on DeleteCommand.
                _selectedItems = value;
                UpdateCanExecuteOfCommands();
            }
        }

        public LSVCurrencyFilterOption SelectedCurrencyFilterOption
        {
            get
            {
                return _selectedCurrencyFilterOption;
            }

            set
            {
                if (_selectedCurrencyFilterOption != value)
                {
                    _selectedCurrencyFilterOption = value;
                    NotifyPropertyChanged(nameof(SelectedCurrencyFilterOption));
                    // The reload runs only when a different option instance is set, and the setter
                    // waits for it to finish.
                    Task.Run(() => Reload()).Wait();
                }
            }
        }

        public RelayCommand<object> SelectionChangedCommand { get; private set; }
        public RelayCommand DeleteCommand { get; private set; }
        public ICommand ReadPaymentFileCommand => CommandProxy.ReadPaymentFileCommand;

        private void UpdateCanExecuteOfCommands()
        {
            DeleteCommand?.RaiseCanExecuteChanged();
        }

        private async Task Reload()
        {
            var d = await Repo.GetAllPendingLsvOrdersAsync();
            var currencyFilter = SelectedCurrencyFilterOption.Currency;
            if (currencyFilter != LSVCurrency.All)
            {
                // Any non-All filter other than CHF matches "EUR". Example: for orders in CHF, EUR
                // and USD, the CHF filter keeps only the CHF order, the EUR filter keeps only the
                // EUR order, and All keeps all three. The comparison is exact and case-sensitive.
                d = d.Where(o => currencyFilter == LSVCurrency.CHF ? o.Currency == "CHF" : o.Currency == "EUR").ToList();
            }
            
            // Replaces the whole collection instead of changing it, and the setter then notifies
            // the view.
            PendingLsvOrders = new ObservableCollection<PendingLsvOrderViewModelDto>(d.Select(t => ToDto(t)).ToList());
        }

        private bool CanDeleteSelectedItems()
        {
            return _selectedItems != null && _selectedItems.Any();
        }

        /// <summary>
        /// Deletes each selected order one at a time, then saves once. The shown list is updated
        /// from a local copy instead of being reloaded from the repository.
        /// </summary>
        private async void OnDeleteSelectedItems()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                // Works on a copy so that rows can be removed while SelectedItems is enumerated.
                // Remove matches rows by reference.
                var tempList = new List<PendingLsvOrderViewModelDto>(PendingLsvOrders); 

                foreach (var item in SelectedItems)
                {
                    tempList.Remove(item);
                    await Repo.DeleteLsvOrderByIdAsync(item.Id);
                }

                await Repo.SaveAsync();

                // Setting null disables DeleteCommand through UpdateCanExecuteOfCommands.
                SelectedItems = null;
                PendingLsvOrders = new ObservableCollection<PendingLsvOrderViewModelDto>(tempList);
            }
        }

        private void OnSelectionChanged(object param)
        {
            if (param == null) return;

            // Cast is lazy, so the casts run when Any enumerates the list. An element of another
            // type throws InvalidCastException there.
            var list = ((System.Collections.IList)param).Cast<PendingLsvOrderViewModelDto>();
            if (list != null && list.Any())
            {
                // Copies the elements so that SelectedItems does not depend on the control's
                // selection collection.
                var temp = new List<PendingLsvOrderViewModelDto>(list);
                SelectedItems = temp;
            }
            else
            {
                SelectedItems = null;
            }
        }

        private PendingLsvOrderViewModelDto ToDto(InkassoDatabase.Sqlite.Entities.LsvOrder order)
        {
            // The converter maps each database entity to a new row object.
            return Converter.Convert<PendingLsvOrderViewModelDto, InkassoDatabase.Sqlite.Entities.LsvOrder>(order);
        }
    }
}
