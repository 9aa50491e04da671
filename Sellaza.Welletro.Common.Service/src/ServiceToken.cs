/*
 * Bundles an inner token of type T with a login domain name and four connection strings as one
 * data contract, so the whole set serializes together. An implicit conversion gives callers the
 * inner token directly.
 */
using System.Runtime.Serialization;

namespace Sellaza.Welletro.Common.Service
{
    [DataContract]
    public class ServiceToken<T> 
	{
	    private T innerToken ;
        [DataMember]
        public T InnerToken
        {
            get { return innerToken; }
            set { innerToken = value; }
        }

        /// <summary>
        /// A null wrapper converts to default(T), so callers can cast without checking for null
        /// first.
        /// </summary>
        public static implicit operator T (ServiceToken<T> deco)
        {
            if (deco == null) return default(T); else return deco.InnerToken;
        }

        [DataMember]
        public string LoginDomainName { get; set; }
        [DataMember]
        public string LoginDomainConnStr { get; set; }
        [DataMember]
		public string MasterDataConnStr { get; set; }
		[DataMember]
		public string AdmninistrationConnStr { get; set; }
		[DataMember]
		public string ReportingConnStr { get; set; }

		public ServiceToken() { }
		public ServiceToken( T token)
		{
            this.innerToken = token;
		}
	}

}
