using System;

namespace Sellaza.Welletro.DotNetExtensions.Exceptions
{
    /// <summary>
    /// An argument with a value the method cannot use; name and value are kept in Data.
    /// </summary>
    [Serializable]
    public class InvalidArgumentException : ArgumentException
    {
        public InvalidArgumentException(string argumentName)
            : base(string.Format("Invalid argument '{0}'", argumentName), argumentName)
        {
        }

        public InvalidArgumentException(string argumentName, object value)
            : base(string.Format("Invalid argument '{0}' with value '{1}'", argumentName, value), argumentName)
        {
            this.AddData("value", value);
        }
    }
}
