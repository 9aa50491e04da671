/*
 * Async logging contract with the same five levels as LogLevel. Each level logs a value of any
 * type, optionally with an IFormatProvider, and has an Exception variant that pairs a message with
 * an exception. Info alone adds an overload with a message and an object description. Exception
 * logs an exception without naming a level.
 */
using System.Threading.Tasks;
using XHelper.ServiceContracts.Data;

namespace XHelper.ServiceContracts
{
    public interface ILogger
    {
        Task Debug<T>(T value);

        Task Debug<T>(System.IFormatProvider formatProvider, T value);

        Task DebugException(string message, System.Exception exception);

        Task Info<T>(T value);

        /// <summary>
        /// This non-generic overload takes an extra object description next to the message.
        /// </summary>
        Task Info(string message, string objectDescription);

        Task Info<T>(System.IFormatProvider formatProvider, T value);

        Task InfoException(string message, System.Exception exception);


        // **** Warning ****************************************************************************

        Task Warn<T>(T value);

        Task Warn<T>(System.IFormatProvider formatProvider, T value);

        Task WarnException(string message, System.Exception exception);


        // **** Error *******************************************************************************

        Task Error<T>(T value);

        Task Error<T>(System.IFormatProvider formatProvider, T value);

        Task ErrorException(string message, System.Exception exception);


        // **** Fatal *******************************************************************************

        Task Fatal<T>(T value);

        Task Fatal<T>(System.IFormatProvider formatProvider, T value);

        Task FatalException(string message, System.Exception exception);

        /// <summary>
        /// The only method here that takes an exception without a message or level.
        /// </summary>
        Task Exception(System.Exception exception);
    }
}
