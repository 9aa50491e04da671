/*
 * Collects the settings of one dialog: its title, a bank id, connection type and function numbers,
 * an exit code, a contract number and an ordered list of DialogObject entries. The entry list is
 * created on the first SetDialogObject call, so DialogObjectList is null until then.
 * ClearDialogObjectList empties it without discarding it.
 */
using System.Collections.Generic;


#pragma warning disable 1591
namespace ZalroRix.Shared.Core
{
	public class DialogValues
	{
		#region Global Properties

		/// <summary>
		/// Bankinstitut.
		/// </summary>
		int bank;

		/// <summary>
		/// Parameter-Nummer.
		/// </summary>
		int connectionTypeId;

		/// <summary>
		/// Funktions-Nummer
		/// </summary>
		int connectionFunktion;

		/// <summary>
		/// 1 = Sign ,2 = quit
		/// </summary>
		int dialogExit;

		string contractNumber;

		#endregion

		/// <summary>
		/// Stays null until the first SetDialogObject call. Entries keep their insertion order, and
		/// duplicates are not checked.
		/// </summary>
		List<DialogObject> dialogObjectList;
		string dialogTitle = string.Empty;

		#region ctor

		public DialogValues(string dialogTitle)
		{
			this.dialogTitle = dialogTitle;
		}

		#endregion

		#region Properties

		public string ContractNumber
		{
			get
			{
				return contractNumber;
			}
			set
			{
				contractNumber = value;
			}
		}

		public List<DialogObject> DialogObjectList
		{
			get
			{
				// Returns the live list, not a copy, so changes made by callers go straight into
				// this dialog. It is null if nothing has been added yet.
				return dialogObjectList;
			}
		}

		public int ConnectionFunktion
		{
			get
			{
				return this.connectionFunktion;
			}
			set
			{
				this.connectionFunktion = value;
			}
		}

		public int BankId
		{
			get
			{
				return this.bank;
			}
			set
			{
				this.bank = value;
			}
		}

		public int ConnectionTypeId
		{
			get
			{
				return this.connectionTypeId;
			}
			set
			{
				this.connectionTypeId = value;
			}
		}

		public int DialogExit
		{
			get { return this.dialogExit; }
			set { this.dialogExit = value; }
		}

		public string DialogTitle
		{
			get { return dialogTitle; }
			set { dialogTitle = value; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Dialog-Objekt in die Liste hinzufügen.
		/// </summary>
		/// <param name="dialogObject">Inhalt für das Dialogobjekt.</param>
		public void SetDialogObject(DialogObject dialogObject)
		{
			// Creates the list on first use, so the list only exists once something has been
			// added.
			if (dialogObjectList == null)
			{
				dialogObjectList = new List<DialogObject>();
			}
			dialogObjectList.Add(dialogObject);
		}

		/// <summary>
		/// Liste löschen.
		/// </summary>
		public void ClearDialogObjectList()
		{
			// Clearing before any add does nothing. After a clear the list is empty rather than
			// null, so DialogObjectList no longer returns null.
			if (dialogObjectList != null)
			{
				dialogObjectList.Clear();
			}
		}

		#endregion
	}
}
