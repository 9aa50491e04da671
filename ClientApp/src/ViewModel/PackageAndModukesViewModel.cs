using System.Collections.Generic;

namespace ClientApp.ViewModel
{
    /// <summary>
    /// Packages and modules offered by the server; message is set when the server asks for an update.
    /// </summary>
    public class PackageAndModukesViewModel
    {
        public List<PackageViewModel> Packages { get; set; }
        public List<ModuleViewModel> Modules { get; set; }
        public string message { get; set; }
    }

    public class PackageViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Price { get; set; }
        public int SetupPrice { get; set; }
    }

    public class ModuleViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Price { get; set; }
        public int SetupPrice { get; set; }
    }
}
