using System;
using System.Runtime.Serialization;

namespace ZalroRix.Shared.Core
{
	/// <summary>
	/// Ausnahmefall, wenn ein Lock nicht gesetzt werden konnte.
	/// </summary>
	[Serializable]
	public class LockException : ArgumentedException
	{
		#region Constructor(s)

		/// <summary>
		/// Ausnahmefall, wenn ein Lock nicht gesetzt werden konnte.
		/// </summary>
		/// <param name="message">Detailnachricht, die erklärt, warum die Ausnahme ausgelöst wurde.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public LockException(string message, params Argument[] arguments) : base(message, arguments)
		{
		}

		/// <summary>
		/// Ausnahmefall, wenn ein Lock nicht gesetzt werden konnte.
		/// </summary>
		/// <param name="message">Detailnachricht, die erklärt, warum die Ausnahme ausgelöst wurde.</param>
		/// <param name="paramName">Name des Wertes, der dem Ausnahmefall beigelgt wird.</param>
		/// <param name="paramValue">Wert, der dem Ausnahmefall beigelgt wird.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public LockException(string message, string paramName, object paramValue, params Argument[] arguments)
			: base(message, arguments)
		{
			// paramName becomes a Data key chosen by the caller; whether a repeated or null key is
			// accepted depends on AddData.
			this.AddData(paramName, paramValue);
		}


		/// <summary>
		/// Ausnahmefall, wenn ein Lock nicht gesetzt werden konnte.
		/// </summary>
		/// <param name="message">Detailnachricht, die erklärt, warum die Ausnahme ausgelöst wurde.</param>
		/// <param name="inner">Die ausgelöste Ausnahme.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public LockException(string message, Exception inner, params Argument[] arguments)
			: base(message, inner, arguments)
		{
		}

		/// <summary>
		/// Ausnahmefall, wenn ein Lock nicht gesetzt werden konnte.
		/// </summary>
		/// <param name="info">Das Objekt, das die serialisierten Objektdaten enthält.</param>
		/// <param name="context">Beinhaltet die Kontextinformationen zur Quelle oder das Ziel.</param>
		public LockException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion Constructor(s)
	}
}
