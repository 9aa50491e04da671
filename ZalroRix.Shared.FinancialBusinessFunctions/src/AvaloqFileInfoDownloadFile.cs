/*
 * Wraps downloaded file bytes tagged with the source "AVALOQ". It uses the name without extension
 * as display text. It takes the creation date from the first eight characters of the name when
 * they parse as yyyyMMdd, and otherwise from the construction time.
 */
using System;

namespace ZalroRix.Shared.FinancialBusinessFunctions
{
    public class AvaloqFileInfoDownloadFile : FileInfoDownloadFile
    {     
        public DateTime CreatedAt { get; private set; }
        public string DisplayText { get; private set; }

        public AvaloqFileInfoDownloadFile(
            byte[] fileContent,
            string fileName
        ) : base(fileContent, fileName, "AVALOQ")
        {           
            DisplayText = FileNameWithoutExtension;
            CreatedAt = DateTime.Now;
            DateTime creationDateTime;

            // try parse DisplayName to get CreatedAt if possible 
            if (FileName.Length >= 8 && DateTime.TryParseExact(FileName.Substring(0, 8), "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out creationDateTime))
            {
                CreatedAt = creationDateTime;
            }
        }
    }
}
