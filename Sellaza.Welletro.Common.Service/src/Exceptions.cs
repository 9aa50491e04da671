/*
 * Turns any exception into a WCF FaultException that carries a ServiceExceptionDTO, and optionally
 * logs it. Caller details, optional formatted context and SQL error details are first attached to
 * the exception's data. An exception that is already a FaultException keeps that added data but is
 * returned as it is. The two extension methods pass the shared ExceptionFormatter.Instance to
 * their formatter-taking overloads.
 */
using System;
using System.ServiceModel;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.DotNetExtensions;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using ICryptographer = XHelper.ServiceContracts.ICryptographer;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using System.Data.SqlClient;

namespace Sellaza.Welletro.Common.Service
{
	public static class Exceptions
	{
		public static Exception StandardFaultException(Exception ex, ILogger logger, bool log = true, int framesUp = 1, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, string extraLoggingData = null, params object[] extraLoggingArguments)
		{
			if (extraLoggingData != null)
			{
				// If the format string has more placeholders than extraLoggingArguments supplies,
				// String.Format throws FormatException.
				var problemData = String.Format(extraLoggingData, extraLoggingArguments);
				ex.AddData("ProblemContextData", problemData);
			}
			if (memberName.IsVisible())
			{
				ex.AddData("StandardFaultMemberName", memberName);
			}
			if (sourceFilePath.IsVisible())
			{
				ex.AddData("StandardFaultSourceFilePath", sourceFilePath);
			}
			// Zero is treated as no line number given.
			if (sourceLineNumber != 0)
			{
				ex.AddData("StandardFaultLineNumber", sourceLineNumber);
			}
			// FaultException<T> derives from FaultException, so faults converted earlier pass
			// straight through instead of being wrapped again.
			if (ex is FaultException)
			{
				return ex;
			}
			var e = ex;
			// Walks the whole InnerException chain, so a SqlException nested at any depth is
			// found. Each error contributes its Number, and its Message and Server when they are
			// non-empty.
			for (; e != null; e = e.InnerException)
			{
				var sqlExc = e as SqlException;
				if (sqlExc != null && sqlExc.Errors.Count > 0)
				{
					var sb = new StringBuilder();
					foreach (SqlError sqlErr in sqlExc.Errors)
					{
						if (!string.IsNullOrEmpty(sqlErr.Message))
						{
							sb.Append("  Message = ");
							sb.AppendLine(sqlErr.Message);
						}
						sb.Append("  Number = ");
						sb.AppendLine(Convert.ToString(sqlErr.Number));
						if (!string.IsNullOrEmpty(sqlErr.Server))
						{
							sb.Append("  Server = ");
							sb.AppendLine(sqlErr.Server);
						}
					}
					ex.AddData("SqlException Data", sb.ToString());
				}
			}
			var technicalText = ex.ToText(ExceptionFormatter.Instance, true, false);
			var exceptionSt = new StackTrace();
			// Frame 0 is this method, so the default framesUp of 1 names its direct caller, and 2
			// names that caller's caller.
			var methodName = exceptionSt.GetFrame(framesUp).GetMethod().Name;
			var methodClass = exceptionSt.GetFrame(framesUp).GetMethod().DeclaringType;
			var ret = new ServiceExceptionDTO();
			ret.ExceptionMessage = ex.ToUserText();
			if (ex.InnerException != null)
			{
				ret.InnerExceptionMessage = ex.InnerException.Message;
			}
			ret.TechnicalText = technicalText;
			ret.MethodName = methodName;
			if (log && (logger != null))
			{
				logger.Error(ex.Message, ex, methodClass, memberName, sourceFilePath, sourceLineNumber, extraLoggingArguments);
			}
			// The fault reason is the prefix followed by the full technical text.
			var ret2 = new FaultException<ServiceExceptionDTO>(ret, "PayServiceException: " + technicalText);
			ret2.Source = sourceFilePath;
			return ret2;
		}

		public static string ToXml(this Exception exception, ICryptographer crypt)
		{
			return exception.ToXml(crypt, ExceptionFormatter.Instance);
		}

		public static string ToText(this Exception exception, bool showStackTrace = true, bool showData = true)
		{
			return exception.ToText(ExceptionFormatter.Instance, showStackTrace, showData);
		}
	}
}
