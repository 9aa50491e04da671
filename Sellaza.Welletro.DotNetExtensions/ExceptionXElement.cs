using System;
using System.Collections;
using System.ServiceModel;
using System.Xml.Linq;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.DotNetExtensions
{
    /// <summary>
    /// An exception (or a WCF ExceptionDetail) as an "Exception" element with Type, Message, Data, StackTrace
    /// and the inner exception nested in InnerException. With a cryptographer the technical parts
    /// (Data values and stack trace) are stored encrypted.
    /// </summary>
    public class ExceptionXElement : XElement
    {
        public ExceptionXElement(Exception exception, bool omitStackTrace = false, ICryptographer crypt = null, IExceptionFormatter formatter = null)
            : base("Exception")
        {
            Add(new XAttribute("Type", exception.GetType().FullName));
            Add(new XElement("Message", exception.Message));
            if (exception.Data.Count > 0)
            {
                var data = new XElement("Data");
                foreach (DictionaryEntry entry in exception.Data)
                {
                    // Both key and value go through Convert.ToString, but only the value is
                    // encrypted; the key stays readable.
                    data.Add(new XElement("Item", new XAttribute("Key", Convert.ToString(entry.Key)), Protect(Convert.ToString(entry.Value), crypt)));
                }
                Add(data);
            }
            if (!omitStackTrace)
            {
                var stackTrace = Exceptions.Exceptions.StackTraceText(exception, formatter);
                // A null text from StackTraceText writes no StackTrace element at all.
                if (stackTrace != null) Add(new XElement("StackTrace", Protect(stackTrace, crypt)));
            }
            if (exception.InnerException != null)
            {
                // Recursion passes the same options down, so every level of the chain is encrypted
                // and trimmed alike.
                Add(new XElement("InnerException", new ExceptionXElement(exception.InnerException, omitStackTrace, crypt, formatter)));
            }
        }

        public ExceptionXElement(ExceptionDetail exception, bool omitStackTrace = false, ICryptographer crypt = null)
            : base("Exception")
        {
            // A null Type becomes an empty attribute, since XAttribute rejects a null value.
            Add(new XAttribute("Type", exception.Type ?? string.Empty));
            Add(new XElement("Message", exception.Message));
            if (!omitStackTrace && exception.StackTrace != null)
            {
                Add(new XElement("StackTrace", Protect(exception.StackTrace, crypt)));
            }
            if (exception.InnerException != null)
            {
                Add(new XElement("InnerException", new ExceptionXElement(exception.InnerException, omitStackTrace, crypt)));
            }
        }

        private static string Protect(string text, ICryptographer crypt)
        {
            // Null or empty text is returned unchanged even when a cryptographer is given.
            return crypt == null || string.IsNullOrEmpty(text) ? text : crypt.Encrypt(text);
        }
    }
}
