/*
 * Checks and parses the XML replies that a banking channel returns for uploads, file lists, file
 * downloads and login token steps. IsValid routes each request type to a validator. Each validator
 * builds on IsValidBasic, which reads and parses the result code, then adds stricter checks for
 * the fields a successful reply of that kind must carry. The Get methods are separate parsers that
 * turn a reply body into contract, file list, file or token objects. All methods are static and
 * share no state, so callers choose the order, typically validating a reply before parsing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet
{
    /// <summary>
    /// Stateless helper: every member is static, so the class is used without creating an instance.
    /// </summary>
    public class XmlResponseHandler
    {

        /// <summary>
        /// A true result means the reply is well formed for its request type, not that the bank
        /// accepted the request. With a code such as 5 the method returns true and resultCode
        /// carries 5, so callers must still check resultCode for 0. False means the reply did not
        /// fit the expected shape; resultCode is then 999 or 997 and resultDescription holds a
        /// local message.
        /// </summary>
        public static bool IsValid(string xml, RequestType requestType, out int resultCode, out string resultDescription)
        {
            switch (requestType)
            {
                case RequestType.UploadDta:
                    return IsValidDtaUpload(xml, out resultCode, out resultDescription);
                case RequestType.DownloadEsrFileList:
                    return IsValidEsrDownloadedFileList(xml, out resultCode, out resultDescription);
                case RequestType.DownloadMt940FileList:
                    return IsValidMt940DownloadedFileList(xml, out resultCode, out resultDescription);
                // Both status-update replies are held to the same check: ServerTimestamp and
                // TransactionID must be present on success.
                case RequestType.UpdateEsrFileStatus:
                case RequestType.UpdateMt940FileStatus:
                    return IsValidDownloadedFileList(xml, out resultCode, out resultDescription);
                case RequestType.DownloadMt940:
                    return IsValidDownloadedMt940File(xml, out resultCode, out resultDescription);
                // This request type has no validator, so passing it raises NotSupportedException
                // rather than falling through to the basic check.
                case RequestType.DownloadEDocsFileList:
                    throw new NotSupportedException();

                // Any request type not listed above, including ones added to the enum later, only
                // gets the result code and description check.
                default:
                    return IsValidBasic(xml, out resultCode, out resultDescription);
            }


        }

        /// <summary>
        /// All the other validators build on this one. It fills both out values from the ResultCode
        /// and ResultDescription elements, and fails only when the reply lacks that envelope or the
        /// code is not numeric.
        /// </summary>
        private static bool IsValidBasic(string xml, out int resultCode, out string resultDescription)
        {
            var result = XmlUtil.GetFirstOrDefaultNodeValue(xml, "ResultCode", string.Empty);

            // A null from the lookup is taken to mean the element is missing entirely, so the
            // reply is treated as some other page (999). An element that is present but empty is
            // handled separately below (997).
            if (result == null)
            {
                resultCode = 999;
                resultDescription = "Unexpected page received! (<ResultCode>)";
                return false;
            }

            // The description is only read once the code is known to be non-empty, so a missing
            // code is reported first even if the description is also missing.
            if (string.IsNullOrEmpty(result))
            {
                resultCode = 997;
                resultDescription = "Invalid ResultCode received! (<ResultCode> empty)";
                return false;
            }

            // The description is taken as the reply sends it; an empty description still passes,
            // since only null fails below.
            resultDescription = XmlUtil.GetFirstOrDefaultNodeValue(xml, "ResultDescription", string.Empty);

            if (resultDescription == null)
            {
                resultCode = 999;
                resultDescription = "Unexpected page received! (<ResultDescription>)";
                return false;
            }

            // TryParse sets resultCode to 0 on failure, so the code is overwritten with 997 here.
            // Otherwise a non-numeric code such as "OK" would leave the caller reading it as
            // success.
            if (!int.TryParse(result, out resultCode))
            {
                resultCode = 997;
                resultDescription = "Invalid ResultCode received! (<ResultCode> empty)";
                return false;
            }

            return true;
        }

        /// <summary>
        /// On success (code 0) an upload reply must carry all four of ServerTimestamp,
        /// TransactionID, FileStatus and ProtocolURL. They are checked in that order, and the first
        /// one that is missing or empty decides the 999 message.
        /// </summary>
        public static bool IsValidDtaUpload(string xml, out int resultCode, out string resultDescription)
        {
            if (!IsValidBasic(xml, out resultCode, out resultDescription))
            {
                return false;
            }

            // For a nonzero bank code the success fields are not expected, so the reply counts as
            // well formed and the caller sees the bank's own code and description.
            if (resultCode != 0)
            {
                return true;
            }

            // Each field check overwrites the bank's code 0 and its description with 999 and a
            // local message. A caller therefore never sees a code of 0 paired with false.
            if (string.IsNullOrEmpty(XmlUtil.GetFirstOrDefaultNodeValue(xml, "ServerTimestamp", string.Empty)))
            {
                resultCode = 999;
                resultDescription = "Unexpected page received! (<ServerTimestamp>)";
                return false;
            }

            if (string.IsNullOrEmpty(XmlUtil.GetFirstOrDefaultNodeValue(xml, "TransactionID", string.Empty)))
            {
                resultCode = 999;
                resultDescription = "Unexpected page received! (<TransactionID>)";
                return false;
            }

            if (string.IsNullOrEmpty(XmlUtil.GetFirstOrDefaultNodeValue(xml, "FileStatus", string.Empty)))
            {
                resultCode = 999;
                resultDescription = "Unexpected page received! (<FileStatus>)";
                return false;
            }

            if (string.IsNullOrEmpty(XmlUtil.GetFirstOrDefaultNodeValue(xml, "ProtocolURL", string.Empty)))
            {
                resultCode = 999;
                resultDescription = "Unexpected page received! (<ProtocolURL>)";
                return false;
            }


            return true;
        }

        /// <summary>
        /// Used for MT940 download replies. On code 0 the reply must also have a non-empty
        /// NumberOfFiles; its value is not parsed here. GetMt940File parses it and treats a
        /// non-numeric value as 0.
        /// </summary>
        public static bool IsValidDownloadedMt940File(string xml, out int resultCode, out string resultDescription)
        {
            if (!IsValidBasic(xml, out resultCode, out resultDescription))
            {
                return false;
            }

            if (resultCode != 0)
            {
                return true;
            }

            if (string.IsNullOrEmpty(XmlUtil.GetFirstOrDefaultNodeValue(xml, "ServerTimestamp", string.Empty)))
            {
                resultCode = 999;
                resultDescription = "Unexpected page received! (<ServerTimestamp>)";
                return false;
            }

            if (string.IsNullOrEmpty(XmlUtil.GetFirstOrDefaultNodeValue(xml, "TransactionID", string.Empty)))
            {
                resultCode = 999;
                resultDescription = "Unexpected page received! (<TransactionID>)";
                return false;
            }

            // Only presence is checked. A value of "0" passes, so a successful download may
            // contain no files.
            if (string.IsNullOrEmpty(XmlUtil.GetFirstOrDefaultNodeValue(xml, "NumberOfFiles", string.Empty)))
            {
                resultCode = 999;
                resultDescription = "Unexpected page received! (<NumberOfFiles>)";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shared base for the file-list and status-update replies: on code 0 it requires
        /// ServerTimestamp and TransactionID. The ESR and MT940 list validators call it before
        /// adding their own check.
        /// </summary>
        private static bool IsValidDownloadedFileList(string xml, out int resultCode, out string resultDescription)
        {
            if (!IsValidBasic(xml, out resultCode, out resultDescription))
            {
                return false;
            }

            if (resultCode != 0)
            {
                return true;
            }

            if (string.IsNullOrEmpty(XmlUtil.GetFirstOrDefaultNodeValue(xml, "ServerTimestamp", string.Empty)))
            {
                resultCode = 999;
                resultDescription = "Unexpected page received! (<ServerTimestamp>)";
                return false;
            }

            if (string.IsNullOrEmpty(XmlUtil.GetFirstOrDefaultNodeValue(xml, "TransactionID", string.Empty)))
            {
                resultCode = 999;
                resultDescription = "Unexpected page received! (<TransactionID>)";
                return false;
            }

            return true;
        }

        /// <summary>
        /// It runs the shared list check first, then on code 0 requires the
        /// MT940GetFilelistResponse element that GetMt940FileList later looks for.
        /// </summary>
        private static bool IsValidMt940DownloadedFileList(string xml, out int resultCode, out string resultDescription)
        {
            if (!IsValidDownloadedFileList(xml, out resultCode, out resultDescription))
            {
                return false;
            }

            // The inner validator already returned true for a nonzero code without checking
            // fields, so this repeat keeps the extra element check limited to successful replies.
            if (resultCode != 0)
            {
                return true;
            }

            // The test is on the element's value, so the list element must contain some text
            // (entries, for example) to pass; an empty list element would fail here with 999.
            if (string.IsNullOrEmpty(XmlUtil.GetFirstOrDefaultNodeValue(xml, "MT940GetFilelistResponse", string.Empty)))
            {
                resultCode = 999;
                resultDescription = "Unexpected page received! (<MT940GetFilelistResponse>)";
                return false;
            }


            return true;
        }

        /// <summary>
        /// ESR counterpart of the MT940 list check; on code 0 it requires ZedGetFilelistResponse,
        /// which GetEsrFileList later reads.
        /// </summary>
        private static bool IsValidEsrDownloadedFileList(string xml, out int resultCode, out string resultDescription)
        {
            if (!IsValidDownloadedFileList(xml, out resultCode, out resultDescription))
            {
                return false;
            }

            if (resultCode != 0)
            {
                return true;
            }

            // As with the MT940 list, an empty ZedGetFilelistResponse element is rejected even
            // when the shared list check passed.
            if (string.IsNullOrEmpty(XmlUtil.GetFirstOrDefaultNodeValue(xml, "ZedGetFilelistResponse", string.Empty)))
            {
                resultCode = 999;
                resultDescription = "Unexpected page received! (<ZedGetFilelistResponse>)";
                return false;
            }


            return true;
        }

        /// <summary>
        /// Unlike the other parsers, this one searches the whole document for ContractCollection
        /// elements, with no ResponseContent wrapper required. It returns an empty list when there
        /// are none. Malformed XML makes XDocument.Parse throw.
        /// </summary>
        public static List<ContractCollection> GetContractCollectionList(string xml)
        {
            var xdoc = XDocument.Parse(xml);
            if (xdoc == null)
            {
                throw new Exception("invalid data");
            }
            var result = new List<ContractCollection>();
            // Elements come back in document order, so the list order follows the reply. Duplicate
            // indexes are kept as separate entries.
            foreach (var c in xdoc.Descendants("ContractCollection"))
            {
                var temp = new ContractCollection();

                var xmlIndex = c.Attributes("index").FirstOrDefault();
                var xmlAlias = c.Attributes("alias").FirstOrDefault();

                // A missing or non-numeric index attribute gives Index 0, because TryParse leaves
                // 0 on failure.
                string indexStr = xmlIndex != null ? xmlIndex.Value : string.Empty;
                int index = 0;
                int.TryParse(indexStr, out index);
                temp.Index = index;

                // The alias is stored already wrapped, so alias="Main" becomes "(Main)", and a
                // missing alias gives an empty string rather than "()".
                temp.Alias = xmlAlias != null ? "(" + xmlAlias.Value + ")" : string.Empty;
                temp.Value = c.Value ?? string.Empty;
                // Value is the element's text content. Any literal CDATA marker text left in it is
                // removed, then surrounding whitespace is trimmed, so "  <![CDATA[abc]]> " ends up
                // as "abc".
                temp.Value = temp.Value.Replace("<![CDATA[", "").Replace("]]>", "").Trim();
                result.Add(temp);


            }
            return result;
        }
        /// <summary>
        /// Returns null when the reply lacks the ResponseContent or ZedGetFilelistResponse wrapper,
        /// and a list (possibly empty) when the wrapper is there. Callers can therefore tell "not a
        /// list reply" from "no files".
        /// </summary>
        public static List<FileListEntry> GetEsrFileList(string xml)
        {
            XNamespace ns = XNamespace.None;
            var xdoc = XDocument.Parse(xml);
            if (xdoc == null || xdoc.Root == null)
            {
                throw new Exception("invalid data");
            }

            // ResponseContent must be a direct child of the root because Elements is used. The
            // nodes below it are found with Descendants at any depth.
            XElement responseContentNode = xdoc.Root.Elements(ns + "ResponseContent").FirstOrDefault();
            if (responseContentNode == null)
            {
                return null;
            }
            // Only the first ZedGetFilelistResponse is used; entries in any later one are ignored.
            XElement downloadNode = responseContentNode.Descendants(ns + "ZedGetFilelistResponse").FirstOrDefault();
            if (downloadNode == null)
            {
                return null;
            }
            // From here on the method always returns a list, never null.
            List<FileListEntry> result = new List<FileListEntry>();
            var fileListNodeChildren = downloadNode.Descendants(ns + "ZedFileListEntry");
            if (fileListNodeChildren == null)
            {
                return result;
            }
            foreach (var child in fileListNodeChildren)
            {
                FileListEntry tmp = new FileListEntry();
                // AccountNumber is preset to an empty string so ESR entries never leave it unset.
                // The other fields keep their defaults when an element is missing. The MT940 list
                // parser does not preset this field.
                tmp.AccountNumber = string.Empty;
                var xmlAccountNumber = child.Descendants("AccountNumber").FirstOrDefault();

                if (xmlAccountNumber != null)
                {
                    tmp.AccountNumber = xmlAccountNumber.Value;
                }
                var xmlFilename = child.Descendants("Filename").FirstOrDefault();

                if (xmlFilename != null)
                {
                    tmp.Filename = xmlFilename.Value;
                }
                var xmlFileStatus = child.Descendants("FileStatus").FirstOrDefault();

                if (xmlFileStatus != null)
                {
                    tmp.FileStatus = xmlFileStatus.Value;
                }
                var xmlDate = child.Descendants("Date").FirstOrDefault();

                if (xmlDate != null)
                {
                    tmp.Date = xmlDate.Value;
                }
                var xmlSize = child.Descendants("Size").FirstOrDefault();

                if (xmlSize != null)
                {
                    tmp.Size = xmlSize.Value;
                }
                var xmlFileId = child.Descendants("FileID").FirstOrDefault();

                if (xmlFileId != null)
                {
                    tmp.FileId = xmlFileId.Value;
                }
                result.Add(tmp);
            }

            return result;
        }
        /// <summary>
        /// Returns null without a ResponseContent or ZedDownloadFileResponse wrapper. Otherwise it
        /// returns a response whose DxFiles list holds one entry per ZedFile element, each with
        /// Filename and FileContent copied as text and left unset when absent.
        /// </summary>
        public static DxFileResponse GetEsrFile(string xml)
        {
            XNamespace ns = XNamespace.None;
            var xdoc = XDocument.Parse(xml);
            if (xdoc == null || xdoc.Root == null)
            {
                throw new Exception("invalid data");
            }

            XElement responseContentNode = xdoc.Root.Elements(ns + "ResponseContent").FirstOrDefault();
            if (responseContentNode == null)
            {
                return null;
            }
            XElement downloadNode = responseContentNode.Descendants(ns + "ZedDownloadFileResponse").FirstOrDefault();
            if (downloadNode == null)
            {
                return null;
            }

            DxFileResponse result = new DxFileResponse();
            // A missing or non-numeric NumberOfFiles yields 0. The count is stored as the server
            // states it and is not compared with the number of file elements actually found.
            string numberOfFilesString = (downloadNode.Descendants(ns + "NumberOfFiles") != null && downloadNode.Descendants(ns + "NumberOfFiles").FirstOrDefault() != null) ? downloadNode.Descendants(ns + "NumberOfFiles").FirstOrDefault().Value : string.Empty;
            int numberOfFiles = 0;
            int.TryParse(numberOfFilesString, out numberOfFiles);

            result.NumberOfFiles = numberOfFiles;
            result.DxFiles = new List<DxFile>();
            // Each matching element adds one entry, even one with neither Filename nor
            // FileContent, so DxFiles.Count can differ from NumberOfFiles.
            var mt940Files = downloadNode.Descendants(ns + "ZedFile");
            foreach (var child in mt940Files)
            {
                DxFile tmp = new DxFile();
                var xmlFilename = child.Descendants("Filename").FirstOrDefault();
                if (xmlFilename != null)
                {
                    tmp.Filename = xmlFilename.Value;
                }
                var xmlFileContent = child.Descendants("FileContent").FirstOrDefault();
                if (xmlFileContent != null)
                {
                    tmp.FileContent = xmlFileContent.Value;
                }
                result.DxFiles.Add(tmp);
            }


            return result;
        }
        /// <summary>
        /// Same shape as GetEsrFile but for MT940 downloads: it reads MT940DownloadFileResponse and
        /// its MT940File elements, with the same null returns when the wrapper is missing.
        /// </summary>
        public static DxFileResponse GetMt940File(string xml)
        {
            XNamespace ns = XNamespace.None;
            var xdoc = XDocument.Parse(xml);
            if (xdoc == null || xdoc.Root == null)
            {
                throw new Exception("invalid data");
            }

            XElement responseContentNode = xdoc.Root.Elements(ns + "ResponseContent").FirstOrDefault();
            if (responseContentNode == null)
            {
                return null;
            }
            XElement downloadNode = responseContentNode.Descendants(ns + "MT940DownloadFileResponse").FirstOrDefault();
            if (downloadNode == null)
            {
                return null;
            }

            DxFileResponse result = new DxFileResponse();
            // As in the ESR download, NumberOfFiles defaults to 0 when absent or non-numeric and
            // is only reported, never checked against the parsed files.
            string numberOfFilesString = (downloadNode.Descendants(ns + "NumberOfFiles") != null && downloadNode.Descendants(ns + "NumberOfFiles").FirstOrDefault() != null) ? downloadNode.Descendants(ns + "NumberOfFiles").FirstOrDefault().Value : string.Empty;
            int numberOfFiles = 0;
            int.TryParse(numberOfFilesString, out numberOfFiles);

            result.NumberOfFiles = numberOfFiles;
            result.DxFiles = new List<DxFile>();
            var mt940Files = downloadNode.Descendants(ns + "MT940File");
            foreach (var child in mt940Files)
            {
                DxFile tmp = new DxFile();
                var xmlFilename = child.Descendants("Filename").FirstOrDefault();
                if (xmlFilename != null)
                {
                    tmp.Filename = xmlFilename.Value;
                }
                var xmlFileContent = child.Descendants("FileContent").FirstOrDefault();
                if (xmlFileContent != null)
                {
                    tmp.FileContent = xmlFileContent.Value;
                }
                result.DxFiles.Add(tmp);
            }


            return result;
        }
        /// <summary>
        /// MT940 version of GetEsrFileList: null without the ResponseContent or
        /// MT940GetFilelistResponse wrapper, otherwise one FileListEntry per MT940FileListEntry
        /// found.
        /// </summary>
        public static List<FileListEntry> GetMt940FileList(string xml)
        {
            XNamespace ns = XNamespace.None;
            var xdoc = XDocument.Parse(xml);
            if (xdoc == null || xdoc.Root == null)
            {
                throw new Exception("invalid data");
            }

            XElement responseContentNode = xdoc.Root.Elements(ns + "ResponseContent").FirstOrDefault();
            if (responseContentNode == null)
            {
                return null;
            }
            XElement downloadNode = responseContentNode.Descendants(ns + "MT940GetFilelistResponse").FirstOrDefault();
            if (downloadNode == null)
            {
                return null;
            }
            // As with the ESR list, an empty list here means a valid list reply with no entries.
            List<FileListEntry> result = new List<FileListEntry>();
            var filenameNodeChildren = downloadNode.Descendants(ns + "MT940FileListEntry");
            if (filenameNodeChildren == null)
            {
                return result;
            }
            foreach (var child in filenameNodeChildren)
            {
                FileListEntry tmp = new FileListEntry();

                var xmlAccountNumber = child.Descendants("AccountNumber").FirstOrDefault();

                if (xmlAccountNumber != null)
                {
                    tmp.AccountNumber = xmlAccountNumber.Value;
                }
                var xmlFilename = child.Descendants("Filename").FirstOrDefault();

                if (xmlFilename != null)
                {
                    // Only the MT940 list trims Filename, so " a.txt " is stored as "a.txt". The
                    // ESR list keeps the raw text.
                    tmp.Filename = xmlFilename.Value.Trim();
                }
                var xmlFileStatus = child.Descendants("FileStatus").FirstOrDefault();

                if (xmlFileStatus != null)
                {
                    tmp.FileStatus = xmlFileStatus.Value;
                }
                var xmlDate = child.Descendants("Date").FirstOrDefault();

                if (xmlDate != null)
                {
                    tmp.Date = xmlDate.Value;
                }
                var xmlSize = child.Descendants("Size").FirstOrDefault();

                if (xmlSize != null)
                {
                    tmp.Size = xmlSize.Value;
                }
                var xmlFileId = child.Descendants("FileID").FirstOrDefault();

                if (xmlFileId != null)
                {
                    tmp.FileId = xmlFileId.Value;
                }
                result.Add(tmp);
            }

            return result;
        }

        /// <summary>
        /// Reads the tokens offered in a login reply. It returns null when ResponseContent or
        /// DxiLoginResponse is missing, and otherwise a list of Token elements in document order.
        /// </summary>
        public static List<Token> GetTokenList(string xml)
        {
            XNamespace ns = XNamespace.None;
            var xdoc = XDocument.Parse(xml);
            if (xdoc == null || xdoc.Root == null)
            {
                throw new Exception("invalid data");
            }

            XElement responseContentNode = xdoc.Root.Elements(ns + "ResponseContent").FirstOrDefault();
            if (responseContentNode == null)
            {
                return null;
            }
            // This lookup and those below use names without a namespace, which match the same
            // elements as ns + name while ns is XNamespace.None.
            XElement responseNode = responseContentNode.Descendants("DxiLoginResponse").FirstOrDefault();
            if (responseNode == null)
            {
                return null;
            }

            List<Token> result = new List<Token>();
            var children = responseNode.Descendants("Token");
            foreach (var child in children)
            {
                Token tmp = new Token();

                var xmlIndex = child.Attributes("index").FirstOrDefault();
                var xmlType = child.Attributes("type").FirstOrDefault();

                // As with contract collections, a missing or non-numeric index gives 0 and a
                // missing type gives an empty TokenType.
                string indexStr = xmlIndex != null ? xmlIndex.Value : string.Empty;
                int index = 0;
                int.TryParse(indexStr, out index);

                tmp.Index = index;
                tmp.TokenType = xmlType != null ? xmlType.Value : string.Empty;
                // The token value is the element's full text, untrimmed, unlike the trimmed
                // contract collection value.
                tmp.Value = child.Value;
                result.Add(tmp);
            }
            return result;
        }

        /// <summary>
        /// Reads the token chosen in the token-selection step and returns a single Token, or null
        /// when ResponseContent or DxiLoginTokenSelectionResponse is missing. Index is not read
        /// from this reply.
        /// </summary>
        public static Token GetTokenSelection(string xml)
        {
            XNamespace ns = XNamespace.None;
            var xdoc = XDocument.Parse(xml);
            if (xdoc == null || xdoc.Root == null)
            {
                throw new Exception("invalid data");
            }

            XElement responseContentNode = xdoc.Root.Elements(ns + "ResponseContent").FirstOrDefault();
            if (responseContentNode == null)
            {
                return null;
            }

            XElement responseNode = responseContentNode.Descendants("DxiLoginTokenSelectionResponse").FirstOrDefault();
            if (responseNode == null)
            {
                return null;
            }


            // Each field takes the first matching element anywhere under the selection node; later
            // duplicates are ignored.
            XElement tmp = responseNode.Descendants("TokenType").FirstOrDefault();
            var xmlTokenDescription = responseNode.Descendants("TokenDesc").FirstOrDefault();
            var xmlTokenChallenge = responseNode.Descendants("TokenChallenge").FirstOrDefault();

            var result = new Token();
            result.TokenType = tmp != null ? tmp.Value : string.Empty;
            result.Description = xmlTokenDescription != null ? xmlTokenDescription.Value : string.Empty;

            // TokenChallenge is only assigned when present, so it keeps the Token's default rather
            // than an empty string. This differs from TokenType and Description, which fall back
            // to empty.
            if (xmlTokenChallenge != null)
            {
                result.TokenChallenge = xmlTokenChallenge.Value;
            }


            return result;
        }


    }
}
