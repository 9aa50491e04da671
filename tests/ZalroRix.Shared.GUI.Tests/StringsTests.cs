using Xunit;
using ZalroRix.Shared.GUI.Controls.TextBoxes;

namespace ZalroRix.Shared.GUI.Tests
{
    /// <summary>The messages the input boxes give come from the part's string resource.</summary>
    public class StringsTests
    {
        [Fact]
        public void TBReferenzNamesAWrongCheckDigitOfTheIsrReference()
        {
            string message;
            Assert.True(TBReferenz.Validate("01-162-8", "21 00000 00003 13947 14300 09017", out message));

            Assert.False(TBReferenz.Validate("01-162-8", "21 00000 00003 13947 14300 09018", out message));
            Assert.Equal("Die Prüfziffer der Referenznummer ist falsch.", message);
        }
    }
}
