using System;
using System.Collections.Generic;


#pragma warning disable 1591
namespace ZalroRix.Shared.Core
{
	/// <summary>
	/// Klasse um Param-Objekte zu bilden
	/// </summary>
	public class DialogObject
	{
		/// <summary>
		/// Auswahl der Feldtypen.
		/// </summary>
		public enum ControlTypeEnum
		{
			/// <summary>
			/// Nicht zugeordneter Typ.
			/// </summary>
			Unknown = -1,
			
			/// <summary>
			/// Textbox.
			/// </summary>
			TextBox = 0,
			
			/// <summary>
			/// Auswahlbox für BRIRITOR-Antwortdateien.
			/// </summary>
			BRIRITOR_Response = 1,
			
			/// <summary>
			/// Auswahlbox.
			/// </summary>
			DropDown = 2,
			
			/// <summary>
			/// Eingabebox.
			/// </summary>
			ComboDateFromTo = 3,
			
			/// <summary>
			/// Eingabebox.
			/// </summary>
			RaifContractTextBox = 4,
			
			/// <summary>
			/// Kalender.
			/// </summary>
			DateTime = 5,
			
			/// <summary>
			/// Datei-Auswahl
			/// </summary>
			FilePicker = 6,
			
			/// <summary>
			/// Kalender für Eingabepflicht.
			/// </summary>
			DateTimeMandatory = 7,
			
			/// <summary>
			/// Kalender für Eingabepflicht.
			/// </summary>
			DateTimeRangeMandatory = 8,
			
			/// <summary>
			/// Zweispaltiges Label.
			/// </summary>
			TwoColLabel = 9,
			
			/// <summary>
			/// Dateiauswahldialog.
			/// </summary>
			OpenFileDialog = 10
		}

		/// <summary>
		/// Feldtyp.
		/// </summary>
		ControlTypeEnum controlType;
		
		/// <summary>
		/// Hilfetext.
		/// </summary>
		string helpText = string.Empty;
		
		/// <summary>
		/// Label-Text.
		/// </summary>
		string labelText;
		
		/// <summary>
		/// Aktivieren von Dropdown-Punkten
		/// </summary>
		Dictionary<string, bool> dropDownItemEnables = new Dictionary<string, bool>();
		
		/// <summary>
		/// Vorbelegung des Dropdown-Feldes.
		/// </summary>
		string dropDownDefaultValue = string.Empty;
		
		/// <summary>
		/// Vorbelegung des Kalenders.
		/// </summary>
		DateTime dtVon = DateTime.MinValue;

		/// <summary>
		/// Vorbelegung der Eingabebox.
		/// </summary>
		DateTime dtBis = DateTime.MinValue;

		/// <summary>
		/// Parameter-Nummer.
		/// </summary>
		int? paramId;

		/// <summary>
		/// Funktions-Nummer
		/// </summary>
		int? functionId;

		/// <summary>
		/// Sortierwert.
		/// </summary>
		int? sortOrder;

		/// <summary>
		/// Namen und Alias der Dropdown-Items.
		/// </summary>
		Dictionary<string, string> dropDownItems;

		/// <summary>
		/// No setter in this class writes controlType, labelText or helpText except SetLabelValues,
		/// so they stay at their defaults until it is called.
		/// </summary>
		string controlText;

		/// <summary>
		/// Holds whatever the dialog returns; it is untyped, so readers must cast according to
		/// ControlType.
		/// </summary>
		object returnValue;

		#region Methoden

		/// <summary>
		/// Setzt die Zeichenkette und den Typ.
		/// </summary>
		/// <param name="labelText">Zeichenkette, die eingegeben werden soll.</param>
		/// <param name="controlType">Typ der Zeichenkette.</param>
		/// <param name="paramId">Die Param_Id des Wertes.</param>
		/// <param name="sortOrder">Die Sortierung.</param>
		/// <param name="helpText">Der Hilfetext.</param>
		public void SetLabelValues(string labelText, ControlTypeEnum controlType, int? paramId, int? sortOrder, string helpText)
		{
			this.labelText = labelText;
			this.controlType = controlType;
			this.paramId = paramId;
			this.sortOrder = sortOrder;
			// Overwrites the empty-string default, so a null passed here leaves HelpText null.
			this.helpText = helpText;
		}

