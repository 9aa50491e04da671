namespace ZalroRix.InkassoDatabase.Enums
{
    /// <summary>
    /// Périodicité de prélévement (à partir de la date de l'exécution)
    /// </summary>
    public enum LSVPeriod
    {
        /// <summary>
        /// Hebdomadaire
        /// </summary>
        Weekly,

        /// <summary>
        /// Toutes les deux semaines
        /// </summary>
        BiWeekly,

        /// <summary>
        /// Mensuelle 
        /// </summary>
        Monthly,

        /// <summary>
        /// Tous les deux mois
        /// </summary>
        BiMonthly,

        /// <summary>
        /// Tous les trois mois
        /// </summary>
        Quartaly,

        /// <summary>
        /// Tous les six mois
        /// </summary>
        SemiAnnualy,

        /// <summary>
        /// Tous les ans 
        /// </summary>
        Annualy
    }
}
