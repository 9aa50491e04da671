using System.Collections.Generic;
using System.Xml;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Compression.Targz;

namespace ZalroRix.Utilities.AccountStatements.Input
{
    /// <summary>
    /// One recognised input of the data conversion, with its format and, when it came out of a tar.gz
    /// archive, all files of that archive (the pictures its transactions refer to).
    /// </summary>
    internal abstract class InputFile
    {
        public readonly AccountStatements.DataFormat DataFormat;

        public List<TargzFile> ListTargzFile { get; set; }

        protected InputFile(AccountStatements.DataFormat dataFormat)
        {
            this.DataFormat = dataFormat;
        }

        /// <summary>
        /// The content as the log shows it.
        /// </summary>
        public abstract string ToLogString();
    }

    /// <summary>
    /// A text input (SWIFT message, Alsaria file), already decoded.
    /// </summary>
    internal class TextInputFile : InputFile
    {
        public readonly string Data;

        public TextInputFile(string data, AccountStatements.DataFormat dataFormat)
            : base(dataFormat)
        {
            this.Data = data;
        }

        public override string ToLogString()
        {
            return Data == null ? string.Empty : FileFormat.GetFileContentForLogging(AccountStatements.EncodingInputFile.GetBytes(Data));
        }
    }

    /// <summary>
    /// An XML input (PostFinance, VALNEREL or the internal format), already loaded.
    /// </summary>
    internal class XmlInputFile : InputFile
    {
        public readonly XmlDocument Document;

        public XmlInputFile(XmlDocument document, AccountStatements.DataFormat dataFormat)
            : base(dataFormat)
        {
            this.Document = document;
        }

        public override string ToLogString()
        {
            return Document == null ? string.Empty : Document.OuterXml;
        }
    }
}
