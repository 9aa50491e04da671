namespace ZalroRix.PaymentComponents.PCHousehold
{
    /// <summary>
    /// This delegate informs the GUI that the selected cost centers are changed
    /// </summary>
    public delegate void CostCentersSelectionChangedHandler();
}
