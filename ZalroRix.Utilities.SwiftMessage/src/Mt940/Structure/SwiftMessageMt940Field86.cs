/*
 * Collects the lines of an MT940 :86: field as plain strings in field86_InformationAccountOwner,
 * in their original order. Only the line at index 0 has its EPC codes rewritten, by one of two
 * paths chosen by the clearing number. Any line equal to the one kept just before it is dropped.
 */
using System.Collections.Generic;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SwiftMessage.Common;

namespace ZalroRix.Utilities.SwiftMessage.Mt940.Structure
{
	public class SwiftMessageMt940Field86
	{
		// Time stamped.
		// Structured, up to 140 alphanumeric characters.
		// This field is a multiple field and can consist of up to 6 lines of 65 characters. Only the following characters are permitted:
		// a to z A to Z 0 to 9 / - ? : ( . , ' + { } space CR LF

		// Example
		// Line 1: 86:226  Not transferred/Kompens
		// Line 2: atorenwahrung

		// Automatic booking text

		// Character	Description
		// 0 - 9		Zahlen
		// /            Schraegstrich
		// -            Bindestrich
		// ?            Fragezeichen
		// :            Doppelpunkt
		// (            Klammern
		// .            Punkt
		// ,            Komma

		public List<string> field86_InformationAccountOwner;
		const string SeparatorEpcCode = "?";
		const int LenEpcCode = 2;

		private ParseErrors parseErrors;

		public SwiftMessageMt940Field86(SwiftMessageText swiftMessageFieldTag, List<SwiftMessageText> listFieldValueLines, string valnerelClearingNo)
		{
			parseErrors = new ParseErrors();

			field86_InformationAccountOwner = new List<string>();
			for (int idx = 0; idx < listFieldValueLines.Count; idx++)
			{
				SwiftMessageText fieldValueLine = listFieldValueLines[idx];
				if (fieldValueLine != null && fieldValueLine.text != null && fieldValueLine.text.Length > 0)
				{
					if (idx == 0)
					{
						// For clearing numbers accepted by the Constants check, or "5065", each
						// ?NN code is turned into a comma and space locally. For all other numbers
						// the ListEpc singleton rewrites the text, and a new SwiftMessageText with
						// the same position and archive list is built only if the text changed.
						if (Constants.IsCreditSwissOrItsSubsidiaryBankIID(valnerelClearingNo) || valnerelClearingNo == "5065")
						{
                            fieldValueLine = ConvertEpcCodeToBookingText(fieldValueLine);
						}
						else
						{
                            string epcCode = fieldValueLine.text;
                            ListEpc.Instance.ReplaceEpc(ref epcCode);
							if (epcCode != fieldValueLine.text)
							{
								fieldValueLine = new SwiftMessageText(epcCode, fieldValueLine.firstPos_LineNumber, fieldValueLine.firstPos_ColumnNumber, fieldValueLine.listTargzFile);
							}
						}
					}
					// Only the directly preceding kept line is compared, so lines "A", "A", "B",
					// "A" are stored as "A", "B", "A".
					bool isValid = true;
					if (field86_InformationAccountOwner.Count > 0
						&& fieldValueLine.text == field86_InformationAccountOwner[field86_InformationAccountOwner.Count-1])
					{
						isValid = false;
					}
					if (isValid)
					{
						field86_InformationAccountOwner.Add(fieldValueLine.text);
					}
				}
			}
		}

		public ParseErrors GetParseErrors()
		{
			return parseErrors;
		}

		/// <summary>
		/// Each "?" followed by two digits is replaced, with its digits, by ", ", so
		/// "?20Text?21More" becomes ", Text, More". A "?" without two digits after it is left as
		/// is, and the search resumes one character later.
		/// </summary>
		private SwiftMessageText ConvertEpcCodeToBookingText(SwiftMessageText fieldValueLine)
		{
			if (fieldValueLine != null)
			{
				int pos = fieldValueLine.IndexOf(SeparatorEpcCode);
				int lastpos = 0;
				while (pos >= 0)
				{
					if (fieldValueLine.Length >= pos + SeparatorEpcCode.Length + LenEpcCode)
					{
						string epcCode = fieldValueLine.text.Substring(pos + SeparatorEpcCode.Length, LenEpcCode);
						if (StringEx.IsNumeric(epcCode))
						{
							fieldValueLine = fieldValueLine.Replace(SeparatorEpcCode + epcCode, ", ");
						}
					}
					lastpos = pos + 1;
					pos = fieldValueLine.IndexOf(SeparatorEpcCode, lastpos);
				}
			}
			return fieldValueLine;
		}
	}
}
