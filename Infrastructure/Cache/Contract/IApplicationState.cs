namespace Infrastructure.Cache.Contract
{
    /// <summary>
    /// Process-wide key/value state shared by the views, services and repositories (language,
    /// workflow status, server tokens, unsaved form data).
    /// </summary>
    public interface IApplicationState
    {
        /// <summary>
        /// Returns the stored value, or default(T) when the key is not set.
        /// </summary>
        T GetValue<T>(string key);

        void SetValue(string key, object value);

        void RemoveValue(string key);

        bool IsKeyAvailable(string key);
    }
}
