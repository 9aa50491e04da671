/*
 * Static checks that throw ArgumentedException when a condition, a required non-null value or a
 * required null does not hold, and InvalidDataTypeException when the exact runtime type differs.
 * Each attaches the offending value as a named argument.
 */
using System;
////////////////////////////////////////////////////////////////////////////////
namespace ZalroRix.Shared.Core
{
    public static class Assertions
    {
        #region Assert (method)
        public static void Assert(bool condition, String conditionText, params Argument[] arguments)
        {
            if (!condition)
            {
                // The message is "Assertion failed: " plus the caller's condition text, and the
                // given arguments go into Data.
                throw new ArgumentedException("Assertion failed: " + conditionText, arguments);
            }
        }
        #endregion

        #region CheckObject (method)
        public static void CheckObject(String argumentName, Object obj)
        {
            if (obj == null)
            {
                throw new ArgumentedException(String.Format("'null' not allowed for '{0}'", argumentName),
                    new Argument(argumentName, obj));
            }
        }
        #endregion

        #region CheckNull (method)
        public static void CheckNull(String argumentName, Object obj)
        {
            if (obj != null)
            {
                // The non-null value is passed as an argument so it appears in the exception's
                // Data.
                throw new ArgumentedException(String.Format("'null' expected in argument/field/property '{0}'", argumentName),
                    new Argument(argumentName, obj));
            }
        }
        #endregion

        #region CheckType (method)
        public static void CheckType(String argumentName, Object obj, Type checkType)
        {
            CheckObject(argumentName, obj);
            // Requires the exact runtime type, so an instance of a subclass of checkType fails;
            // CheckObject above guarantees obj is not null here.
            if (!obj.GetType().Equals(checkType))
                throw new InvalidDataTypeException(argumentName, obj.GetType(), checkType);
        }
        #endregion
    }
}
