/*
 * Code-behind for a window that shows the legal terms as a local HTML page picked by the
 * application language. On Loaded it sets a minimum size from the primary screen and centres
 * itself. The constructor reads "language" from the application state and points the browser
 * control at the matching file.
 */
using Infrastructure.Cache.Contract;
using ClientApp.NinjectModules;
using Ninject;
using System;
using System.Windows;
namespace ClientApp.View
{
    /// <summary>
    /// Interaction logic for LegalTerms.xaml
    /// </summary>
    public partial class LegalTerms : Window
    {
        public LegalTerms()
        {
            InitializeComponent();
            this.Loaded += (sender, e) =>
            {
                int screenHeight = (int)SystemParameters.PrimaryScreenHeight;
                int height; int screenWidth = (int)SystemParameters.PrimaryScreenWidth; int width;


                // Integer percentages of the primary screen: on 1920x1080 the minimum becomes 768
                // wide and 756 high.
                height = (screenHeight * 70) / 100;
                width = (screenWidth * 40) / 100;
                this.MinWidth = width;
                this.MinHeight = height;

                //Centers the window on the primary screen
                double screenWidthWindow = System.Windows.SystemParameters.PrimaryScreenWidth;
                double screenHeightWindow = System.Windows.SystemParameters.PrimaryScreenHeight;
                // The window's own Width and Height, not the new minimums, drive the centring.
                double windowWidth = this.Width;
                double windowHeight = this.Height;
                this.Left = (screenWidthWindow / 2) - (windowWidth / 2);
                this.Top = (screenHeightWindow / 2) - (windowHeight / 2);
            };


            var appState = NinjectBootstrapper.kernel.Get<IApplicationState>();
            var strLanguage = appState.GetValue<string>("language");


            switch (strLanguage)
            {
                case "de":
                    // siteoforigin resolves against the application's launch folder, so the HTML
                    // files sit beside the executable.
                    wbrLegalTerms.Source = new Uri(@"pack://siteoforigin:,,,/LegalTerms/LegalTerms_DE.html");
                    break;
                case "fr":
                    wbrLegalTerms.Source = new Uri(@"pack://siteoforigin:,,,/LegalTerms/LegalTerms_FR.html");
                    break;
                case "en":
                    wbrLegalTerms.Source = new Uri(@"pack://siteoforigin:,,,/LegalTerms/LegalTerms_EN.html");
                    break;
                case "it":
                    wbrLegalTerms.Source = new Uri(@"pack://siteoforigin:,,,/LegalTerms/LegalTerms_IT.html");
                    break;
                // Any other value, null included, opens the German page, the same as "de".
                default:
                    wbrLegalTerms.Source = new Uri(@"pack://siteoforigin:,,,/LegalTerms/LegalTerms_DE.html");
                    break;
            }
        }
    }
}
