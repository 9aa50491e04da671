using DocHandlerInterface;
using Xunit;

namespace Sellaza.Welletro.DocumentHandler.Tests
{
    public class IbanConversionTests
    {
        [Fact]
        public void Convert2IBAN_refuses_a_postal_account_with_a_wrong_check_digit_and_an_empty_account()
        {
            var account = "80-2-3";

            Assert.Equal(-1, new FunctionPain008().Convert2IBAN(ref account, "9000"));
            Assert.Equal("80-2-3", account);

            // an empty account is not converted either (the kernel's answer), and stays empty
            account = "";
            Assert.Equal(-1, new FunctionPain008().Convert2IBAN(ref account, "762"));
            Assert.Equal("", account);
        }
    }
}
