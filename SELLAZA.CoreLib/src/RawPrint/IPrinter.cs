namespace SELLAZA.CoreLib.RawPrint
{
    public interface IPrinter
    {
        /// <summary>
        /// Sends the file unchanged (raw) to the printer as a print job named documentName; with
        /// deleteFile the file is deleted afterwards.
        /// </summary>
        void PrintRawFile(string printerName, string fileName, string documentName, bool deleteFile);
    }
}
