/*
 * Decides which export formats suit a set of ESR files by checking only the first file id. A file
 * read as V11 can only be exported as V11. Any other file can go to camt and V11 unless one of its
 * statements is a QR statement, in which case only camt is offered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using SELLAZA.CoreLib;
using FileFormat = Sellaza.Welletro.Common.Constants.FileFormat;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    public class ExportFileChecker
    {
        private readonly List<Guid> fileIdList;

        public ExportFileChecker(List<Guid> fileIdList)
        {
            this.fileIdList = fileIdList;
        }

        public PossibleExport DetermineTypeOfFile()
        {
            // Only the first id is used, and an empty list makes First throw
            // InvalidOperationException.
            Guid fileId = fileIdList.First();
            EsrFile eesrFile = EsrFile.GetEsrFile(KindOfDB.Transaction, fileId);

            var fileType = ReaderFactory.GetFileType(new MemoryStream(eesrFile.FileData), null);
            if (fileType.Format == FileFormat.V11)
            {
                return PossibleExport.V11Only;
            }

            EsrStatementCollection statements = eesrFile.EsrStatementCollectionByEsrFileId;

            if (!GetHasQrStatements(statements))
            {
                return PossibleExport.CamtAndV11;
            }

            return PossibleExport.CamtOnly;
        }


        /// <summary>
        /// A statement counts as QR when its type contains "QRR" or "SCOR", or when its customer
        /// number is a Swiss QR-IBAN.
        /// </summary>
        private bool GetHasQrStatements(EsrStatementCollection statements)
        {
            return statements.Any(stm => stm.Type.Contains("QRR") || stm.Type.Contains("SCOR") || IBANFunc.IsSwissQRIBAN(stm.CustomerNo));
        }
    }
}
