using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalroRix.Shared.Core
{
	/// <summary>
	/// Ausnahmefall, wenn ein Objekt nicht gelöscht werden kann.
	/// </summary>
	[Serializable]
	public class ObjectsNotDeletableException : ArgumentedException
	{
		#region Constructor(s)

		/// <summary>
		/// Ausnahmefall, wenn ein Objekt nicht gelöscht werden kann.
		/// </summary>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public ObjectsNotDeletableException(params Argument[] arguments)
			:
				base("Some objects could not be deleted (possibly because they are in use or locked)", arguments)
		{
		}

		/// <summary>
		/// Ausnahmefall, wenn ein Objekt nicht gelöscht werden kann.
		/// </summary>
		/// <param name="obj">Das zu löschenden /gelöschte Objekt.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public ObjectsNotDeletableException(object obj, params Argument[] arguments)
			:
				base(
				string.Format(
					"The object '{0}' could not be deleted (possibly because it's in use or locked)",
					obj), arguments)
		{
			// A single object is wrapped in a one-element list so the Objects property can always
			// cast Data["Objects"] to IEnumerable<object>.
			this.AddData("Objects", new List<object> { obj });
		}

		/// <summary>
		/// Ausnahmefall, wenn ein Objekt nicht gelöscht werden kann.
		/// </summary>
		/// <param name="obj">Das zu löschenden /gelöschte Objekt.</param>
		/// <param name="inner">Der auszulösende Ausnahmefall.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public ObjectsNotDeletableException(object obj, Exception inner, params Argument[] arguments)
			:
				base(
				string.Format(
					"The object '{0}' could not be deleted (possibly because it's in use or locked)",
					obj), inner, arguments)
		{
			this.AddData("Objects", new List<object> { obj });
		}

		/// <summary>
		/// Ausnahmefall, wenn ein Objekt nicht gelöscht werden kann.
		/// </summary>
		/// <param name="obj">Das zu löschenden /gelöschte Objekt.</param>
		/// <param name="message">Detailnachricht, die erklärt, warum die Ausnahme ausgelöst wurde.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public ObjectsNotDeletableException(object obj, string message, params Argument[] arguments) :
			base(string.Format(message, obj), arguments)
		{
			// message is a format string whose {0} receives obj; literal braces must be doubled or
			// string.Format throws.
			this.AddData("Objects", new List<object> { obj });
		}

		/// <summary>
		/// Ausnahmefall, wenn ein Objekt nicht gelöscht werden kann.
		/// </summary>
		/// <param name="objects">Die zu löschenden /gelöschten Objekte.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public ObjectsNotDeletableException(IEnumerable<object> objects, params Argument[] arguments)
			:
				base(
				string.Format(
					"The objects {0} could not be deleted (possibly because they are in use or locked)",
					IEnumerables.ToString(objects, ", ")), arguments)
		{
			// The sequence is enumerated once for the message and stored as-is; a lazy sequence is
			// enumerated again whenever Objects is read.
			this.AddData("Objects", objects);
		}

		/// <summary>
		/// Ausnahmefall, wenn ein Objekt nicht gelöscht werden kann.
		/// </summary>
		/// <param name="objects">Das zu löschenden /gelöschte Objekt.</param>
		/// <param name="inner">Der auszulösende Ausnahmefall.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public ObjectsNotDeletableException(
			IEnumerable<object> objects, Exception inner, params Argument[] arguments)
			:
				base(
				string.Format(
					"The objects {0} could not be deleted (possibly because they are in use or locked)",
					IEnumerables.ToString(objects, ", ")), inner, arguments)
		{
			this.AddData("Objects", objects);
		}

		/// <summary>
		/// Ausnahmefall, wenn ein Objekt nicht gelöscht werden kann.
		/// </summary>
		/// <param name="objects">Das zu löschenden /gelöschte Objekt.</param>
		/// <param name="inner">Der auszulösende Ausnahmefall.</param>
		/// <param name="message">Detailnachricht, die erklärt, warum die Ausnahme ausgelöst wurde.</param>
		/// <param name="arguments"> Zusätzliche Aufrufargumente. </param>
		public ObjectsNotDeletableException(
			IEnumerable<object> objects, Exception inner, string message, params Argument[] arguments)
			: base(string.Format(message, IEnumerables.ToString(objects, ", ")), inner, arguments)
		{
			// Here {0} of message receives the objects joined with ", ", not a single object.
			this.AddData("Objects", objects);
		}

		/// <summary>
		/// Die zu löschenden /gelöschten Objekte.
		/// </summary>
		public IEnumerable<object> Objects
		{
			// Throws an invalid cast if another type was stored under "Objects"; returns null for
			// the constructors that never set the key.
			get { return (IEnumerable<object>) Data["Objects"]; }
		}

		/// <summary>
		/// Ausnahmefall, wenn ein Objekt nicht gelöscht werden kann.
		/// </summary>
		/// <param name="info">Das Objekt, das die serialisierten Objektdaten enthält.</param>
		/// <param name="context">Beinhaltet die Kontextinformationen zur Quelle oder das Ziel.</param>
		protected ObjectsNotDeletableException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion Constructor(s)
	}
}
