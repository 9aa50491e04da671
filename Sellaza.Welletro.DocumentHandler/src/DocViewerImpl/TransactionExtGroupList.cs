using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Sellaza.Welletro.DocumentHandler.DocViewerImpl
{
    ///---------------------------------------------------------------------------
    /// Project: Document Handler
    /// File :   TransactionExtGroupList.cs
    /// Class:   TransactionExtGroupList
    /// <summary>
    ///  This class provides additional functionalities  to the data structure pain001
    ///  to convert data structures to html files.
    /// </summary>
    ///-----------------------------------------------------------------------------
    class TransactionExtGroupList : IEnumerable<TransactionExtGroup>
    {
        /// <summary>
        /// Holds the shared currency code, or "DIV" when the list mixes currencies.
        /// </summary>
        public string Currency { get; set; }
        private readonly List<TransactionExtGroup> _items = new List<TransactionExtGroup>();
        public TransactionExtGroupList(List<TransactionExt> trxList)
        {
            // One group per debitor account, in order of first appearance; transactions keep their
            // original order within each group.
            var grpList = trxList.GroupBy(t => t.Trx.DebitorAccount)
                .Select(g => new {Key = g.Key, Items = g.ToList()});

            foreach (var grp in grpList)
            {
                var trxExtGrp = new TransactionExtGroup{TransactionExtList = grp.Items};
                _items.Add(trxExtGrp);
            }

            // trxList[0] and First() throw on an empty list, so at least one transaction is
            // required.
            if (trxList.Any(o => o.Trx.Currency != trxList[0].Trx.Currency))
            {
                Currency = "DIV";
            }
            else
            {
                Currency = trxList.First().Trx.Currency;
            }
        }

        public IEnumerable<TransactionExtGroup> Add(TransactionExtGroup grp)
        {
            yield return grp;
        }

        public IEnumerator<TransactionExtGroup> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

    }

    ///-----------------------------------------------------------------------------
    /// Project:  Sellaza Document Viewer
    /// Concrete Class: TransactionExtGroup
    /// 
    /// <summary>
    ///  This class is a container for one single Transaction Group.
    ///   Each TransactionExt object has a TransactionExtList extension. 
    /// </summary>
    ///-----------------------------------------------------------------------------
    class TransactionExtGroup
    {
        public List<TransactionExt> TransactionExtList { get; set; }
        /// <summary>
        /// TransactionExtList stays null until it is assigned.
        /// </summary>
        public TransactionExtGroup() { }
    }
}
