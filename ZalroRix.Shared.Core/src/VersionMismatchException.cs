using System;
using System.Runtime.Serialization;

namespace ZalroRix.Shared.Core
{
	/// <summary>
	/// Ausnahmefall für ungültige Versionen.
	/// </summary>
	public class VersionMismatchException : ArgumentedException
	{
		#region Constructor(s)

		#region VersionMismatchException(string objectName, object version, object expectedVersion, params Argument[] arguments)

		/// <summary>
		/// Ausnahmefall für ungültige Versionen.
		/// </summary>
		/// <param name="objectName">Name des Objektes, bei dem die falsche Version erkannt wurde.</param>
		/// <param name="version">Das Objekt, wessen Version nicht erkannt wird.</param>
		/// <param name="expectedVersion">Das Objekt, das die von "version" erwartete Version beinhaltet.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public VersionMismatchException(
			string objectName, object version, object expectedVersion, params Argument[] arguments) :
			base(
				string.Format("The actual version {0} of '{1}' doesn't match the expected version {2}",
							  version,
							  objectName,
							  expectedVersion), arguments)
		{
			// Unlike the other exceptions here this class carries no Serializable attribute,
			// though it keeps the serialization constructor.
			this.AddData("objectName", objectName);
			this.AddData("version", version);
			this.AddData("expectedVersion", expectedVersion);
		}

		#endregion VersionMismatchException(string objectName, object version, object expectedVersion, params Argument[] arguments)

		#region VersionMismatchException(string objectName, object version, object expectedVersion, string message = "", params Argument[] arguments)

		/// <summary>
		/// Ausnahmefall für ungültige Versionen.
		/// </summary>
		/// <param name="objectName">Name des Objektes, bei dem die falsche Version erkannt wurde.</param>
		/// <param name="version">Das Objekt, wessen Version nicht erkannt wird.</param>
		/// <param name="expectedVersion">Das Objekt, das die von "version" erwartete Version beinhaltet.</param>
		/// <param name="message">Zusätzliche Fehlerbeschreibung</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public VersionMismatchException(
			string objectName, object version, object expectedVersion, string message = "", params Argument[] arguments) :
			base(
				string.Format("The actual version {0} of '{1}' doesn't match the expected version {2}\n{3}",
							  version,
							  objectName,
							  expectedVersion,
							  message), arguments)
		{
			// This overload and the one above share the first three parameter types; calls with
			// exactly three arguments bind to the one above, since message has a default.
			this.AddData("objectName", objectName);
			this.AddData("version", version);
			this.AddData("expectedVersion", expectedVersion);
			// The message always contains a line break, and with the default empty message ends in
			// a blank line.
			this.AddData("message", message);
		}

		#endregion VersionMismatchException(string objectName, object version, object expectedVersion, string message = "", params Argument[] arguments)

		#region VersionMismatchException(string objectName, object version, string message, params Argument[] arguments)

		/// <summary>
		/// Ausnahmefall für ungültige Versionen.
		/// </summary>
		/// <param name="objectName">Name des Objektes, bei dem die falsche Version erkannt wurde.</param>
		/// <param name="version">Das Objekt, wessen Version nicht erkannt wird.</param>
		/// <param name="message">Detailnachricht, die erklärt, warum die Ausnahme ausgelöst wurde.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public VersionMismatchException(
			string objectName, object version, string message, params Argument[] arguments) :
			base(
				string.Format("The version {0} of '{1}' is incompatible\nReason: {2}",
							  version,
							  objectName,
							  message), arguments)
		{
			// A string third argument binds here rather than to the object-typed expectedVersion
			// overload, so the text is shown as a reason, not as an expected version.
			this.AddData("objectName", objectName);
			this.AddData("version", version);
			this.AddData("message", message);
		}

		#endregion VersionMismatchException(string objectName, object version, string message, params Argument[] arguments)

		/// <summary>
		/// Ausnahmefall für ungültige Versionen.
		/// </summary>
		/// <param name="message">Detailnachricht, die erklärt, warum die Ausnahme ausgelöst wurde.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public VersionMismatchException(string message, params Argument[] arguments) : base(message, arguments)
		{
		}

		/// <summary>
		/// Ausnahmefall für ungültige Versionen.
		/// </summary>
		/// <param name="message">Detailnachricht, die erklärt, warum die Ausnahme ausgelöst wurde.</param>
		/// <param name="inner">Die auszulösende Ausnahme.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public VersionMismatchException(string message, Exception inner, params Argument[] arguments) : base(message, inner, arguments)
		{
		}

		#region VersionMismatchException(SerializationInfo info, StreamingContext context)

		/// <summary>
		/// Ausnahmefall für ungültige Versionen.
		/// </summary>
		/// <param name="info">Das Objekt, das die serialisierten Objektdaten enthält.</param>
		/// <param name="context">Beinhaltet die Kontextinformationen zur Quelle oder das Ziel.</param>
		protected VersionMismatchException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion VersionMismatchException(SerializationInfo info, StreamingContext context)

		#endregion Constructor(s)
	}
}
