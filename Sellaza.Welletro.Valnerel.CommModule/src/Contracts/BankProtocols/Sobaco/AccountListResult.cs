/*
 * Holds the outcome of an account-list request: an ExeResult created by the constructor, the
 * account strings, and the list file's details and full path.
 */
using Sellaza.Welletro.Valnerel.DataContracts;
using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco
{
    public class AccountListResult
    {
        public AccountListResult()
        {
            Result = new ExeResult();
        }

        public ExeResult Result { get; set; }

        public List<String> Accounts { get; set; }
        public FileInfoDTO AccountListFile { get; set; }
        public string AccountListFileFullPath { get; set; }
    }
}
