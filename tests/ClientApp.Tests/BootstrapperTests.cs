using Applications.Services;
using Applications.Services.AboutAndHelp.Contract;
using Applications.Services.Migration.Contract;
using Applications.Services.Registration;
using Applications.Services.ServerData.Contract;
using Applications.Services.VersionControl.Contract;
using ClientApp.NinjectModules;
using DataAccess.SQLite.Status.Contract;
using Infrastructure.Cache.Contract;
using Ninject;
using Xunit;

namespace ClientApp.Tests
{
    public class BootstrapperTests
    {
        /// <summary>
        /// Every interface the views ask the kernel for resolves, with its whole dependency chain;
        /// the application state is one instance for all.
        /// </summary>
        [Fact]
        public void KernelResolvesEveryServiceTheViewsAskFor()
        {
            // The kernel is built here and also read back through the static
            // NinjectBootstrapper.kernel below, so both must be configured by this one call.
            IKernel kernel = NinjectBootstrapper.GetConfiguredKernel();

            Assert.NotNull(kernel.Get<IBasicDataService>());
            Assert.NotNull(kernel.Get<IServerDataService>());
            Assert.NotNull(kernel.Get<IRegistrationSevice>());
            Assert.NotNull(kernel.Get<IMigrationService>());
            Assert.NotNull(kernel.Get<IVersionControlService>());
            Assert.NotNull(kernel.Get<IAboutAndHelpService>());
            Assert.NotNull(kernel.Get<IStatusDetailRepository>());
            // The configured kernel and the static kernel field must hand out the same application
            // state; a transient binding would fail this.
            Assert.Same(kernel.Get<IApplicationState>(), NinjectBootstrapper.kernel.Get<IApplicationState>());
        }
    }
}
