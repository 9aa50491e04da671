/*
 * Holds the INI file path, relative to the current working directory.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Sobaco
{
    public static class SobacoConstants
    {
        public const string SOBACO_INI_FILE_NAME = @".\Sobaco.Ini";
    }
}
