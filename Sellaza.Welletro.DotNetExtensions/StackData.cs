namespace Sellaza.Welletro.DotNetExtensions
{
    /// <summary>
    /// One line of a stack trace with the native offset and the source position of its frame.
    /// </summary>
    public class StackData
    {
        public string StackLine { get; set; }
        public int Offset { get; set; }
        public string FileName { get; set; }
        public int LineNumber { get; set; }
        public int ColumnNumber { get; set; }

        public override string ToString()
        {
            var text = StackLine + " +" + Offset.ToString("X");
            if (!string.IsNullOrEmpty(FileName))
            {
                text += string.Format(" in {0}:{1}", FileName, LineNumber);
            }
            return text;
        }
    }
}
