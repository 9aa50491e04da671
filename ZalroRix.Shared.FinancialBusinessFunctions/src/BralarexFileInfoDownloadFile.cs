namespace ZalroRix.Shared.FinancialBusinessFunctions
{
    /// <summary>
    /// A document from the e-documents list of clearing number 700, with the subject ("betreff")
    /// the list gives for it.
    /// </summary>
    public class BralarexFileInfoDownloadFile : FileInfoDownloadFile
    {
        public string Betreff { get; private set; }

        public BralarexFileInfoDownloadFile(
            byte[] fileContent,
            string fileName,
            string betreff
        ) : base(fileContent, fileName)
        {
            Betreff = betreff;
        }
    }
}
