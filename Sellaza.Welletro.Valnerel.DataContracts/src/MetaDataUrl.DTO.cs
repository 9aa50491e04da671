/*
 * Holds a URL both as one string and as its separate parts, and keeps the two views in step.
 * Setting any part calls UpdateUrl, which rebuilds the string with UriBuilder. Setting Url calls
 * ParseUrl, which splits the string back into its parts. A shared updating flag stops the setter
 * calls these methods make from echoing back, and exceptions inside either method are swallowed.
 * EditFieldList and SchemeList travel along unchanged and are copied as new lists. Accept hands
 * the element to HandleUrl.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Sellaza.Welletro.Valnerel.DataContracts.MetaData;
using System.ComponentModel.DataAnnotations;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    #region MetaDataUrlDTO

    [DataContract]
    public class MetaDataUrlDTO : MetaDataBaseDTO
    {
        #region Constructors and Fields


        /// <summary>
        /// Carried for the consumer only; no member of this class reads either list.
        /// </summary>
        private List<string> editFieldList;
        private List<string> schemeList;
        private string scheme;
        private string hostName;
        private int port;
        private string path;
        private string fragment;
        private string query;
        private string userName;
        private string password;
        private string url;
        /// <summary>
        /// True while UpdateUrl or ParseUrl is writing properties. The setters they trigger then
        /// return at once instead of starting another rebuild.
        /// </summary>
        private bool updating = false;
        #endregion

        #region Properties
        [DataMember]
        public List<string> EditFieldList
        {
            get { return this.editFieldList; }
            set
            {
                if (this.editFieldList != value)
                {
                    this.editFieldList = value;
                    NotifyPropertyChanged("EditFieldList");
                }
            }
        }

        [DataMember]
        public List<string> SchemeList
        {
            get { return this.schemeList; }
            set
            {
                if (this.schemeList != value)
                {
                    this.schemeList = value;
                    NotifyPropertyChanged("SchemeList");
                }
            }
        }
        [DataMember]
        public string Scheme
        {
            get { return this.scheme; }
            set
            {
                if (this.scheme != value)
                {
                    this.scheme = value;
                    NotifyPropertyChanged("Scheme");
                    // Runs after the notification, so listeners see the new part before Url and
                    // Port are recomputed.
                    UpdateUrl();
                }
            }
        }

        [DataMember]
        public string HostName
        {
            get { return this.hostName; }
            set
            {
                if (this.hostName != value)
                {
                    this.hostName = value;
                    NotifyPropertyChanged("HostName");
                    UpdateUrl();
                }
            }
        }

        /// <summary>
        /// A port above zero is passed to the builder, so Url carries it. Otherwise the builder's
        /// default port is used and written back here.
        /// </summary>
        [DataMember]
        public int Port
        {
            get { return this.port; }
            set
            {
                if (this.port != value)
                {
                    this.port = value;
                    NotifyPropertyChanged("Port");
                    UpdateUrl();
                }
            }
        }

        [DataMember]
        public string Path
        {
            get { return this.path; }
            set
            {
                if (this.path != value)
                {
                    this.path = value;
                    NotifyPropertyChanged("Path");
                    UpdateUrl();
                }
            }
        }

        [DataMember]
        public string Fragment
        {
            get { return this.fragment; }
            set
            {
                if (this.fragment != value)
                {
                    this.fragment = value;
                    NotifyPropertyChanged("Fragment");
                    UpdateUrl();
                }
            }
        }

        [DataMember]
        public string Query
        {
            get { return this.query; }
            set
            {
                if (this.query != value)
                {
                    this.query = value;
                    NotifyPropertyChanged("Query");
                    UpdateUrl();
                }
            }
        }

        [DataMember]
        public string UserName
        {
            get { return this.userName; }
            set
            {
                if (this.userName != value)
                {
                    this.userName = value;
                    NotifyPropertyChanged("UserName");
                    UpdateUrl();
                }
            }
        }

        [DataMember]
        public string Password
        {
            get { return this.password; }
            set
            {
                if (this.password != value)
                {
                    this.password = value;
                    NotifyPropertyChanged("Password");
                    UpdateUrl();
                }
            }
        }

        [DataMember]
        public string Url
        {
            get { return url; }
            set
            {
                if (url != value)
                {
                    url = value;
                    NotifyPropertyChanged("Url");
                    // If the string cannot be parsed, the parts keep whatever ParseUrl had set
                    // before the failure.
                    ParseUrl();
                }
            }
        }
        #endregion

        #region Helper Methods

        private void UpdateUrl()
        {
            // Example: setting HostName calls this method, which sets Url. The Url setter calls
            // ParseUrl, and ParseUrl returns at once because the flag is already set.
            if (updating) return;

            updating = true;

            try
            {
                UriBuilder builder = new UriBuilder();
                builder.Scheme = Scheme;
                builder.Host = HostName;
                if (Port > 0) builder.Port = Port;
                builder.Path = Path;
                builder.Fragment = Fragment;
                builder.Query = Query;
                builder.UserName = UserName;
                builder.Password = Password;
                // Writing Url while the flag is set still raises its notification, but its call to
                // ParseUrl does nothing.
                Url = builder.Uri.AbsoluteUri;
                // The Port setter calls UpdateUrl again, which returns at once. Storing the
                // builder's port makes Port show the port the string uses.
                Port = builder.Port;

            }
            catch
            {
            }

            // Reached both after success and after a swallowed exception, so the flag is cleared
            // either way.
            updating = false;
        }

        private void ParseUrl()
        {
            // The same flag guards this direction: each part setter below calls UpdateUrl, which
            // returns immediately.
            if (updating) return;

            updating = true;

            try
            {

                // A null or unparsable url throws here, and the catch then leaves every part
                // unchanged. A failure in a later setter keeps the parts already assigned.
                UriBuilder builder = new UriBuilder(url);
                Scheme = builder.Scheme;
                HostName = builder.Host;
                // Port always comes from the builder, so a URL without an explicit port gets the
                // scheme's default here.
                Port = builder.Port;
                Path = builder.Path;
                Fragment = builder.Fragment;
                Query = builder.Query;
                UserName = builder.UserName;
                Password = builder.Password;

            }
            catch
            {
            }

            updating = false;
        }
        #endregion

        #region Methods

        public override MetaDataBaseDTO Clone()
        {
            MetaDataUrlDTO tgt = new MetaDataUrlDTO();
            CopyTo(tgt);
            return tgt;
        }

        /// <summary>
        /// Copying Url rebuilds all the parts in the target through parsing. A null list is copied
        /// as null.
        /// </summary>
        public void CopyTo(MetaDataUrlDTO tgt)
        {
            base.CopyTo(tgt);
            // ToList gives the target its own lists holding the same strings, so adding to one
            // list leaves the other alone.
            tgt.EditFieldList = this.EditFieldList == null ? null : this.EditFieldList.ToList();
            tgt.SchemeList = this.SchemeList == null ? null : this.SchemeList.ToList();
            // If the target's Url already equals this one, including both being null, the setter
            // does nothing and the target's parts are not rebuilt.
            tgt.Url = this.Url;

        }
        /// <summary>
        /// Accepts the visitor for multiple dispatch.
        /// </summary>
        public override void Accept(IMetaDataVisitor v)
        {
            // Check if the inbound visitor is not null
            if (v != null)
            {
                // The visitor receives the concrete URL element, including its parts and lists.
                v.HandleUrl(this);
            }
        }

        #endregion
    }

    #endregion
}
