/*
 * Formats a WCF ExceptionDetail chain as XML, as full diagnostic text, or as a short message for
 * users. ToText walks the chain from outer to inner through DumpException, collecting property
 * dumps in one builder and stack traces in another, and joins the two at the end.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Text;
using Sellaza.Welletro.DotNetExtensions;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using ICryptographer = XHelper.ServiceContracts.ICryptographer;

namespace Sellaza.Welletro.Common.Service
{
	public static class ExceptionDetails
	{
		public static string ToXml(this ExceptionDetail exception, ICryptographer crypt)
		{
			if (exception == null) return String.Empty;
			var xml = new ExceptionXElement(exception, false, crypt);
			return xml.ToString();
		}

		public static string ToText(this ExceptionDetail exception, bool showStackTrace = true)
		{
			if (exception == null) return String.Empty;
			var messages = new StringBuilder();
			var stackTrace = new StringBuilder();
			// These properties are left out of the dump because inner exceptions are recursed
			// separately and the stack trace gets its own section.
			var excludedProperties = new StringList("Data", "InnerException", "StackTrace", "ExtensionData");
			DumpException(exception, showStackTrace, messages, stackTrace, excludedProperties);
			if (showStackTrace)
			{
				messages.AppendLine();
				messages.AppendLine("=========================================================");
				messages.AppendLine();
				messages.Append(stackTrace.ToString());
			}
			return messages.ToString();
		}

		private static void DumpException(ExceptionDetail exception, bool showStackTrace, StringBuilder messages, StringBuilder stackTrace, StringList excludedProperties)
		{
			if (exception == null) return;
			if (messages.Length > 0)
			{
				// A separator line goes before every exception after the first.
				messages.AppendLine("-------------------------------------------------------------------------------------------------------------------------");
			}
			messages.AppendLine("Type: " + exception.GetType().Name);
			var dump = Objects.DumpObject(exception, excludedProperties);
			messages.AppendLine(Strings.ChangeIndentation(dump, 2, 4));
			if (showStackTrace)
			{
				// Each piece is inserted at position 0, so the five inserts run in reverse and
				// read "---> Type", newline, stack trace, newline. Because every inner exception
				// is prepended as well, the innermost trace ends up first.
				stackTrace.Insert(0, Environment.NewLine);
				stackTrace.Insert(0, exception.StackTrace);
				stackTrace.Insert(0, Environment.NewLine);
				stackTrace.Insert(0, exception.GetType().Name);
				stackTrace.Insert(0, "---> ");
			}
			if (exception.InnerException != null)
			{
				DumpException(exception.InnerException, showStackTrace, messages, stackTrace, excludedProperties);
			}
		}

		public static string ToUserText(this ExceptionDetail exception)
		{
			if (exception == null) return String.Empty;
			var text = new StringBuilder(exception.Message);
			var ex = exception;
			while (ex.InnerException != null)
			{
				// The walk stops at this type, so its inner exceptions never reach the user text.
				if (ex.Type == "VistaDB.Diagnostic.VistaDBException")
				{
					break;
				}
				ex = ex.InnerException;
				text.AppendLine();
				// Each inner level goes on its own line, indented by two spaces, and falls back to
				// the type name when the message isn't visible.
				if (Strings.IsVisible(ex.Message))
				{
					text.Append("  " + ex.Message);
				}
				else
				{
					text.Append("  " + ex.Type);
				}
			}
			return text.ToString();
		}
	}
}
