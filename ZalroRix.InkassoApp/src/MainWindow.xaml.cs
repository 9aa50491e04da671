/*
 * Main window whose constructor sets the icon from an embedded resource and builds the title from
 * the context's names, so ApplicationContext must already be initialized.
 */
using System.Windows;
using ZalroRix.InkassoApp.Properties;
using ZalroRix.InkassoApp.ValueConverters;

namespace ZalroRix.InkassoApp
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            this.Icon = IconToImageSourceConverter.Convert(Properties.Resources.LSV_final1);
            // For example, the names "Desk" and "North" give "Inkasso (Desk - North)".
            Title = $"Inkasso ({ApplicationContext.Current.CallingApplicationName} - {ApplicationContext.Current.MandatorName})";
        }
    }
}
