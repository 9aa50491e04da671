using System.Collections.Concurrent;
using Infrastructure.Cache.Contract;

namespace Infrastructure.Cache
{
    /// <summary>
    /// In-memory application state; one instance is shared for the whole process.
    /// </summary>
    public class ApplicationState : IApplicationState
    {
        private readonly ConcurrentDictionary<string, object> _values = new ConcurrentDictionary<string, object>();

        public T GetValue<T>(string key)
        {
            object value;
            // A missing key, a stored null and a value of another type all give default(T), so
            // callers cannot tell them apart.
            if (_values.TryGetValue(key, out value) && value is T)
                return (T)value;
            return default(T);
        }

        public void SetValue(string key, object value)
        {
            // The indexer adds or overwrites, so a duplicate key never throws.
            _values[key] = value;
        }

        public void RemoveValue(string key)
        {
            object value;
            // Removing an absent key does nothing.
            _values.TryRemove(key, out value);
        }

        public bool IsKeyAvailable(string key)
        {
            return _values.ContainsKey(key);
        }
    }
}
