namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.UI
{
    /// <summary>
    /// The answers of a user dialog, one per dialog field in the order of the DialogView
    /// properties; IsCanceled tells a cancelled dialog from empty answers.
    /// </summary>
    public class DialogResponse
    {
        public bool IsCanceled { get; set; }
        public string Response1 { get; set; }
        public string Response2 { get; set; }
        public string Response3 { get; set; }
    }
}
