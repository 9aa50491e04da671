namespace ZalroRix.InkassoDatabase.Interfaces
{
    /// <summary>
    /// Converter for entity classes
    /// </summary>
    public interface IObjectConverter
    {
        /// <summary>
        /// Converts the specified source.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="S"></typeparam>
        /// <param name="source"></param>
        /// <returns>T.</returns>
        T Convert<T, S>(S source);
    }
}
