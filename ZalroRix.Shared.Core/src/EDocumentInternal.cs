using System;

namespace ZalroRix.Shared.Core
{
    public class EDocumentInternal
    {
        DocumentState state;
        byte[] document;
        public string DocumentID { get { return documentID; } }
        public string Description { get { return description; } }
        public DocumentState State { get { return state; } }
        public System.DateTime Downloaded { get { return downloaded; } }
        public System.DateTime CreationDate { get { return creationDate; } }
        public byte[] Document
        {
            get { return document; }
            set { document = value; }
        }

        String documentID = String.Empty;
        String description = String.Empty;
        String fileName = String.Empty;
        String spareProperty1 = String.Empty;
        String spareProperty2 = String.Empty;
        String spareProperty3 = String.Empty;
        System.DateTime creationDate = DateTime.MinValue;
        System.DateTime downloaded = DateTime.MinValue;

        /// <summary>
        /// Contructor, wenn beim eDoc die Spareproperties unbenutzt sind
        /// </summary>
        /// <param name="documentID"></param>
        /// <param name="description"></param>
        /// <param name="state"></param>
        /// <param name="downloaded"></param>
        /// <param name="creationDate"></param>
        /// <param name="document"></param>
        public EDocumentInternal(String documentID, String description, DocumentState state, System.DateTime downloaded, System.DateTime creationDate, byte[] document)
        {
            this.documentID = documentID;
            this.description = description;
            this.state = state;
            this.downloaded = downloaded;
            this.creationDate = creationDate;
            this.document = document;
        }

        /// <summary>
        /// Constructor, wenn die Spareproperties beim eDoc benutzt werden
        /// </summary>
        /// <param name="documentID"></param>
        /// <param name="description"></param>
        /// <param name="spareProperty1"></param>
        /// <param name="spareProperty2"></param>
        /// <param name="spareProperty3"></param>
        /// <param name="state"></param>
        /// <param name="downloaded"></param>
        /// <param name="creationDate"></param>
        /// <param name="document"></param>
        public EDocumentInternal(String documentID, String description, String fileName,
            String spareProperty1, String spareProperty2, String spareProperty3, DocumentState state,
            System.DateTime downloaded, System.DateTime creationDate, byte[] document)
            : this(documentID, description, state, downloaded, creationDate, document)
        {
            this.spareProperty1 = spareProperty1;
            this.spareProperty2 = spareProperty2;
            this.spareProperty3 = spareProperty3;
            this.fileName = fileName;
        }

        public string SpareProperty1 { get { return spareProperty1; } }

        public string SpareProperty2 { get { return spareProperty2; } }

        public string SpareProperty3 { get { return spareProperty3; } }

        public string FileName { get { return fileName; } }

    }
}
