using System;
using System.Linq;
using System.Text;
using Xunit;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Services;

namespace ZalroRix.NovaCloud.Tests
{
    public class NovaUserTests : IDisposable
    {
        private readonly CloudEnvironment environment = new CloudEnvironment();

        public void Dispose() => environment.Dispose();

        /// <summary>The Cloud-Benutzer dialog: a new user gets the mandator's payment service and is listed.</summary>
        [Fact]
        public void A_new_cloud_user_with_the_payment_service_is_saved_and_listed()
        {
            var locator = new NovaServiceLocator("tests");
            // The mandator's payment service has to exist before the dialog is used. A new user
            // then offers exactly that one service.
            environment.RegisterPaymentService(locator);
            var dialog = locator.Resolve<INovaUserDialogService>();

            var user = dialog.GetNewUser();
            user.UserName = "beat@muster.ch";
            string service = Assert.Single(user.GetAvailableServices());
            Assert.True(dialog.AddService(user, service));
            var errors = new StringBuilder();
            // The collected errors serve as the failure message, so a failing validation shows its
            // reason.
            Assert.True(user.IsValid(errors), errors.ToString());
            dialog.AddUser(user);

            var listed = Assert.Single(locator.Resolve<INovaUserListService>().GetUsers(), u => u.UserName == "beat@muster.ch");
            // Mandators are listed by company name.
            Assert.Contains("Muster AG", listed.Mandators);
        }

        [Fact]
        public void A_user_name_that_is_no_e_mail_address_or_a_user_without_service_is_refused()
        {
            var locator = new NovaServiceLocator("tests");
            environment.RegisterPaymentService(locator);
            var user = locator.Resolve<INovaUserDialogService>().GetNewUser();

            user.UserName = "beat.muster";
            var errors = new StringBuilder();
            Assert.False(user.IsValid(errors));
            // IsValid reports every failure, one per line: the user name first, then the missing
            // permissions. Empty entries are dropped, so a trailing newline does not count.
            Assert.Equal(new[] { "UserNameMustBeAnEmailAddress", "EmptyPermissions" }, errors.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
