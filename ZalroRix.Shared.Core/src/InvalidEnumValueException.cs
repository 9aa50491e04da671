using System;
using System.Runtime.Serialization;

namespace ZalroRix.Shared.Core
{
	/// <summary>
	/// Ausnahmefall für ungülige Enumerationswerte.
	/// </summary>
	[Serializable]
	public class InvalidEnumValueException : ArgumentedException
	{
		#region Constructor(s)

		#region InvalidEnumValueException(string paramName, System.Enum enumValue, params Argument[] arguments)

		/// <summary>
		/// Erstellt ein neues <see cref="InvalidEnumValueException"/>-Ausnahmeobjekt.
		/// </summary>
		/// <param name="argumentName">Name des Arguments, bei dem Fehler aufgetreten ist.</param>
		/// <param name="enumValue">Der ungültige Enumerationswert.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public InvalidEnumValueException(string argumentName, System.Enum enumValue, params Argument[] arguments) :
			base(
				string.Format("The value '{0}' of '{1}' is invalid or not a member of the enumeration '{2}'", enumValue,
							  argumentName, enumValue.GetType().Name), arguments)
		{
			// enumValue must be non-null since its GetType() is read while building the message in
			// the base call.
			this.AddData("argumentName", argumentName);
			this.AddData("enumValue", enumValue);
		}

		#endregion InvalidEnumValueException(string paramName, System.Enum enumValue, params Argument[] arguments)

		#region InvalidEnumValueException(string paramName, System.Enum enumValue, System.Enum expectedValue, params Argument[] arguments)

		/// <summary>
		/// Erstellt ein neues <see cref="InvalidEnumValueException"/>-Ausnahmeobjekt.
		/// </summary>
		/// <param name="argumentName">Name des Arguments, bei dem der Fehler aufgetreten ist.</param>
		/// <param name="enumValue">Der ungültige Enumerationswert.</param>
		/// <param name="expectedValue">Der eigentlich erwartete Wert.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public InvalidEnumValueException(string argumentName, System.Enum enumValue, System.Enum expectedValue, params Argument[] arguments) :
			base(
				string.Format("The enumeration value '{0}.{1}' of '{2}' is invalid. Expected was '{3}.{4}'",
							  enumValue.GetType().Name, enumValue, argumentName, expectedValue.GetType().Name,
							  expectedValue), arguments)
		{
			// Both enum values are dereferenced for their type names in the message, so neither
			// may be null; the two may belong to different enum types.
			this.AddData("argumentName", argumentName);
			this.AddData("enumValue", enumValue);
			this.AddData("expectedValue", expectedValue);
		}

		#endregion InvalidEnumValueException(string paramName, System.Enum enumValue, System.Enum expectedValue, params Argument[] arguments)

		#region InvalidEnumValueException(string paramName, System.Enum enumValue, string addText, params Argument[] arguments)

		/// <summary>
		/// Erstellt ein neues <see cref="InvalidEnumValueException"/>-Ausnahmeobjekt.
		/// </summary>
		/// <param name="argumentName">Name des Arguments, bei dem der Fehler aufgetreten ist.</param>
		/// <param name="enumValue">Der ungültige Enumerationswert.</param>
		/// <param name="addText">Zusätzlicher Ausnahmetext.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public InvalidEnumValueException(
			string argumentName, System.Enum enumValue, string addText, params Argument[] arguments) :
			base(
				string.Format("The value '{0}' of '{1}' is invalid. {3}",
							  enumValue, argumentName, enumValue.GetType().Name, addText), arguments)
		{
			// The format string skips index 2, so the enum type name is passed but never appears
			// in this message; only value, argument name and addText are shown.
			this.AddData("argumentName", argumentName);
			this.AddData("enumValue", enumValue);
			// addText is stored separately so handlers can read it without parsing the combined
			// message.
			this.AddData("addText", addText);
		}

		#endregion InvalidEnumValueException(string paramName, System.Enum enumValue, string addText, params Argument[] arguments)

		#region InvalidEnumValueException(string message, params Argument[] arguments)

		/// <summary>
		/// Erstellt ein neues <see cref="InvalidEnumValueException"/>-Ausnahmeobjekt.
		/// </summary>
		/// <param name="message">Detailnachricht, die erklärt, warum die Ausnahme ausgelöst wurde.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public InvalidEnumValueException(string message, params Argument[] arguments) : base(message, arguments)
		{
		}

		#endregion InvalidEnumValueException(string message, params Argument[] arguments)

		/// <summary>
		/// Erstellt ein neues <see cref="InvalidEnumValueException"/>-Ausnahmeobjekt.
		/// </summary>
		/// <param name="message">Detailnachricht, die erklärt, warum die Ausnahme ausgelöst wurde.</param>
		/// <param name="inner">Die ausgelöste Ausnahme.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public InvalidEnumValueException(string message, Exception inner, params Argument[] arguments) : base(message, inner, arguments)
		{
		}

		#region InvalidEnumValueException(SerializationInfo info, StreamingContext context)

		/// <summary>
		/// Erstellt ein neues <see cref="InvalidEnumValueException"/>-Ausnahmeobjekt.
		/// </summary>
		/// <param name="info">Das Objekt, das die serialisierten Objektdaten enthält.</param>
		/// <param name="context">Beinhaltet die Kontextinformationen zur Quelle oder das Ziel.</param>
		protected InvalidEnumValueException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion InvalidEnumValueException(SerializationInfo info, StreamingContext context)

		#endregion Constructor(s)
	}
}
