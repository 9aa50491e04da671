using System.Collections.Generic;
using static ZalroRix.Shared.Compression.Targz;

namespace ZalroRix.PaymentComponents.PCEDocCenter
{
    /// <summary>
    /// Organisiert mehrere Dokumente von einer Anfrage
    /// </summary>
    public class EDocumentFileXmlInfo
    {
        /// <summary>
        /// Liste der Picture FileNames.
        /// </summary>
        private List<string> listPictureFileName = new List<string>();
        /// <summary>
        /// Die entschlüsselte Tar.gz file.
        /// </summary>
        private TargzFile mainFile;
        /// <summary>
        /// Die entschlüsselte Tar.gz file.
        /// </summary>
        public TargzFile MainFile
        {
            get
            {
                return this.mainFile;
            }
        }
        /// <summary>
        /// Organisiert mehrere Dokumente von einer Anfrage
        /// </summary>
        /// <param name="mainFile">Die entschlüsselte Tar.gz file.</param>
        public EDocumentFileXmlInfo(TargzFile mainFile)
        {
            // The tar.gz file is stored as given; a null is accepted here and only shows up when
            // MainFile is read.
            this.mainFile = mainFile;
        }

        /// <summary>
        /// Fügt einen Pictrure in liste hinzu.
        /// </summary>
        /// <param name="pictureFileName">Der picture FileName</param>
        public void AddListPictureFileName(List<string> pictureFileName)
        {
            // Appends every name from the list in order; duplicates are kept, and a null list
            // makes AddRange throw.
            this.listPictureFileName.AddRange(pictureFileName);
        }
        /// <summary>
        /// Fügt einen Pictrure in liste hinzu.
        /// </summary>
        /// <param name="pictureFileName">Der picture FileName</param>
        public void AddListPictureFileName(string pictureFileName)
        {
            // Adds the name as given, so repeated names and null entries are kept.
            this.listPictureFileName.Add(pictureFileName);
        }
    }
}
