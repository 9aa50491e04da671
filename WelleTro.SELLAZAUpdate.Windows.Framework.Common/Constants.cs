namespace WelleTro.SELLAZAUpdate.Windows.Framework.Common
{
    public static class Constants
    {
        /// <summary>
        /// Product codes of the licence server (UserContext.ProductId). The product whose resource is the
        /// default P1 has code 1 (PAYMENTS_MANAGER, the product a context has before one is set). The codes
        /// of the CHANNEL_360 editions are in no file of this tree: they stand at values no product code
        /// takes, so no product counts as one of them until its code is entered here.
        /// </summary>
        public enum Products : long
        {
            PAYMENTS_MANAGER = 1,
            CHANNEL_360 = -1,
            CHANNEL_360_CHAMBERS = -2,
            CHANNEL_360_ASS = -3,
            CHANNEL_360_CHAMBERS_ASS = -4,
        }

        /// <summary>
        /// Feature types of the licence's feature XML (WelleTro.SELLAZAUpdate.Shared.Feature.Type), numbered as
        /// ZalroRix.Shared.Core.Feature (INTERFACES = Feature.Interfaces). The document-management features
        /// are in no file of this tree: they stand at values no feature type takes.
        /// </summary>
        public enum Features
        {
            INTERFACES = 1,
            DMS = -1,
            DMS_USER = -2,
            DMS_PLUG_SIGNING_MANAGER_MS_OFFICE = -3,
            DMS_PLUG_SIGNING_MANAGER_PDF = -4,
            DMS_PLUG_SAFE_TRANSFER = -5,
            DMS_PLUG_VERIFY_INTEGRITE = -6,
            DMS_PLUG_INDEXING_MANAGER = -7,
            DMS_PLUG_LOCKING = -8,
            DMS_PLUG_ARCHIVE_SERVICE = -9,
        }
    }
}
