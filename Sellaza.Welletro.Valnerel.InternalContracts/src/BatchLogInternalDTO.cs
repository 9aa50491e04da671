/*
 * Extends the public batch log contract with two extra serialized strings, a session handle and an
 * idle semaphore. A typed Clone and CopyTo carry both the base fields and these extra fields.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    [DataContract]
    [KnownType(typeof (BatchLogDTO))]
    [XmlInclude(typeof (BatchLogDTO))]
    public class BatchLogInternalDTO : BatchLogDTO
    {
        private string sessionHandle;
        private string idleSemaphore;

        [DataMember(IsRequired = false)]
        public string SessionHandle
        {
            get { return sessionHandle; }
            set
            {
                // Calls NotifyPropertyChanged only when the value differs, so assigning an equal
                // string again triggers nothing.
                if (sessionHandle != value)
                {
                    sessionHandle = value;
                    NotifyPropertyChanged("SessionHandle");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public string IdleSemaphore
        {
            get { return idleSemaphore; }
            set
            {
                if (idleSemaphore != value)
                {
                    idleSemaphore = value;
                    NotifyPropertyChanged("IdleSemaphore");
                }
            }
        }

        public BatchLogInternalDTO Clone()
        {
            BatchLogInternalDTO tgt = new BatchLogInternalDTO();
            CopyTo(tgt);
            return tgt;
        }

        public void CopyTo(BatchLogInternalDTO tgt)
        {
            // The cast makes overload resolution pick the base CopyTo(BatchLogDTO). Without it,
            // this call would bind to this same method and recurse until the stack overflows.
            CopyTo((BatchLogDTO)tgt);
            tgt.SessionHandle = SessionHandle;
            tgt.IdleSemaphore = IdleSemaphore;
        }
    }
}
