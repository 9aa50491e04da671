using System;
using System.Collections.Generic;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;
using DalUserData = ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Utilities.AccountStatements
{
    /// <summary>
    /// What the e-document archive needs to know of one PostFinance XML file of a tar.gz delivery: its kind,
    /// account, dates and the pictures its transactions refer to.
    /// </summary>
    public class PostFinanceXmlInfo
    {
        public readonly DalUserData.EDocDocument.TypeOfDocument DocumentType;
        public readonly string XmlFileName;
        public readonly string XmlFileContent;
        public readonly string AccountNumber;
        public readonly DateTime? CreationDate;
        public readonly List<Picture> ListPicture;
        public readonly DateTime? StartDate;
        public readonly DateTime? EndDate;
        public readonly DateTime? DueDate;

        /// <summary>
        /// The PostFinance files name no language.
        /// </summary>
        public readonly DalUserData.EDocDocument.DocumentLanguage Language = DalUserData.EDocDocument.DocumentLanguage.Undefined;

        public PostFinanceXmlInfo(DalUserData.EDocDocument.TypeOfDocument documentType, string xmlFileName, string xmlFileContent,
            string accountNumber, DateTime? creationDate, List<Picture> listPicture, DateTime? startDate, DateTime? endDate, DateTime? dueDate)
        {
            this.DocumentType = documentType;
            this.XmlFileName = xmlFileName;
            this.XmlFileContent = xmlFileContent;
            this.AccountNumber = accountNumber;
            this.CreationDate = creationDate;
            this.ListPicture = listPicture;
            this.StartDate = startDate;
            this.EndDate = endDate;
            this.DueDate = dueDate;
        }
    }
}
