namespace ZalroRix.InkassoDatabase.Enums
{
    /// <summary>
    /// Mode de prélévement
    /// </summary>
    public enum LSVMethod
    {
        /// <summary>
        /// prélévement LSV+
        /// </summary>
        LsvPlus = 0,

        /// <summary>
        /// Prélevement BDD
        /// </summary>
        BDD = 1
    }
}
