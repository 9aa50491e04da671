/*
 * Describes an electronic document: identifiers, subject, contract and account, dates, an archive
 * flag, a document type, metadata and errors. The constructor sets an empty error list, an empty
 * MetaDataList and type None, so a new instance can be filled without null checks. Clone copies
 * the scalar fields and builds fresh metadata and error collections through their own Clone
 * methods.
 */
using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class EDocument
    {
        public string DocumentId { get; set; }
        public string Subject { get; set; }
        public string ContractId { get; set; }

        public string ClearingNumber { get; set; }

        /// <summary>
        ///     Indicates whether the document is archived (true) or it is a recovered document from database (false)
        /// </summary>
        public bool IsArchived { get; set; }

        public DateTime DownloadDateAndTime { get; set; }
        public DateTime CreationDate { get; set; }
        public Enums.EDocumentTypes Type { get; set; }
        public MetaDataList MetaData { get; set; }
        public string AccountNumber { get; set; }
        public List<Error> ErrorList { get; set; }

        public EDocument()
        {
            ErrorList = new List<Error>();
            MetaData = new MetaDataList();
            Type = Enums.EDocumentTypes.None;
        }

        public EDocument Clone()
        {
            EDocument result = new EDocument();
            result.DocumentId = DocumentId;
            result.Subject = Subject;
            result.ContractId = ContractId;
            result.ClearingNumber = ClearingNumber;
            result.IsArchived = IsArchived;
            result.DownloadDateAndTime = DownloadDateAndTime;
            result.CreationDate = CreationDate;
            result.Type = Type;

            // If MetaData was set to null, the copy keeps the new MetaDataList from its
            // constructor rather than null.
            if (MetaData != null)
            {
                result.MetaData = MetaData.Clone();
            }

            result.AccountNumber = AccountNumber;

            // ErrorList works the same way: a null list becomes an empty one in the copy, and
            // otherwise each error is cloned into a new list.
            if (ErrorList != null)
            {
                result.ErrorList = new List<Error>();
                ErrorList
                    .ForEach(x =>
                    {
                        result.ErrorList.Add(x.Clone());
                    });
            }

            return result;
        }
    }
}
