using System;
using Xunit;

namespace ZalroRix.Shared.Core.Tests
{
    public class DateTimeParserTests
    {
        [Fact]
        public void ImpossibleDateGivesTheDefaultOrNull()
        {
            Assert.Equal(new DateTime(2026, 12, 31, 23, 59, 0), DateTimeParser.Parse("20261231", "2359", DateTime.MinValue));
            Assert.Equal(DateTime.MinValue, DateTimeParser.Parse("20261301", DateTime.MinValue));
            Assert.Null(DateTimeParser.Parse("20260230", string.Empty));
        }
    }
}
