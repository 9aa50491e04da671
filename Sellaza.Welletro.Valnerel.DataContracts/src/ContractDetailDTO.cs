/*
 * Extends a contract with host and port settings, an optional proxy and a list of sessions, using
 * the same notify-on-change properties as the base. Its serialization callbacks first run the base
 * LastConnection handling and then pass the same context to each session's own callback, so
 * sessions are handled at the same points. Clone is an override, so cloning through a ContractDTO
 * reference still yields a ContractDetailDTO. Its CopyTo deep-copies the proxy and every session.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
#region Web Services DataContracts
    [DataContract]
    public class ContractDetailDTO: ContractDTO
    {
        #region Private Fields

        private bool withProxySetup;
        private ProxyDTO proxy;
        private string host;
        private uint port;
        private bool canRetryInit;
        private List<SessionDTO> sessions;

        #endregion

        #region Public Properties

        [DataMember(IsRequired = false)]
        public bool WithProxySetup
        {
            get { return withProxySetup; }
            set
            {
                if (withProxySetup != value)
                {
                    withProxySetup = value;
                    NotifyPropertyChanged("WithProxySetup");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public ProxyDTO Proxy
        {
            get { return proxy; }
            set
            {
                if (proxy != value)
                {
                    proxy = value;
                    NotifyPropertyChanged("Proxy");
                }
            }
        }

        [DataMember(IsRequired = true)]
        public string Host
        {
            get { return host; }
            set
            {
                if (host != value)
                {
                    host = value;
                    NotifyPropertyChanged("Host");
                }
            }
        }

        /// <summary>
        /// uint rules out negative ports; the setter checks no upper bound.
        /// </summary>
        [DataMember(IsRequired = true)]
        public uint Port
        {
            get { return port; }
            set
            {
                if (port != value)
                {
                    port = value;
                    NotifyPropertyChanged("Port");
                }
            }
        }

        [DataMember(IsRequired = true)]
        public bool CanRetryInit
        {
            get { return canRetryInit; }
            set
            {
                if (canRetryInit != value)
                {
                    canRetryInit = value;
                    NotifyPropertyChanged("CanRetryInit");
                }
            }
        }

        /// <summary>
        /// A plain DataMember defaults to optional. A missing element leaves Sessions null, which
        /// both callbacks and CopyTo handle.
        /// </summary>
        [DataMember]
        public List<SessionDTO> Sessions
        {
            get { return sessions; }
            set
            {
                if (sessions != value)
                {
                    sessions = value;
                    NotifyPropertyChanged("Sessions");
                }
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Shares the name of the base method and calls it explicitly, then forwards the context to
        /// each session; a null list is skipped.
        /// </summary>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            base.OnSerializing(context);
            if (sessions != null)
            {
                foreach (var e in sessions)
                {
                    e.OnSerializing(context);
                }
            }
        }
        /// <summary>
        /// Mirrors the step above after reading: the base restores the LastConnection extremes,
        /// then each session's own after-read step runs.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            base.OnDeserializing(context);
            if (sessions != null)
            {
                foreach (var e in sessions)
                {
                    e.OnDeserializing(context);
                }
            }
            
        }

        /// <summary>
        /// Because other is typed ContractDetailDTO, the CopyTo below is chosen rather than the
        /// base one, so the detail fields are copied too.
        /// </summary>
        public override ContractDTO Clone()
        {
            var other = new ContractDetailDTO();
            CopyTo(other);
            return other;
        }

        /// <summary>
        /// Chosen only when the argument's static type is ContractDetailDTO. A call through a
        /// ContractDTO-typed argument binds to the base version and copies only the base members.
        /// Base members are copied first, including their cloned objects.
        /// </summary>
        public new void CopyTo(ContractDetailDTO tgt)
        {
            base.CopyTo(tgt);
            if (Proxy == null)
            {
                tgt.Proxy = null;
            }
            else
            {
                tgt.Proxy = Proxy.Clone();
            }
            tgt.WithProxySetup = WithProxySetup;
            tgt.Host = Host;
            tgt.Port = Port;
            tgt.CanRetryInit = CanRetryInit;
            // tgt always gets a new list, so the copy never shares a list with this object. A null
            // Sessions here becomes an empty list there: null in, Count 0 out.
            tgt.Sessions = new List<SessionDTO>();
            if (Sessions != null)
            {
                foreach (var sess in Sessions)
                {
                    // Each session is cloned, so changes to the copy's sessions do not reach this
                    // object.
                    tgt.Sessions.Add(sess.Clone());
                }
            }
        }
        #endregion

        /// <summary>
        /// Dispatches only to a visitor that implements
        /// IValnerelDataContractVisitor&lt;ContractDetailDTO&gt;. Any other visitor causes an exception.
        /// </summary>
        public override void Accept(IDataContractBaseVisitor visitor, object[] args = null)
        {
            var v = visitor as IValnerelDataContractVisitor<ContractDetailDTO>;
            if (v != null)
            {
                v.Visit(this);
            }
            else
            {

                throw new Exception(string.Format("The visitor does not have the correct type. Found[{0}], Expected{1}]", visitor.GetType().Name, typeof(IValnerelDataContractVisitor<ContractDetailDTO>).Name));
            }
        }
    }
    #endregion
}
