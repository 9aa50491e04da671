/*
 * Holds a transaction count, a total amount and a list of errors; Clone copies the numbers and
 * clones each error into a new list.
 */
using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class Total {

        public int NumberOfTransactions { get; set; }

        public decimal TotalAmount { get; set; }

        public List<Error> ErrorList { get; set; }

        public Total()
        {
            this.ErrorList = new List<Error>();
        }

        public Total Clone()
        {
            var result = new Total();
            result.NumberOfTransactions = this.NumberOfTransactions;
            result.TotalAmount = this.TotalAmount;
            // If ErrorList was set to null, this branch is skipped and the copy keeps the empty
            // list its constructor created, so a clone never has a null ErrorList.
            if (this.ErrorList != null)
            {
                result.ErrorList = new List<Error>();
                this.ErrorList.ForEach(x=> result.ErrorList.Add(x.Clone()));
            }

            return result;
        }

    }

}
