namespace WelleTro.SELLAZAUpdate.Client
{
    /// <summary>
    /// Meldet den Fortschritt (0-100) eines Downloads; false bricht den Download ab.
    /// </summary>
    public delegate bool ProgressHandler(int percent);
}
