using Ninject;

namespace ClientApp.NinjectModules
{
    /// <summary>
    /// Holds the one kernel of the application. App start-up builds it through
    /// GetConfiguredKernel after the environment values are set; the views resolve their services
    /// from it.
    /// </summary>
    public static class NinjectBootstrapper
    {
        public static IKernel kernel;

        public static IKernel GetConfiguredKernel()
        {
            if (kernel == null)
                kernel = new StandardKernel(new ClientAppModule());
            return kernel;
        }
    }
}
