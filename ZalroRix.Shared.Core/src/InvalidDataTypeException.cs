using System;
using System.Runtime.Serialization;

namespace ZalroRix.Shared.Core
{
	/// <summary>
	/// Ausnhamsfall für ungültige Datentypen.
	/// </summary>
	[Serializable]
	public class InvalidDataTypeException : ArgumentedException
	{
		#region Constructor(s)

		#region InvalidDataTypeException(string message, System.Type gotType, System.Type expectedType, params Argument[] arguments)

		/// <summary>
		/// Erstellt ein neues <see cref="InvalidDataTypeException"/>-Ausnahmeobjekt.
		/// </summary>
		/// <param name="argumentName"> Name des Arguments, bei dem der Fehler aufgetreten ist. </param>
		/// <param name="gotType"> Der erhaltene Datentyp. </param>
		/// <param name="expectedType"> Der erwartete Datentype. </param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public InvalidDataTypeException(
			string argumentName, System.Type gotType, System.Type expectedType, params Argument[] arguments) :
			base(string.Format("The data type '{0}' of '{1}' is invalid. Expected was '{2}'.",
							   gotType.Name, argumentName, expectedType.Name), arguments)
		{
			// The message is formatted in the base call before this body runs, so gotType and
			// expectedType must be non-null or Name throws before any data is attached.
			this.AddData("argumentName", argumentName);
			// The Type objects themselves are stored, not their names, so the data carries the
			// full type identity for diagnostics.
			this.AddData("gotType", gotType);
			// Keys are fixed strings; other constructors of this class reuse "argumentName" and
			// "expectedType" so readers of Data can look them up regardless of overload.
			this.AddData("expectedType", expectedType);
		}

		#endregion InvalidDataTypeException(string message, System.Type gotType, System.Type expectedType, params Argument[] arguments)

		#region InvalidDataTypeException(string argumentName, object value, System.Type expectedType, params Argument[] arguments)

