/*
 * Exception type that records named arguments in its Data dictionary so they are kept through
 * serialization and appear when the exception is printed. Constructors that take Argument arrays
 * pass them to AddArguments, which stores each one through the AddData extension. A null value
 * becomes the text "<null>" and a non-serializable value becomes its text plus its type name.
 */
using System;
using System.Runtime.Serialization;
////////////////////////////////////////////////////////////////////////////////
namespace ZalroRix.Shared.Core
{
    [Serializable]
    public class ArgumentedException : ApplicationException
    {
        #region ArgumentedException (Constructor)
        public ArgumentedException(String message)
            : base(message)
        {
        }
        #endregion

        #region ArgumentedException (Constructors)
        /// <summary>
        /// Delegates to the three-argument constructor with no inner exception, so arguments are
        /// recorded the same way.
        /// </summary>
        public ArgumentedException(String message, params Argument[] arguments)
            : this(message, null, arguments)
        {
        }
        #endregion

        #region ArgumentedException (Constructors)
        public ArgumentedException(String message, Exception innerException, params Argument[] arguments)
            : base(message, innerException)
        {
            // AddData gives a repeated name a numeric suffix, e.g. two arguments named "id" end up
            // as "id" and "id1".
            this.AddArguments(arguments);
        }
        #endregion

        #region ArgumentedException (Constructor)
        protected ArgumentedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region ArgumentedException (Constructor)
        public ArgumentedException()
        {
        }
        #endregion

        #region ArgumentedException (Constructor)
        public ArgumentedException(String message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion

        #region AddArguments (methode)
        public void AddArguments(params Argument[] arguments)
        {
            foreach (Argument arg in arguments)
            {
                if (arg.Value == null)
                {
                    this.AddData(arg.Name, "<null>");
                }
                else
                {
                    if (arg.Value.GetType().IsSerializable)
                    {
                        this.AddData(arg.Name, arg.Value);
                    }
                    else
                    {
                        // Formatting here means AddData receives a string and stores it as is,
                        // e.g. a value whose ToString is "abc" and whose type is Foo becomes "abc
                        // (Type = Foo)".
                        this.AddData(arg.Name,
                            arg.Value.ToString() + " (Type = " + arg.Value.GetType().Name + ")");
                    }
                }
            }
        }
        #endregion
    }
}
