using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.QuickLink;
using Xunit;

namespace Valnerel.Tests.CommModule
{
    /// <summary>The answers of a bank are reported with the texts of the CommModule's string resource.</summary>
    public class StringResourceTests
    {
        [Fact]
        public void QuickLinkLoginErrors_AreReportedAsTexts()
        {
            Assert.Equal("Benutzer oder Passwort ist falsch.", ErrorCodesAndMessages.GetMessage(ECommScenario.eLogin, 401));
            Assert.Equal("Schwerer Fehler bei der Bank.", ErrorCodesAndMessages.GetMessage(ECommScenario.eUploadSync, 500));
        }
    }
}
