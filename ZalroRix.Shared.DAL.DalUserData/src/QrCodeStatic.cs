namespace ZalroRix.Shared.DAL.DalUserData
{
    /// <summary>
    /// Reference types of a Swiss QR bill as stored in EsrStatement.Type.
    /// </summary>
    public static class QrCodeStatic
    {
        /// <summary>QR reference (structured, 27 digits).</summary>
        public const string QrTypeStructured = "QRR";

        /// <summary>No reference.</summary>
        public const string QrTypeNoQr = "NON";
    }
}
