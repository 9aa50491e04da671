/*
 * Shows the metadata dialog modally on its own STA thread and blocks the caller until it closes.
 * InitAppDomain creates a WPF Application with the component's style dictionaries when the host
 * has none, so it has to run before RunModal in a host without one. RunModal builds the window,
 * view model and view on the new thread, waits by polling a flag, and rethrows on the caller any
 * failure from that thread. CloseWindow reaches the most recently created dialog through a static
 * field. It saves a choice from outside and leaves the window's timer to close it.
 */
using System;
using System.Threading;
using System.Windows;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.MetaDataView.ViewModels;
using Sellaza.Welletro.Valnerel.MetaDataView.Views;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using System.Windows.Interop;
using System.Threading.Tasks;
using System.Runtime.ExceptionServices;

namespace Sellaza.Welletro.Valnerel.MetaDataView
{
    public class ModalMetaData
    {
        /// <summary>
        /// Hidden window created on the Application's thread during InitAppDomain.
        /// </summary>
        private static Window _window;
        /// <summary>
        /// Set by each RunModal call and never cleared here, so it keeps pointing at the most
        /// recent dialog even after that dialog closes.
        /// </summary>
        private static MetaDataWindow _dialogWindow; 
        
        public static void InitAppDomain()
        {
            // Only the first call in a process does the setup. Later calls find
            // Application.Current already set and return at once.
            if (Application.Current == null)
            {
                // Constructing an Application makes it Application.Current, which the following
                // lines depend on.
                new Application();

                // Each dictionary is merged into the application resources, so keyed styles and
                // templates from this component resolve in every window of the application.
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Sellaza.Welletro.Valnerel.MetaDataView;component/Styles/Colors.xaml", UriKind.Relative)) as ResourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Sellaza.Welletro.Valnerel.MetaDataView;component/Styles/ButtonTemplates.xaml", UriKind.Relative)) as ResourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Sellaza.Welletro.Valnerel.MetaDataView;component/Styles/LabelTemplates.xaml", UriKind.Relative)) as ResourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Sellaza.Welletro.Valnerel.MetaDataView;component/Styles/TextBoxTemplates.xaml", UriKind.Relative)) as ResourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Sellaza.Welletro.Valnerel.MetaDataView;component/Styles/ComboBoxTemplates.xaml", UriKind.Relative)) as ResourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Sellaza.Welletro.Valnerel.MetaDataView;component/Styles/CheckBoxTemplates.xaml", UriKind.Relative)) as ResourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Sellaza.Welletro.Valnerel.MetaDataView;component/Styles/PasswordTemplates.xaml", UriKind.Relative)) as ResourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Sellaza.Welletro.Valnerel.MetaDataView;component/Styles/TabControlTemplates.xaml", UriKind.Relative)) as ResourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Sellaza.Welletro.Valnerel.MetaDataView;component/Styles/ListViewTemplates.xaml", UriKind.Relative)) as ResourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Sellaza.Welletro.Valnerel.MetaDataView;component/Styles/VariousStyles.xaml", UriKind.Relative)) as ResourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Sellaza.Welletro.Valnerel.MetaDataView;component/Styles/Icons.xaml", UriKind.Relative)) as ResourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Sellaza.Welletro.Valnerel.MetaDataView;component/Styles/RadioButtonTemplates.xaml", UriKind.Relative)) as ResourceDictionary);
                Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/Sellaza.Welletro.Valnerel.MetaDataView;component/Styles/DatePickerTemplates.xaml", UriKind.Relative)) as ResourceDictionary);

                // The Application was just created on this thread, so its dispatcher belongs to
                // this thread and Invoke runs the delegate synchronously.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    _window = new Window { Visibility = Visibility.Hidden };
                });
            }            
        } 

        public static void RunModal(long parentWindow, int partnerId, Guid batchLogId, MetaXchangeDTO metaXchange,  IValnerelCommService valnerelCommService)
        {
            bool wait;
            ExceptionDispatchInfo error = null;
            try
            {
                LogMessageToFile("Entered RunModal in MetaDataView.dll.");
                wait = true;
                // WPF windows need an STA thread with a dispatcher of their own, so the dialog
                // runs on a new thread while the calling thread only waits.
                Thread t = new Thread(() =>
                {
                    try
                    {
                    // 180 timer ticks of one second each: the dialog closes itself after about
                    // three minutes if nobody answers.
                    MetaDataWindow dialogWindow = new MetaDataWindow(180);
                    _dialogWindow = dialogWindow;
                    LogMessageToFile("Checkpoint1");
                    // The view model's constructor registers itself on the window, which is how
                    // CloseWindow later reaches BackgroundClose.
                    var viewModel = new NeedsInputMetaDataViewModel(valnerelCommService,dialogWindow);
                    LogMessageToFile("Checkpoint2");
                    // Load has to run before the view is built, because the view copies
                    // MetaDataPage in its constructor.
                    viewModel.Load(new Tuple<int, Guid, MetaXchangeDTO>(partnerId, batchLogId, metaXchange));
                    LogMessageToFile("Checkpoint3");
                    var view = new NeedsInputMetaDataView(viewModel);
                    LogMessageToFile("Checkpoint4");
                    dialogWindow.Grid.Children.Add(view);
                    LogMessageToFile("Checkpoint5");
                    WindowInteropHelper helper = new WindowInteropHelper(dialogWindow);
                    dialogWindow.ShowInTaskbar = false;
                    dialogWindow.Topmost = true;
                    LogMessageToFile("Checkpoint6");
                    // Zero means no native owner. Any other value is taken as a window handle and
                    // set as the dialog's owner.
                    if (parentWindow != 0)
                    {
                        helper.Owner = new IntPtr(parentWindow);
                    }
                    LogMessageToFile("Checkpoint7");
                    // Blocks this thread and pumps its messages until the window closes, whether
                    // by a command, by the timeout or by the user.
                    dialogWindow.ShowDialog();
                    }
                    catch (Exception threadEx)
                    {
                        // Capture keeps the original stack trace, so the rethrow on the calling
                        // thread still shows where the dialog failed.
                        error = ExceptionDispatchInfo.Capture(threadEx);
                    }
                    finally
                    {
                    // The flag clears only after ShowDialog returns or the dialog fails, so RunModal
                    // returns only once the window has closed or the failure is known.
                    wait = false;
                    }
                }
                );
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
                // Polls every 500 ms, so RunModal returns up to half a second after the dialog
                // thread finishes.
                while (wait)
                {
                    System.Threading.Thread.Sleep(500);
                }
                if (error != null)
                {
                    // Rethrows the dialog thread's exception on the caller, where the outer catch
                    // logs it and throws it again.
                    error.Throw();
                }
            }
            catch (Exception ex)
            {
                LogMessageToFile(ex.ToString());
                throw;
            }
        }

        public static async System.Threading.Tasks.Task CloseWindow(int closeOption)
        {
            // Does nothing if RunModal was never called. Otherwise it acts on the last dialog
            // created, whether or not that dialog is still open.
            if (_dialogWindow!=null)
            {                
                await _dialogWindow.ForceCloseWindow(closeOption);
            }
        }


        public static void LogMessageToFile(string msg)
        {
        }

    }
}