		/// <summary>
		/// Eine Zeichenkette setzen.
		/// </summary>
		/// <param name="returnValue">Die Zeichenkette.</param>
		public void SetDialogValue(object returnValue)
		{
			this.returnValue = returnValue;
		}

		/// <summary>
		/// Setzt die <b>FunctionId</b>
		/// </summary>
		/// <param name="functionId">Die FunctionId</param>
		public void SetFunctionId(int? functionId)
		{
			this.functionId = functionId;
		}

		/// <summary>
		/// Vergleicht zwei Objekte
		/// </summary>
		/// <param name="dialogObject1">Das erste Objekt.</param>
		/// <param name="dialogObject2">Das zweite Objekt.</param>
		/// <returns>Das Ergebnis</returns>
		public static int Compare(DialogObject dialogObject1, DialogObject dialogObject2)
		{
			// Compares by sortOrder only; a null object is treated the same as an object without a
			// sort order, as the ?. operator yields null for both.
			return Utilities.Compare(dialogObject1?.sortOrder, dialogObject2?.sortOrder);
		}

		#endregion
		
		#region Properties

			/// <summary>
			/// Die Zeichenkette.
			/// </summary>
			public object ReturnValue
			{
				get { return this.returnValue; }
			}
			
			/// <summary>
			/// Label-Text.
			/// </summary>
			public string  LabelText
			{
				get { return this.labelText; }
			}

			/// <summary>
			/// Hilfs-Text.
			/// </summary>
			public string HelpText
			{
				get { return this.helpText; }
			}

			/// <summary>
			/// Die Param_Id des Wertes.
			/// </summary>
			public int? ParamId
			{
				get { return this.paramId; }
			}
			
			/// <summary>
			/// Die Functions_Id des Wertes
			/// </summary>
			public int? FunctionId
			{
				get { return this.functionId; }
			}
			
			/// <summary>
			/// Der Typ der Zeichenkette.
			/// </summary>
			public ControlTypeEnum ControlType
			{
				get
				{
					return this.controlType;
				}
			}
			
			/// <summary>
			/// Namen und Alias der Dropdown-Items.
			/// </summary>   
			public Dictionary <string, string> DropDownItems
			{
				get
				{
					// May be null until set; unlike DropDownItemEnables it is not initialised.
					return this.dropDownItems;
				}
				set
				{
					this.dropDownItems = value;
				}
			}

			/// <summary>
			/// Sind die Dropdown-Items Auswählbar?.
			/// </summary>
			public Dictionary<string, bool> DropDownItemEnables
			{
				// Read-only reference, but the dictionary itself is mutable and callers fill it in
				// place.
				get { return this.dropDownItemEnables; }
			}
			
			/// <summary>
			/// Vorbelegung des Dropdown-Feldes.
			/// </summary>
			public string DropDownDefaultValue
			{
				get
				{
					return this.dropDownDefaultValue;
				}
				set
				{
					this.dropDownDefaultValue = value;
				}
			}
		
			/// <summary>
			/// Vorbelegung des Kalenders.
			/// </summary>
			public DateTime DtVon
			{
				get
				{
					// DateTime.MinValue marks "no preset date".
					return this.dtVon;
				}
				set
				{
					this.dtVon = value;
				}
			}

			/// <summary>
			/// Vorbelegung der Eingabebox.
			/// </summary>
			public DateTime DtBis
			{
				get
				{
					return this.dtBis;
				}
				set
				{
					this.dtBis = value;
				}
			}
		
			/// <summary>
			/// Zeichenkette pro Zeile.
			/// </summary>
			public string ControlText
			{
				get
				{
					return this.controlText;
				}
				set
				{
					this.controlText = value;
				}
			}
		
		#endregion
	}
}
