/*
 * Bundles the offered packages and modules, plus a message, as returned by GetPackagesAndModules
 * of IRegistrationSevice.
 */
using System.Collections.Generic;

namespace Applications.DTO.Registration
{
    public class PackagesAndModulesDTO
    {
        public List<PackageDTO> Packages { get; set; }
        public List<ModuleDTO> Modules { get; set; }
        public string message { get; set; }
    }

    public class ModuleDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Price and SetupPrice are ints, so only whole amounts fit. PackageDTO has the same four
        /// fields.
        /// </summary>
        public int Price { get; set; }
        public int SetupPrice { get; set; }
    }

    public class PackageDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Price { get; set; }
        public int SetupPrice { get; set; }
    }
}
