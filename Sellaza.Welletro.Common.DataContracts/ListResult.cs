using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Common.DataContracts
{
    /// <summary>
    /// One page of a list query: the items and the sort, skip and take it was asked with.
    /// </summary>
    [DataContract]
    public class ListResult<T>
    {
        public ListResult()
        {
            this.List = new List<T>();
        }

        public ListResult(string sort, int skip, int take) : this()
        {
            this.Sort = sort;
            this.Skip = skip;
            this.Take = take;
        }

        [DataMember]
        public List<T> List { get; set; }

        [DataMember]
        public string Sort { get; set; }

        [DataMember]
        public int Skip { get; set; }

        [DataMember]
        public int Take { get; set; }
    }
}
