namespace ZalroRix.Shared.GUI.Classes
{
    /// <summary>
    /// Sections of the user profile (GlobalSettings) the dialogs keep their settings in.
    /// </summary>
    public static class UserProfileSections
    {
        public const string Options = "Options";
        public const string CommonApplicationProperties = "CommonApplicationProperties";
        public const string DlgWelcomeV5 = "DlgWelcomeV5";
    }

    /// <summary>
    /// Keys of the user profile; the ...ByUserId ones get "_" and the user id appended.
    /// </summary>
    public static class UserProfileKeys
    {
        public const string LastUser = "LastUser";
        public const string AutoUser = "AutoUser";
        public const string PromotionNumOfShowsByUserId = "PromotionNumOfShowsByUserId";
        public const string PromotionDontShowPopupByUserId = "PromotionDontShowPopupByUserId";
        public const string GenericNumOfShowsByUserId = "GenericNumOfShowsByUserId";
        public const string GenericDontShowPopupByUserId = "GenericDontShowPopupByUserId";
    }
}
