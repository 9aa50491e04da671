/*
 * Startup entry that reads five command-line arguments and builds the application context from
 * them. It then blocks until the database migration finishes, and either shuts down or opens the
 * main window.
 */
using ZalroRix.InkassoDatabase;
using ZalroRix.Shared.Core.Log;
using System;
using System.Windows;

namespace InkassoApp
{
    using static ZalroRix.Shared.Core.Constants;
    using ZalroRix.InkassoApp;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        [STAThread]
        private async void Application_Startup(object sender, StartupEventArgs e)
        {
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // Exactly five arguments are required: language as an integer, root data path, data
            // path, calling application name and mandator name.
            if (e.Args.Length != 5)
            {
                throw new ArgumentException("Expect following arguments: Language, RootDataPath, DataPath");
            }

            // Init: ApplicationContext
            var args = e.Args;
            // int.Parse throws on a non-integer first argument; for example, "1" is cast to
            // UserLanguage value 1.
            ApplicationContext.Initialize((UserLanguage)int.Parse(args[0]), e.Args[1], e.Args[2], e.Args[3], e.Args[4]);

            // Prepare database
            var preDbPreparationTask = ApplicationContext.Current.PrepareDatabase();
            // Waits synchronously so the main window is created only after the migration result is
            // known.
            preDbPreparationTask.Wait();

            // If fail to migrate database, exit
            if (!preDbPreparationTask.Result)
            {
                // The early return skips base.OnStartup and the window creation.
                Shutdown();
                return;
            }

            base.OnStartup(e);

            Application.Current.MainWindow = new ZalroRix.InkassoApp.MainWindow();
            Application.Current.MainWindow.Show();
        }
    }
}
