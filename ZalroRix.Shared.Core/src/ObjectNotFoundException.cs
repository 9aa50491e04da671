using System;
using System.Runtime.Serialization;

namespace ZalroRix.Shared.Core
{
	/// <summary>
	/// Ausnahmefall, wenn ein Objekt nicht gefunden wird.
	/// </summary>
	[Serializable]
	public class ObjectNotFoundException : ArgumentedException
	{
		#region Constructor(s)

		/// <summary>
		/// Ausnahmefall, wenn ein Objekt nicht gefunden wird.
		/// </summary>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public ObjectNotFoundException(params Argument[] arguments)
			: base("Object not found", arguments)
		{
		}

		/// <summary>
		/// Ausnahmefall, wenn ein Objekt nicht gefunden wird.
		/// </summary>
		/// <param name="obj">Das ungültige Objekt.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public ObjectNotFoundException(object obj, params Argument[] arguments) :
			base(string.Format("Object '{0}' not found", obj), arguments)
		{
			// obj is only formatted into the message, so null is allowed and shows as empty
			// quotes.
			this.AddData("obj", obj);
		}

		/// <summary>
		/// Ausnahmefall, wenn ein Objekt nicht gefunden wird.
		/// </summary>
		/// <param name="obj">Das ungültige Objekt.</param>
		/// <param name="inner">Die ausgelöste Ausnahme.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public ObjectNotFoundException(object obj, Exception inner, params Argument[] arguments) :
			base(string.Format("Object '{0}' not found", obj), inner, arguments)
		{
			this.AddData("obj", obj);
		}

		/// <summary>
		/// Ausnahmefall, wenn ein Objekt nicht gefunden wird.
		/// </summary>
		/// <param name="obj">Das ungültige Objekt.</param>
		/// <param name="message">Detailnachricht, die erklärt, warum die Ausnahme ausgelöst wurde.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public ObjectNotFoundException(object obj, string message, params Argument[] arguments) :
			base(string.Format(message, obj), arguments)
		{
			// The caller's message is used as a format string with obj as argument {0}; braces in
			// it that are not placeholders make string.Format throw.
			this.AddData("obj", obj);
		}

		/// <summary>
		/// Ausnahmefall, wenn ein Objekt nicht gefunden wird.
		/// </summary>
		/// <param name="obj">Das ungültige Objekt.</param>
		/// <param name="inner">Die ausgelöste Ausnahme.</param>
		/// <param name="appendedText">Zusätzlicher anzuhängender Ausnahmetext</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public ObjectNotFoundException(object obj, Exception inner, string appendedText, params Argument[] arguments) :
			base(string.Format("Object '{0}' not found. {1}", obj, appendedText), inner, arguments)
		{
			// appendedText follows the fixed "not found" text instead of replacing it.
			this.AddData("obj", obj);
		}

		/// <summary>
		/// Ausnahmefall, wenn ein Objekt nicht gefunden wird.
		/// </summary>
		/// <param name="info">Das Objekt, das die serialisierten Objektdaten enthält.</param>
		/// <param name="context">Beinhaltet die Kontextinformationen zur Quelle oder das Ziel.</param>
		protected ObjectNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion Constructor(s)
	}
}
