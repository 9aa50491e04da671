/*
 * Pairs a Result, created by the constructor, with a list of strings that stays null until a
 * caller assigns it.
 */
using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Sobaco
{
    public class EsrFileListResponse
    {
        public EsrFileListResponse()
        {
            Result = new Result();
        }

        public Result Result { get; set; }

        public List<String> EsrFileList { get; set; }
    }
}
