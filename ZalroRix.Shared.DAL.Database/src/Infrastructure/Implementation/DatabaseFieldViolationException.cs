/*
 * Exception for broken field rules, with static helpers that collect rule messages in a
 * StringBuilder, one per line, and throw once at the end if any message was collected.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace ZalroRix.Shared.DAL.Database.Infrastructure.Implementation
{
    public class DatabaseFieldViolationException : Exception
    {
        public DatabaseFieldViolationException()
        {
        }

        public DatabaseFieldViolationException(string message)
          : base(message)
        {
        }

        public DatabaseFieldViolationException(string message, Exception innerException)
          : base(message, innerException)
        {
        }

        protected DatabaseFieldViolationException(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }

        /// <summary>
        /// A line break goes in only between messages, so two calls produce "first" and "second" on
        /// separate lines with no leading blank line.
        /// </summary>
        public static void CreateBrokenRule(StringBuilder sb, string msg)
        {
            if (sb.Length > 0)
            {
                sb.AppendLine();
            }

            sb.Append(msg);
        }

        /// <summary>
        /// Prefixes the message with the entity name, for example "Order: field missing".
        /// </summary>
        public static void CreateBrokenRule(StringBuilder sb, string entityName, string msg)
        {
            if (sb.Length > 0)
            {
                sb.AppendLine();
            }

            sb.AppendFormat("{0}: {1}", entityName, msg);
        }

        /// <summary>
        /// A null or empty builder means nothing is broken, and the method returns without
        /// throwing.
        /// </summary>
        public static void ThrowIfHasBrokenRules(StringBuilder sb)
        {
            if (sb != null && sb.Length > 0)
            {
                throw new DatabaseFieldViolationException(sb.ToString());
            }
        }
    }
}
