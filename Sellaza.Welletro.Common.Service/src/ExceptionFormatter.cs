/*
 * Turns an exception's stack trace text into StackData entries, adding the offset, file and
 * position from the matching StackTrace frames. Instance gives each thread its own formatter
 * through ThreadLocal.
 */
using System;
using System.Diagnostics;
using Sellaza.Welletro.DotNetExtensions;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using System.Threading;

namespace Sellaza.Welletro.Common.Service
{
	public class ExceptionFormatter : IExceptionFormatter
	{
		private static ThreadLocal<ExceptionFormatter> instances = new ThreadLocal<ExceptionFormatter>();

		public static ExceptionFormatter Instance
		{
			get
			{
				if (!instances.IsValueCreated)
				{
					instances.Value = new ExceptionFormatter();
				}
				return instances.Value;
			}
		}

		public StackData[] BuildStackTrace(Exception ex)
		{
			if (ex == null) return null;
			if (ex.StackTrace == null) return null;
			var originalStackTrace = ex.StackTrace.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
			var data = new StackData[originalStackTrace.Length];
			var stackTrace = new StackTrace(ex);
			var frames = stackTrace.GetFrames();
			var frameIndex = frames.Length - 1;
			// Lines and frames are paired from the end, and only lines starting with "   at " take
			// a frame; other lines, such as separators, get zeros and an empty file name. With
			// three "at" lines and three frames, the last line gets frames[2]. Substring(6) strips
			// the six-character "   at " prefix.
			for (var i = data.Length - 1; i >= 0; i--)
			{
				var stackLine = originalStackTrace[i];
				var frame = (frameIndex >= 0) && stackLine.StartsWith("   at ") ? frames[frameIndex--] : null;
				data[i] = new StackData
				{
					StackLine = stackLine.StartsWith("   at ") ? stackLine.Substring(6) : stackLine,
					Offset = frame != null ? frame.GetNativeOffset() : 0,
					FileName = frame != null ? frame.GetFileName() : String.Empty,
					LineNumber = frame != null ? frame.GetFileLineNumber() : 0,
					ColumnNumber = frame != null ? frame.GetFileColumnNumber() : 0
				};
			}
			return data;
		}
	}
}
