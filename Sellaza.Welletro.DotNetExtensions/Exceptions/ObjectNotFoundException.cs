using System;

namespace Sellaza.Welletro.DotNetExtensions.Exceptions
{
    /// <summary>
    /// An object looked up by key was not found; message is a format with the key as {0}, e.g. "Proxy {0}".
    /// </summary>
    [Serializable]
    public class ObjectNotFoundException : Exception
    {
        public ObjectNotFoundException(object obj, string message)
            : this(obj, null, message)
        {
        }

        public ObjectNotFoundException(object obj, Exception inner, string message)
            : base(string.Format(message, obj) + " not found", inner)
        {
            this.AddData("obj", obj);
        }
    }
}
