/*
 * Shows LSV orders from the repository's non-pending query, narrowed by a status filter, and lets
 * the user delete a multi-row selection. Reload fetches the orders, maps each to a DTO through
 * Converter, applies the filter from SelectedStatusFilterOption and replaces CreatedLsvOrders,
 * which raises a change notice. The grid's selection arrives through SelectionChangedCommand and
 * is stored in SelectedItems, which refreshes whether Delete can run. Delete removes the selected
 * orders from the repository and rebuilds the list locally rather than reloading it. Reload is
 * also placed on the shared CommandProxy, so other code holding the proxy can refresh this list.
 */
using ZalroRix.InkassoApp.Commands;
using ZalroRix.InkassoApp.Enums;
using ZalroRix.InkassoApp.ValueConverters;
using ZalroRix.InkassoApp.ViewModelDtos;
using ZalroRix.InkassoDatabase;
using ZalroRix.InkassoDatabase.Interfaces;
using ZalroRix.InkassoDatabase.Interfaces.Sqlite;
using ZalroRix.InkassoDatabase.Sqlite.Entities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace ZalroRix.InkassoApp.ViewModels
{
    public class CreatedLsvOrderListViewModel : ViewModelBase
    {
        private ObservableCollection<CreatedLsvOrderViewModelDto> _pendingLsvOrders;
        private IList<CreatedLsvOrderViewModelDto> _selectedItems = new List<CreatedLsvOrderViewModelDto>();
        private LSVStatusFilterOption _selectedStatusFilterOption = LSVStatusFilterOption.Default;

        public ObservableCollection<LSVStatusFilterOption> StatusFilterOptions { get; private set; } = LSVStatusFilterOption.AllOptions;

        public CreatedLsvOrderListViewModel(IInkassoSqliteDbRepository repo, IObjectConverter converter, ICommandProxy commandProxy)
            : base(repo, converter, commandProxy)
        {
            // Assigning here replaces whatever reload command the shared proxy held before, so the
            // most recently built view model is the one refreshed.
            CommandProxy.ReloadCreatedLsvOrderListViewCommand = new AsyncRelayCommand(Reload);
            DeleteCommand = new RelayCommand(OnDeleteSelectedItems, CanDeleteSelectedItems);
            SelectionChangedCommand = new RelayCommand<object>(OnSelectionChanged);
        }

        public System.Windows.Input.ICommand ReadPaymentFileCommand => CommandProxy.ReadPaymentFileCommand;
        public RelayCommand<object> SelectionChangedCommand { get; private set; }
        public RelayCommand DeleteCommand { get; private set; }

        public ObservableCollection<CreatedLsvOrderViewModelDto> CreatedLsvOrders
        {
            get
            {
                // The first read loads the list synchronously by blocking on Reload, which runs off
                // the calling thread, so the first binding stalls the caller until the repository
                // answers.
                if (_pendingLsvOrders == null)
                    Task.Run(() => Reload()).Wait();
                return _pendingLsvOrders;
            }
            private set
            {
                if (value != _pendingLsvOrders)
                {
                    _pendingLsvOrders = value;
                    NotifyPropertyChanged(nameof(CreatedLsvOrders));
                }
            }
        }

        public IList<CreatedLsvOrderViewModelDto> SelectedItems
        {
            get { return _selectedItems; }
            private set
            {
                if (_selectedItems != value)
                {
                    _selectedItems = value;
                    // Delete's enabled state follows the selection; null or an empty list disables
                    // it, because CanDeleteSelectedItems checks both.
                    UpdateCanExecuteOfCommands();
                }
            }
        }

        /// <summary>
        /// Each of these getters builds a new converter on every read and asks it for the icon of
        /// one fixed status, passing no target type, parameter or culture.
        /// </summary>
        public ImageSource OverdueImageSource { get { return new LSVStatusIconConverter().Convert(LSVStatus.Overdue, null, null, null) as ImageSource; } }
        public ImageSource PendingImageSource { get { return new LSVStatusIconConverter().Convert(LSVStatus.Pending, null, null, null) as ImageSource; } }
        public ImageSource PaidImageSource { get { return new LSVStatusIconConverter().Convert(LSVStatus.Paid, null, null, null) as ImageSource; } }
        public ImageSource PartiallyPaidImageSource { get { return new LSVStatusIconConverter().Convert(LSVStatus.PartiallyPaid, null, null, null) as ImageSource; } }

        public LSVStatusFilterOption SelectedStatusFilterOption
        {
            get => _selectedStatusFilterOption;
            set
            {
                if (_selectedStatusFilterOption != value)
                {
                    _selectedStatusFilterOption = value;
                    NotifyPropertyChanged(nameof(SelectedStatusFilterOption));
                    // Reload reads SelectedStatusFilterOption, so the field must be assigned
                    // before this call; the setter blocks until the filtered list has been
                    // assigned.
                    Task.Run(() => Reload()).Wait();
                }
            }
        }

        private bool CanDeleteSelectedItems()
        {
            return _selectedItems != null && _selectedItems.Any();
        }

        private async void OnDeleteSelectedItems()
        {
            var selectedItems = SelectedItems;
            if (selectedItems != null && selectedItems.Any())
            {
                // Removals go to a copy, so the bound collection is not changed while the loop
                // runs and is swapped out in one assignment at the end.
                var tempList = new List<CreatedLsvOrderViewModelDto>(CreatedLsvOrders);
                foreach (var item in selectedItems)
                {
                    tempList.Remove(item);
                    // Deletes are awaited one after another, and SaveAsync runs once, after all of
                    // them.
                    await Repo.DeleteLsvOrderByIdAsync(item.Id);
                }

                await Repo.SaveAsync();

                // Clearing the selection disables Delete until the grid reports a new selection.
                SelectedItems = null;

                CreatedLsvOrders = new ObservableCollection<CreatedLsvOrderViewModelDto>(tempList);
            }
        }

        private async Task Reload()
        {
            // With no filter option chosen, every order is kept.
            var statusFilter = SelectedStatusFilterOption?.Status ?? LSVFilterStatus.All;

            var lsvOrders = (await Repo.GetAllNonPendingLsvOrdersAsync()).Select(t => ToDto(t)).ToList();

            // PendingOrOverDue covers two statuses, so it cannot be cast to a single LSVStatus;
            // any other non-All value is cast directly and must share its numeric value with the
            // matching LSVStatus member.
            if (statusFilter == LSVFilterStatus.PendingOrOverDue)
            {
                lsvOrders = lsvOrders.Where(o => o.Status == LSVStatus.Pending || o.Status == LSVStatus.Overdue).ToList();
            }
            else if (statusFilter != LSVFilterStatus.All)
            {
                var status = (LSVStatus)statusFilter;
                lsvOrders = lsvOrders.Where(o => o.Status == status).ToList();
            }

            CreatedLsvOrders = new ObservableCollection<CreatedLsvOrderViewModelDto>(lsvOrders);
        }

        private CreatedLsvOrderViewModelDto ToDto(LsvOrder order)
        {
            // Reload calls this once for each order fetched.
            return Converter.Convert<CreatedLsvOrderViewModelDto, LsvOrder>(order);
        }

        private void UpdateCanExecuteOfCommands()
        {
            DeleteCommand?.RaiseCanExecuteChanged();
        }

        private void OnSelectionChanged(object param)
        {
            if (param != null)
            {
                // The parameter must be a non-generic IList whose elements are all DTOs; Cast
                // fails on any other element type. Cast never returns null, so an empty selection
                // takes the else branch, while a null parameter leaves the stored selection
                // unchanged.
                IEnumerable<CreatedLsvOrderViewModelDto> items = ((System.Collections.IList)param).Cast<CreatedLsvOrderViewModelDto>();
                if (items != null && items.Any())
                {
                    // Cast is lazy over the grid's live list, so copying it stores a snapshot that
                    // later grid changes cannot alter.
                    var list = new List<CreatedLsvOrderViewModelDto>(items);
                    SelectedItems = list;
                }
                else
                    SelectedItems = null;
            }
        }
    }
}
