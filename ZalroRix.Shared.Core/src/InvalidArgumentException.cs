/*
 * Exception for a rejected argument, whose constructors build the message from the argument name,
 * optionally its value as text from ToSymbolString and extra text, and optionally take an inner
 * exception. The base constructor first stores the passed Argument list in Data. Each body then
 * adds argumentName, value and addText with AddData. If an Argument already used one of these
 * names, the later entry gets a numeric suffix such as "value1".
 */
using System;
using System.Runtime.Serialization;

////////////////////////////////////////////////////////////////////////////////
namespace ZalroRix.Shared.Core
{
    [Serializable]
    public class InvalidArgumentException : ArgumentedException
    {
        #region InvalidArgumentException (Constructor)
        /// <summary>
        /// Generic message with no argument name; only the supplied arguments are recorded.
        /// </summary>
        public InvalidArgumentException(params Argument[] arguments)
            : base("Invalid argument", arguments)
        {
        }
        #endregion

        #region InvalidArgumentException (Constructor)
        public InvalidArgumentException(String argumentName, params Argument[] arguments)
            : base(String.Format("Invalid argument '{0}'", argumentName), arguments)
        {
            // For example, new InvalidArgumentException("count") gives the message "Invalid
            // argument 'count'" and the Data entry argumentName = "count".
            this.AddData("argumentName", argumentName);
        }
        #endregion

        #region InvalidArgumentException (Constructor)
        public InvalidArgumentException(String argumentName, Exception inner, params Argument[] arguments)
            : base(String.Format("Invalid argument '{0}'", argumentName), inner, arguments)
        {
            this.AddData("argumentName", argumentName);
        }
        #endregion

        #region InvalidArgumentException (Constructors)
        public InvalidArgumentException(String argumentName, Object value, params Argument[] arguments)
            : base(String.Format("Invalid argument '{0}' with value {1}", argumentName, value.ToSymbolString()), arguments)
        {
            this.AddData("argumentName", argumentName);
            // Stored as the object itself; AddData replaces a non-serializable value with its text
            // followed by " [not serializable]".
            this.AddData("value", value);
        }
        #endregion

        #region InvalidArgumentException (Constructors)
        /// <summary>
        /// For argument "age", value -1 and addText "must be positive", the message is "Invalid
        /// argument 'age' with value ", then the ToSymbolString text of -1, then ": must be
        /// positive".
        /// </summary>
        public InvalidArgumentException(String argumentName, Object value, String addText, params Argument[] arguments)
            : base(String.Format("Invalid argument '{0}' with value {1}: {2}", 
            argumentName, 
            value.ToSymbolString(),
            addText), 
            arguments)
        {
            this.AddData("argumentName", argumentName);
            this.AddData("value", value);
            this.AddData("addText", addText);
        }
        #endregion

        #region InvalidArgumentException (Constructors)
        public InvalidArgumentException(String argumentName, Object value, Exception inner, params Argument[] arguments)
            : base(String.Format("Invalid argument '{0}' with value {1}", 
                argumentName, 
                value.ToSymbolString()), 
                inner, 
                arguments)
        {
            this.AddData("argumentName", argumentName);
            this.AddData("value", value);
        }
        #endregion

        #region InvalidArgumentException (Constructors)
        public InvalidArgumentException(String argumentName, Object value, String addText, Exception inner, params Argument[] arguments)
            : base(String.Format("Invalid argument '{0}' with value {1}: {2}",
                argumentName,
                value.ToSymbolString(),
                addText),
                inner,
                arguments)
        {
            this.AddData("argumentName", argumentName);
            this.AddData("value", value);
            this.AddData("addText", addText);
        }
        #endregion

        #region InvalidArgumentException (Constructor)
        /// <summary>
        /// Serialization constructor; message and Data are restored through the base classes.
        /// </summary>
        protected InvalidArgumentException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
