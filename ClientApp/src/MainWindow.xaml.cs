using System;
using System.Windows;
using Applications.Services.Language;
using ClientApp.NinjectModules;
using ClientApp.View;
using Infrastructure.Cache.Contract;
using Ninject;
using NLog;

namespace ClientApp
{
    /// <summary>
    /// Shell window: a side menu and the current screen (contact me, registration or migration).
    /// The screens ask for each other through their click events; the migration screen locks the
    /// menu while an upload runs.
    /// </summary>
    public partial class MainWindow : Window
    {
        private static Logger log = LogManager.GetCurrentClassLogger();
        private static readonly string[] Languages = { "de", "fr", "it", "en" };

        private readonly IApplicationState applicationState;
        private BasicDataView basicDataView;
        private Registration registration;
        private Migration migration;
        private bool isLanguageSet;

        public MainWindow()
        {
            InitializeComponent();
            applicationState = NinjectBootstrapper.GetConfiguredKernel().Get<IApplicationState>();

            cmbLanguage.ItemsSource = Languages;
            cmbLanguage.SelectedItem = applicationState.GetValue<string>("language");
            isLanguageSet = true;

            AddHandler(Migration.DisableParentLeftMenuEvent, new RoutedEventHandler((s, e) => splMenu.IsEnabled = false));
            AddHandler(Migration.EnableParentLeftMenuEvent, new RoutedEventHandler((s, e) => splMenu.IsEnabled = true));
            AddHandler(Migration.CloseParentSideMenuEvent, new RoutedEventHandler(CloseSideMenu));
            AddHandler(Registration.CloseParentSideMenuEvent, new RoutedEventHandler(CloseSideMenu));
            AddHandler(BasicDataView.CloseParentSideMenuEvent, new RoutedEventHandler(CloseSideMenu));

            Loaded += (s, e) => ShowContactMe();
        }

        private void CloseSideMenu(object sender, RoutedEventArgs e)
        {
            tbnMenu.IsChecked = false;
        }

        private void ShowContactMe()
        {
            bool isInit = basicDataView == null;
            if (isInit)
            {
                basicDataView = new BasicDataView();
                basicDataView.RegistrationClick += (s, e) => ShowRegistration();
                basicDataView.MigrationClick += (s, e) => ShowMigration();
                basicDataView.WindowTitleChange += (s, e) => Title = LanguageResource.LanguageResource.MainTitleContact;
            }
            basicDataView.LoadData(isInit);
            ccMain.Content = basicDataView;
        }

        private void ShowRegistration()
        {
            bool isInit = registration == null;
            if (isInit)
            {
                registration = new Registration();
                registration.ContactMeClick += (s, e) => ShowContactMe();
                registration.MigrationClick += (s, e) => ShowMigration();
                registration.WindowTitleChange += (s, e) => Title = LanguageResource.LanguageResource.MainTitleRegistration;
            }
            registration.LoadData(isInit);
            ccMain.Content = registration;
        }

        private void ShowMigration()
        {
            if (migration == null)
            {
                migration = new Migration();
                migration.ContactMeClick += (s, e) => ShowContactMe();
                migration.RegistrationClick += (s, e) => ShowRegistration();
                migration.WindowTitleChange += (s, e) => Title = LanguageResource.LanguageResource.MainTitleMigration;
            }
            migration.LoadData();
            ccMain.Content = migration;
        }

        private void btnContactMe_Click(object sender, RoutedEventArgs e)
        {
            ShowContactMe();
        }

        private void btnRegistration_Click(object sender, RoutedEventArgs e)
        {
            ShowRegistration();
        }

        private void btnMigration_Click(object sender, RoutedEventArgs e)
        {
            ShowMigration();
        }

        private void btnAboutAndHelp_Click(object sender, RoutedEventArgs e)
        {
            var aboutAndHelp = new AboutAndHelp { Owner = this };
            aboutAndHelp.ShowDialog();
        }

        /// <summary>
        /// Asks first, then stores the language for the app and shows the open screens in it.
        /// </summary>
        private void cmbLanguage_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            string language = cmbLanguage.SelectedItem as string;
            if (!isLanguageSet || language == null || language == applicationState.GetValue<string>("language"))
                return;
            if (MessageBox.Show(LanguageResource.LanguageResource.LanguageChangeConfirm, LanguageResource.LanguageResource.SwitchGUILanguage,
                MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                isLanguageSet = false;
                cmbLanguage.SelectedItem = applicationState.GetValue<string>("language");
                isLanguageSet = true;
                return;
            }
            try
            {
                applicationState.SetValue("language", language);
                NinjectBootstrapper.GetConfiguredKernel().Get<ILanguageSelectorService>().ChangeAppLanguage();
                App.SetCulture(language);
                if (basicDataView != null)
                {
                    basicDataView.SetClubDetails_Lang();
                    basicDataView.ShowWebpage(language);
                }
                if (registration != null)
                    registration.Change_Lang();
            }
            catch (Exception ex)
            {
                log.Error(ex, "Language change failed");
            }
        }
    }
}
