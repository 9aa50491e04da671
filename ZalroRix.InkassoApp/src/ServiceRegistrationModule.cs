/*
 * Autofac module that the application context registers, binding the command proxy, the payment
 * file import service and the list and main view models.
 */
using Autofac;
using ZalroRix.InkassoApp.Commands;
using ZalroRix.InkassoApp.Services;
using ZalroRix.InkassoApp.ViewModels;

namespace ZalroRix.InkassoApp
{
    /// <summary>
    /// Service Registration Module
    /// </summary>
    public class ServiceRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // One proxy is shared per container, so commands that MainWindowModel sets on it are
            // seen by every other consumer.
            builder.RegisterType<CommandProxy>().As<ICommandProxy>().SingleInstance();
            // The remaining registrations keep Autofac's default lifetime, a new instance per
            // resolve.
            builder.RegisterType<PaymentFileImportService>().As<IPaymentFileImportService>();
            builder.RegisterType<PendingLsvOrderListViewModel>().As<PendingLsvOrderListViewModel>();
            builder.RegisterType<CreatedLsvOrderListViewModel>().As<CreatedLsvOrderListViewModel>();
            builder.RegisterType<MainWindowModel>().As<MainWindowModel>();
        }
    }
}
