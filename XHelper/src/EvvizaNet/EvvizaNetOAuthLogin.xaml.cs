/*
 * Code-behind for the OAuth login window: the parameterless constructor also ensures the browser
 * emulation setting through WBEmulator, while the view-model constructor only binds DataContext
 * and skips that check.
 */
using System.Windows;
using System.Windows.Controls;

namespace XHelper.EvvizaNet
{
    /// <summary>
    /// Interaction logic for EvvizaNetOAuthLogin.xaml
    /// </summary>
    public partial class EvvizaNetOAuthLogin : Window
    {
        public EvvizaNetOAuthLogin()
        {
            InitializeComponent();
            if (!WBEmulator.IsBrowserEmulationSet())
            {
                WBEmulator.SetBrowserEmulationVersion();

            }
        }

        public EvvizaNetOAuthLogin(EvvizaNetOAuthLoginViewModel model)
        {

            InitializeComponent();
            DataContext = model;
        }
    }
}