		/// <summary>
		/// Erstellt ein neues <see cref="InvalidDataTypeException"/>-Ausnahmeobjekt.
		/// </summary>
		/// <param name="argumentName">Name des Arguments, bei dem der Fehler aufgetreten ist.</param>
		/// <param name="value">Der Wert, der in ein anderen Datentype konvertiert weden sollte.</param>
		/// <param name="expectedType">Der erwartete Datentype.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public InvalidDataTypeException(
			string argumentName, object value, System.Type expectedType, params Argument[] arguments) :
			base(string.Format("The value {0} of '{1}' is not of the expected data type '{2}'",
							   value, argumentName, expectedType.Name), arguments)
		{
			// A null value formats as empty text in the message, but expectedType must be non-null
			// because its Name is read in the base call.
			this.AddData("argumentName", argumentName);
			// The raw value is attached, not its string form, so Data holds a reference to the
			// caller's object.
			this.AddData("value", value);
			this.AddData("expectedType", expectedType);
		}

		#endregion InvalidDataTypeException(string argumentName, object value, System.Type expectedType, params Argument[] arguments)

		#region InvalidDataTypeException(string argumentName, object value, System.Type expectedType, System.Exception ex, params Argument[] arguments)

		/// <summary>
		/// Erstellt ein neues <see cref="InvalidDataTypeException"/>-Ausnahmeobjekt.
		/// </summary>
		/// <param name="argumentName">Name des Arguments, bei dem der Fehler aufgetreten ist.</param>
		/// <param name="value">Der Wert, der in ein anderen Datentype konvertiert weden sollte.</param>
		/// <param name="expectedType">Der erwartete Datentype.</param>
		/// <param name="ex">Ausnahmefehler</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public InvalidDataTypeException(
			string argumentName, object value, System.Type expectedType, System.Exception ex,
			params Argument[] arguments) :
			base(string.Format("The value {0} of '{1}' is not of the expected data type '{2}'",
							   value, argumentName, expectedType.Name), ex, arguments)
		{
			// Same keys as the overload without an inner exception, so handlers reading Data need
			// not know which constructor was used.
			this.AddData("argumentName", argumentName);
			this.AddData("value", value);
			this.AddData("expectedType", expectedType);
		}

		#endregion InvalidDataTypeException(string argumentName, object value, System.Type expectedType, System.Exception ex, params Argument[] arguments)

		#region InvalidDataTypeException(string argumentName, object value, params Argument[] arguments)

		/// <summary>
		/// Erstellt ein neues <see cref="InvalidDataTypeException"/>-Ausnahmeobjekt.
		/// </summary>
		/// <param name="argumentName">Name des Arguments, bei dem der Fehler aufgetreten ist.</param>
		/// <param name="value">Der Wert, der in ein anderen Datentype konvertiert weden sollte.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public InvalidDataTypeException(string argumentName, object value, params Argument[] arguments) :
			base(string.Format("The data type '{0}' of '{1}' is invalid", value.GetType().Name, argumentName),
				 arguments)
		{
			// value must be non-null here because the message reads value.GetType() before this
			// body runs; no expected type is known, so none is stored.
			this.AddData("argumentName", argumentName);
			this.AddData("value", value);
		}

		#endregion InvalidDataTypeException(string argumentName, object value, params Argument[] arguments)

		#region InvalidDataTypeException(string argumentName, object value, string message, params Argument[] arguments)

		/// <summary>
		/// Erstellt ein neues <see cref="InvalidDataTypeException"/>-Ausnahmeobjekt.
		/// </summary>
		/// <param name="argumentName">Name des Arguments, bei dem der Fehler aufgetreten ist.</param>
		/// <param name="value">Der Wert, der in ein anderen Datentype konvertiert weden sollte.</param>
		/// <param name="message">Detailnachricht, die erklärt, warum die Ausnahme ausgelöst wurde.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public InvalidDataTypeException(
			string argumentName, object value, string message, params Argument[] arguments) :
			base(string.Format("The data type '{0}' of '{1}' is invalid. {2}",
							   value.GetType().Name, argumentName, message), arguments)
		{
			// The caller's message is appended after the fixed text, not used alone; value is
			// still dereferenced for its type name and must be non-null.
			this.AddData("argumentName", argumentName);
			this.AddData("value", value);
		}

		#endregion InvalidDataTypeException(string argumentName, object value, string message, params Argument[] arguments)

		/// <summary>
		/// Erstellt ein neues <see cref="InvalidDataTypeException"/>-Ausnahmeobjekt.
		/// </summary>
		/// <param name="message">Detailnachricht, die erklärt, warum die Ausnahme ausgelöst wurde.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public InvalidDataTypeException(string message, params Argument[] arguments) : base(message, arguments)
		{
		}

		/// <summary>
		/// Erstellt ein neues <see cref="InvalidDataTypeException"/>-Ausnahmeobjekt.
		/// </summary>
		/// <param name="message">Detailnachricht, die erklärt, warum die Ausnahme ausgelöst wurde.</param>
		/// <param name="inner">Die ausgelöste Ausnahme.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public InvalidDataTypeException(string message, Exception inner, params Argument[] arguments) : base(message, inner, arguments)
		{
		}

		#region InvalidDataTypeException(SerializationInfo info, StreamingContext context)

		/// <summary>
		/// Erstellt ein neues <see cref="InvalidDataTypeException"/>-Ausnahmeobjekt.
		/// </summary>
		/// <param name="info">Das Objekt, das die serialisierten Objektdaten enthält.</param>
		/// <param name="context">Beinhaltet die Kontextinformationen zur Quelle oder das Ziel.</param>
		protected InvalidDataTypeException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion InvalidDataTypeException(SerializationInfo info, StreamingContext context)

		#endregion Constructor(s)
	}
}
