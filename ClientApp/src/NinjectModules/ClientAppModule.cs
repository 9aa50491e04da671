using System.Configuration;
using Applications.Services;
using Applications.Services.AboutAndHelp;
using Applications.Services.AboutAndHelp.Contract;
using Applications.Services.AuthTokenGeneration;
using Applications.Services.BasicData;
using Applications.Services.Language;
using Applications.Services.LogActions;
using Applications.Services.Migration;
using Applications.Services.Migration.Contract;
using Applications.Services.Registration;
using Applications.Services.ServerData;
using Applications.Services.ServerData.Contract;
using Applications.Services.VersionControl;
using Applications.Services.VersionControl.Contract;
using DataAccess.External.Contract;
using DataAccess.External.Core;
using DataAccess.External.Core.Contract;
using DataAccess.External.LanrelorIntermediateServer;
using DataAccess.SQLExternalReference.Common;
using DataAccess.SQLExternalReference.Common.Contract;
using DataAccess.SQLExternalReference.Migration;
using DataAccess.SQLExternalReference.Migration.Contract;
using DataAccess.SQLite;
using DataAccess.SQLite.AboutAndHelp;
using DataAccess.SQLite.AboutAndHelp.Contract;
using DataAccess.SQLite.Common;
using DataAccess.SQLite.Common.Contract;
using DataAccess.SQLite.Migration;
using DataAccess.SQLite.Migration.Contract;
using DataAccess.SQLite.RegistrationDataAccess;
using DataAccess.SQLite.Status;
using DataAccess.SQLite.Status.Contract;
using Infrastructure.Cache;
using Infrastructure.Cache.Contract;
using NLog;
using Ninject.Modules;

namespace ClientApp.NinjectModules
{
    /// <summary>
    /// Binds the services and repositories of Applications and DataAccess. The application state,
    /// the configuration and the database helper are shared by all.
    /// </summary>
    public class ClientAppModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IApplicationState>().To<ApplicationState>().InSingletonScope();
            Bind<Configuration>().ToConstant(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None));
            Bind<ILogger>().ToConstant(LogManager.GetLogger("ClientApp"));

            Bind<IDatabaseHelper>().To<DatabaseHelper>().InSingletonScope();
            Bind<IDataRecordMappingHelper>().To<DataRecordMappingHelper>();
            Bind<IExternalDataBaseHelper>().To<ExternalDataBaseHelper>();
            Bind<IExternalProvider>().To<ExternalProvider>();
            Bind<ILanrelorIntermediateServerClient>().To<LanrelorIntermediateServerClient>();

            Bind<IStatusDetailRepository>().To<StatusDetailRepository>();
            Bind<ITokenDetailsRepository>().To<TokenDetailsRepository>();
            Bind<IContactDetailsRepository>().To<ContactDetailsRepository>();
            Bind<IRegistrationRepository>().To<RegistrationRepository>();
            Bind<IMigrationRepository>().To<MigrationRepository>();
            Bind<IExternalMigrationRepository>().To<ExternalMigrationRepository>();
            Bind<IVersionDetailsRepository>().To<VersionDetailsRepository>();
            Bind<ILanguageSelectorRepository>().To<LanguageSelectorRepository>();
            Bind<IAboutAndHelpRepository>().To<AboutAndHelpRepository>();
            Bind<IActionLogReaderRepository>().To<ActionLogReaderRepository>();

            Bind<ITokenGeneratorService>().To<TokenGeneratorService>();
            Bind<IBasicDataService>().To<BasicDataService>();
            Bind<IServerDataService>().To<ServerDataService>();
            Bind<IRegistrationSevice>().To<RegistrationSevice>();
            Bind<IMigrationService>().To<MigrationService>();
            Bind<IVersionControlService>().To<VersionControlService>();
            Bind<IAboutAndHelpService>().To<AboutAndHelpService>();
            Bind<ILanguageSelectorService>().To<LanguageSelectorService>();
            Bind<ILogActionService>().To<LogActionService>();
        }
    }
}
