/*
 * Records a page number and whether it is the last page. Clone copies both values into a new,
 * independent instance.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class Pagination
    {
        public int PageNumber { get; set; }

        public bool IsLastPage { get; set; }

        public Pagination Clone()
        {
            return new Pagination
            {
                PageNumber = this.PageNumber,
                IsLastPage = this.IsLastPage
            };
        }
    }
}
