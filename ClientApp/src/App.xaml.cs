using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows;
using Applications.Services.Language;
using ClientApp.NinjectModules;
using Infrastructure.Cache.Contract;
using Ninject;
using NLog;

namespace ClientApp
{
    /// <summary>
    /// Start of ClientApp. PaymentStudio (or the updater) starts it as
    /// ClientApp.exe uilang=de errorlog=true debug=true documentspath=&lt;folder&gt; [lastversion=&lt;version&gt;] ...
    /// The documents folder holds the intermediate database fgcrlx_migration.db3; without the
    /// argument the DBpath setting of the config file is used.
    /// </summary>
    public partial class App : Application
    {
        private const string IntermediateDbFile = "fgcrlx_migration.db3";

        private static Logger log = LogManager.GetCurrentClassLogger();

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            string language = null;
            string documentsPath = ConfigurationManager.AppSettings["DBpath"];
            string logLevel = "Off";
            foreach (string argument in e.Args)
            {
                int index = argument.IndexOf('=');
                if (index < 0)
                    continue;
                string name = argument.Substring(0, index).ToLower();
                string value = argument.Substring(index + 1);
                switch (name)
                {
                    case "uilang":
                        language = value;
                        break;
                    case "documentspath":
                        documentsPath = value;
                        break;
                    case "lastversion":
                        Settings.EnvironMentVariables.CMVersion = value;
                        break;
                    case "errorlog":
                        if (value.ToLower() == "true" && logLevel == "Off")
                            logLevel = "Error";
                        break;
                    case "debug":
                        if (value.ToLower() == "true")
                            logLevel = "Debug";
                        break;
                }
            }

            if (string.IsNullOrEmpty(documentsPath))
                documentsPath = AppDomain.CurrentDomain.BaseDirectory;
            if (!documentsPath.EndsWith("\\") && !documentsPath.EndsWith("/"))
                documentsPath += Path.DirectorySeparatorChar;

            Settings.EnvironMentVariables.APPPath = documentsPath.TrimEnd('\\', '/');
            Settings.EnvironMentVariables.APPConnectionString = documentsPath + IntermediateDbFile;
            Settings.EnvironMentVariables.AppInstallPath = AppDomain.CurrentDomain.BaseDirectory;
            Settings.EnvironMentVariables.OSInfo = Environment.OSVersion.ToString();

            if (LogManager.Configuration != null)
            {
                LogManager.Configuration.Variables["errorLog"] = logLevel;
                LogManager.ReconfigExistingLoggers();
            }

            IKernel kernel = NinjectBootstrapper.GetConfiguredKernel();
            if (string.IsNullOrWhiteSpace(language))
                language = kernel.Get<ILanguageSelectorService>().LanguageSavedValue();
            if (string.IsNullOrWhiteSpace(language))
                language = "de";
            kernel.Get<IApplicationState>().SetValue("language", language.ToLower());
            SetCulture(language);

            log.Info("ClientApp started, documents path " + documentsPath);
            MainWindow = new MainWindow();
            MainWindow.Show();
        }

        /// <summary>
        /// Switches the language of the resource strings and of the UI thread.
        /// </summary>
        public static void SetCulture(string language)
        {
            var culture = new CultureInfo(language.ToLower());
            LanguageResource.LanguageResource.Culture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
