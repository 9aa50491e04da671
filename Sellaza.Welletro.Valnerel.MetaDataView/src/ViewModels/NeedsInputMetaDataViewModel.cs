/*
 * Holds the data exchanged for one metadata prompt and turns an answer from the user or the host
 * into a saved reply. Load unpacks the partner, batch and exchange values and publishes the page
 * and buttons for binding. Default and Cancel are reached through the relay commands. Each marks
 * its button, stores the current page and the chosen button on the exchange, saves it through the
 * service and closes the window. BackgroundClose saves in the same way for a close requested from
 * outside, but leaves closing the window to the window itself.
 */
using System.Threading.Tasks;
using System.Windows;
using Sellaza.Welletro.Valnerel.DataContracts;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Sellaza.Welletro.Valnerel.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.MetaDataView.ViewModels
{
    public class NeedsInputMetaDataViewModel : INotifyPropertyChanged
    {

        #region commands
        private RelayCommand _defaultCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand<Tuple<int, Guid, MetaXchangeDTO>> _loadCommand;
        #endregion

        #region services
        /// <summary>
        /// Closed by Default and Cancel after they save. When it is a MetaDataWindow, the
        /// constructor also registers this model on it.
        /// </summary>
        private Window _window;
        private IValnerelCommService _valnerelCommService;
        #endregion

        #region fields
        private MetaXchangeDTO _metaXchange;
        private Guid _batchLogId;
        private Int32 _partnerId;
        private MetaDataPageDTO _metaDataPage;
        private MetaDataButtonsDTO _metaDataButtons;


        #endregion        

        #region properties
        /// <summary>
        /// The setter raises PropertyChanged only when the new value differs, so setting the same
        /// page again does not refresh bindings.
        /// </summary>
        public MetaDataPageDTO MetaDataPage
        {
            get { return _metaDataPage; }
            set
            {
                if (_metaDataPage != value)
                {
                    _metaDataPage = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public MetaDataButtonsDTO MetaDataButtons
        {
            get { return _metaDataButtons; }
            set
            {
                if (_metaDataButtons != value)
                {
                    _metaDataButtons = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, this setter raises no change notification.
        /// </summary>
        public MetaXchangeDTO MetaXchangeDTO
        {
            get { return _metaXchange; }
            set
            {
                _metaXchange = value;
            }
        }

        public int PartnerId
        {
            get { return _partnerId; }
            set
            {
                if (_partnerId != value)
                {
                    _partnerId = value;
                    NotifyPropertyChanged();
                }
            }
        }

        #endregion

        #region public methods

        public RelayCommand DefaultCommand
        {
            get { return _defaultCommand; }
            private set { _defaultCommand = value; }
        }

        private bool CanDefault(object o)
        {
            return true;
        }

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand; }
            private set { _cancelCommand = value; }
        }

        private bool CanCancel(object o)
        {
            return true;
        }

        public RelayCommand<Tuple<int, Guid, MetaXchangeDTO>> LoadCommand
        {
            get { return _loadCommand; }
            private set { _loadCommand = value; }
        }

        private bool CanLoad(Tuple<int, Guid, MetaXchangeDTO> parameter)
        {
            return true;
        }
        #endregion
        #region commands methods

        public async Task Default()
        {
            // With no exchange loaded nothing is saved, but the window still closes below.
            if (_metaXchange != null)
            {
                _metaXchange.Buttons.Default.IsSelected = true;
                _metaXchange.MetaPage = MetaDataPage;

                // Data carries the chosen button, and MetaPage carries the page as the bound
                // controls left it.
                _metaXchange.Buttons.Data = _metaXchange.Buttons.Default;
                // The window closes only after the save completes. If SaveUserInput throws, Close
                // is not reached.
                await _valnerelCommService.SaveUserInput(_batchLogId, _metaXchange);
            }

            if (_window != null)
            {
                _window.Close();
            }
        }

        public async Task Cancel()
        {

            if (_metaXchange != null)
            {
                // Same steps as Default, with the Cancel button chosen instead.
                _metaXchange.Buttons.Cancel.IsSelected = true;
                _metaXchange.MetaPage = MetaDataPage;

                _metaXchange.Buttons.Data = _metaXchange.Buttons.Cancel;
                await _valnerelCommService.SaveUserInput(_batchLogId, _metaXchange);
            }

            if (_window != null)
            {
                _window.Close();
            }
        }



        public async Task BackgroundClose(int closeOption)
        {
            if (_metaXchange!=null)
            {
                _metaXchange.MetaPage = MetaDataPage;
                // A closeOption of 0 picks Cancel and any other value picks Default, so 1 and -1
                // both save Default. IsSelected is not set here, unlike in the commands.
                _metaXchange.Buttons.Data = (closeOption==0)?_metaXchange.Buttons.Cancel:_metaXchange.Buttons.Default;
                // There is no Close call here. ForceCloseWindow then moves the window's counter so
                // that its timer closes it.
                await _valnerelCommService.SaveUserInput(_batchLogId, _metaXchange);
            }
        }


        public void Load(Tuple<int, Guid, MetaXchangeDTO> parameter)
        {
            // Item3 must not be null, because its MetaPage and Buttons are read right after.
            _partnerId = parameter.Item1;
            _batchLogId = parameter.Item2;
            _metaXchange = parameter.Item3;
            
            // Going through the property setters raises PropertyChanged, so existing bindings pick
            // up the new page and buttons.
            MetaDataPage = _metaXchange.MetaPage;
            MetaDataButtons = _metaXchange.Buttons;
        }
        #endregion

        #region Constructors
        public NeedsInputMetaDataViewModel(IValnerelCommService valnerelCommService, Window window)
        {
            // All three can-execute checks return true, so the commands never disable their
            // controls.
            DefaultCommand = new RelayCommand(async param => await Default(), CanDefault);
            CancelCommand = new RelayCommand(async param => await Cancel(), CanCancel);
            LoadCommand = new RelayCommand<Tuple<int, Guid, MetaXchangeDTO>>(param => Load(param), CanLoad);
            _window = window;

            // Registering here lets MetaDataWindow.ForceCloseWindow call BackgroundClose on this
            // model.
            if (window is MetaDataWindow)
            {
                ((MetaDataWindow)window).CloseByBackgroundThread = this;
            }
        
            _valnerelCommService = valnerelCommService;
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, for example MetaDataPage.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // Copying the handler first means that a subscriber removed between the check and the
            // call cannot leave a null to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

       
    }
}
