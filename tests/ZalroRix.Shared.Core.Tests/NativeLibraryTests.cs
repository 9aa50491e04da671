using System;
using SELLAZA.CoreLib;
using Xunit;

namespace ZalroRix.Shared.Core.Tests
{
    public class NativeLibraryTests
    {
        [Fact]
        public void A_library_that_cannot_be_loaded_is_reported_with_its_name()
        {
            // The DLL cannot be loaded here. The failure must come back as an ApplicationException
            // that names the file.
            var error = Assert.Throws<ApplicationException>(() => Win32Functions.LoadWin32Library("SELLAZA.WinFibuKernel.dll"));

            Assert.Contains("SELLAZA.WinFibuKernel.dll", error.Message);
        }
    }
}
