using System;


#pragma warning disable 1591
namespace ZalroRix.Shared.Core
{
	/// <summary>
	/// Zentrale Enumerations und zugehörige Helperklassen.
	/// </summary>
	public static class Enumerations
	{
		/// <summary>
		/// Liefert den zum Enum-Wert "nEnum" gehörigen String.
		/// </summary>
		/// <param name="nEnum"> Der Enum-Wert. </param>
		/// <returns> Der zum Enum-Wert gehörige String. </returns>
		public static string GetTextFromCategoryType(CategoryType nEnum)
		{
			try
			{
				string strCategoryType = Enum.GetName(typeof(CategoryType), nEnum);
				// Returns null if the resource file has no entry for this name; the catch only
				// handles exceptions, not a missing string.
				return (EnumNames.ResourceManager.GetString(strCategoryType));
			}
			catch
			{
				// A value that is not a member of CategoryType yields a null name, which causes an
				// exception here and lands on Unknown.
				return (EnumNames.Unknown);
			}

		}

		/// <summary>
		/// Get Maximum Value from Enum Type
		/// </summary>
		/// <param name="enumType">Enum Type</param>
		/// <returns>Maximum Value</returns>
		public static int GetMaxValue(Type enumType)
		{
			Assertions.Assert(enumType.IsEnum, "Type is an 'Enum' type");

			var values = Enum.GetValues(enumType);

			Assertions.Assert(values.Length > 0, "Enumeration type contains at least one value");

			// Returns the last element of GetValues, which is sorted by unsigned magnitude, so
			// negative members come after positive ones and can be returned as the maximum; the
			// cast to int throws for non-int underlying types.
			return (int)values.GetValue(values.Length - 1);
		}

		/// <summary>
		/// Führt Enum.Parse innerhalb eines try-catch aus. Im Fehlerfall wird die Exception
		/// <see cref="InvalidEnumValueException"/> geworfen, die über Eigenschaften verfügt, die näheren
		/// Aufschluss über die Fehlerursache bieten.
		/// </summary>
		/// <param name="enumType">Der aufzulösende Enum-Typ.</param>
		/// <param name="value">Der aufzulösende Wert.</param>
		/// <param name="argumentName">Optionaler Name des Parameters, übergeben an die Ausnahmeklasse. Hat auf das Verhalten der Parse-Methode selbst keine Auswirkung.</param>
		/// <returns>Der aufgelöste Enum-Wert.</returns>
		public static Enum Parse(Type enumType, String value, String argumentName = null)
		{
			try
			{
				// The parse is case-sensitive; a null value throws ArgumentNullException, which
				// derives from ArgumentException and is therefore reported here as an invalid
				// member too.
				return (Enum)Enum.Parse(enumType, value);
			}
			catch (ArgumentException)
			{
				var values = IEnumerables.ToString(Enum.GetValues(enumType), ", ");

				string msg;

				if (argumentName != null)
				{
					msg = "The string \"{0}\" of argument '{1}' is not a member of the enumeration '{2}'. Values are {3}.";
				}
				else
				{
					// The format skips placeholder 1, so the null argument name is passed but
					// never shown.
					msg = "The string \"{0}\" is not a member of the enumeration '{2}'. Values are {3}.";
				}

				// The original ArgumentException is not attached as inner exception; only the
				// value, argument name and type are kept as arguments.
				throw new InvalidEnumValueException(
                    string.Format(msg, value, argumentName, enumType.Name, values),
                        new Argument("value", value),
                        new Argument("argumentName", argumentName),
                        new Argument("enumType", enumType));
			}
		}
	}
}
