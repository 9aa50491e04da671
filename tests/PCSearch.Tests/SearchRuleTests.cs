using Xunit;
using ZalroRix.PaymentComponents.PCSearch.Managers;

namespace ZalroRix.PaymentComponents.PCSearch.Tests
{
    /// <summary>The rules every search filter matches its columns with, and the column names it shows.</summary>
    public class SearchRuleTests
    {
        /// <summary>
        /// A dot and parentheses are taken literally, so "1.5" never matches "125"; only * and ?
        /// act as wildcards.
        /// </summary>
        [Theory]
        [InlineData("meier", "Papeterie Meier", true)]
        [InlineData("CH56*9", "CH5604835012345678009", true)]
        [InlineData("M?ier", "Meier", true)]
        [InlineData("1.5", "125", false)]
        [InlineData("(Zürich)", "Zürich", false)]
        public void Search_text_matches_anywhere_ignoring_case_with_star_and_question_mark_as_wildcards(string text, string value, bool matches)
        {
            Assert.Equal(matches, value.Matches(text.ToRegex()));
        }

        [Fact]
        public void Column_names_are_shown_in_german_and_unknown_ones_keep_the_given_text()
        {
            Assert.Equal("Begünstigtenkonto", Managers.Extensions.GetTranslation("BenAccount", "BenAccount"));
            Assert.Equal("Buchungstext 3", Managers.Extensions.GetTranslation("BookingText3", "BookingText3"));
            // A key with no translation returns the second argument, not the key.
            Assert.Equal("Cloud", Managers.Extensions.GetTranslation("NovaUser", "Cloud"));
        }
    }
}
