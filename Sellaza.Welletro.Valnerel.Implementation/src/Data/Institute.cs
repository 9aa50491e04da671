namespace Sellaza.Welletro.Valnerel.Implementation.Data
{
    /// <summary>
    /// Repräsentiert das Data Objekt für ein Institut.
    /// </summary>
    public class Institute
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Institute class
        /// </summary>
        public Institute()
        {
        }
        #endregion


        #region Public properties

        /// <summary>
        /// The name of the institute.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The institute code (BIC) of the institute.
        /// </summary>
        public string Bic { get; set; }

        /// <summary>
        /// The city of the institute.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// The Bc of the institute.
        /// </summary>
        public int? Bc { get; set; }

        /// <summary>
        /// The protocol of the institute.
        /// </summary>
        public int Protocol { get; set; }

        /// <summary>
        /// The dialog type of the institute.
        /// </summary>
        public int DialogType { get; set; }

        /// <summary>
        /// The certificate of the institute.
        /// </summary>
        public string Certificate { get; set; }

       
        #endregion

    }
}
