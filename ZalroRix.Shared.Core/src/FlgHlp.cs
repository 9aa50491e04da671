using System;

#pragma warning disable 1591
namespace ZalroRix.Shared.Core
{
  /// <summary>
  /// Helper functions for working with enum types in strictly typed environments.
  /// </summary>
  /// <typeparam name="T">The enum type decorated with the FlagsAttribute.</typeparam>
  public static class FlgHlp<T>
  {
    /// <summary>
    /// Method for adding a flag
    /// </summary>
    /// <param name="value">The value containing the flag to add</param>
    /// <param name="flag">The flag to add</param>
    /// <returns>Enum value which is the sum of value and versus</returns>
    public static T AddFlag(T value, T flag)
    {
      // Values go through Int32, so enums whose underlying values do not fit in int throw
      // OverflowException.
      int intValue = Convert.ToInt32((T)value);
      int intFlag = Convert.ToInt32((T)flag);

      // Example: value 0b0101 with flag 0b0010 gives 0b0111.
      return ToObject(intValue | intFlag);
    }

    /// <summary>
    /// Method for adding a flag
    /// </summary>
    /// <param name="flag">The flag to add</param>
    /// <param name="value">The value containing the flag to add</param>
    public static void AddFlag(ref T value, T flag)
    {
      int intValue = Convert.ToInt32((T)value);
      int intFlag = Convert.ToInt32((T)flag);

      value = ToObject(intValue | intFlag);
    }

    /// <summary>
    /// Member function replacement for Enum.Format.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <param name="format">The format string to use.</param>
    /// <returns>Returns a string of the given value formatted according to the format string.</returns>
    public static string Format(object value, string format)
    {
      return System.Enum.Format(typeof(T), value, format);
    }

    /// <summary>
    /// Member function replacement for Enum.GetName.
    /// </summary>
    /// <param name="value">The value to enquire.</param>
    /// <returns>A string containing the name of the given enum value in the object.</returns>
    public static string GetName(object value)
    {
      return System.Enum.GetName(typeof(T), value);
    }

    /// <summary>
    /// Member function replacement for Enum.GetNames.
    /// </summary>
    /// <returns>Returns an array of the names of the constants in the object.</returns>
    public static string[] GetNames()
    {
      return System.Enum.GetNames(typeof(T));
    }

    /// <summary>
    /// Member function replacement for Enum.GetUnderlyingType.
    /// </summary>
    /// <returns>The underlying type of the enum.</returns>
    public static Type GetUnderlyingType()
    {
      return System.Enum.GetUnderlyingType(typeof(T));
    }

    /// <summary>
    /// Member function replacement for Enum.GetValues.
    /// </summary>
    /// <returns>Returns an array of the values in the object.</returns>
    public static Array GetValues()
    {
      return System.Enum.GetValues(typeof(T));
    }

    /// <summary>
    /// Method to check if a flag is set.
    /// </summary>
    /// <param name="value">The value in which to test the flag.</param>
    /// <param name="flag">The flag to query.</param>
    /// <returns>True if the versus flag bit is set.</returns>
    public static bool HasFlag(T value, T flag)
    {
      int intValue = Convert.ToInt32((T)value);
      int intFlag = Convert.ToInt32((T)flag);

      // A zero flag always yields true, since x & 0 equals 0.
      return ((intValue & intFlag) == intFlag);
    }

    /// <summary>
    /// Member function replacement for Enum.IsDefined.
    /// </summary>
    /// <param name="value">The value to test.</param>
    /// <returns>True if the value is defined.</returns>
    public static bool IsDefined(object value)
    {
      return System.Enum.IsDefined(typeof(T), value);
    }

    /// <summary>
    /// Member function replacement for Enum.Parse.
    /// </summary>
    /// <param name="value">The case-sensitive string to convert.</param>
    /// <returns>An enum value of type T created from the given string.</returns>
    public static T Parse(string value)
    {
      return (T)System.Enum.Parse(typeof(T), value);
    }

    /// <summary>
    /// Member function replacement for Enum.Parse.
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="ignoreCase">True to ignore case; False to regard case.</param>
    /// <returns>An enum value of type T created from the given string.</returns>
    public static T Parse(string value, bool ignoreCase)
    {
      return (T)System.Enum.Parse(typeof(T), value, ignoreCase);
    }

    /// <summary>
    /// Method for removing a flag.
    /// </summary>
    /// <param name="value">The value containing the flag to remove.</param>
    /// <param name="flag">The flag to remove</param>
    /// <returns>Enum value with the flag removed</returns>
    public static T RemoveFlag(T value, T flag)
    {
      int intValue = Convert.ToInt32((T)value);
      int intFlag = Convert.ToInt32((T)flag);

      // Example: 0b0111 without flag 0b0010 gives 0b0101; clearing an unset flag leaves value
      // unchanged.
      return ToObject(intValue & ~intFlag);
    }

    /// <summary>
    /// Method for removing a flag.
    /// </summary>
    /// <param name="value">The value containing the flag to remove.</param>
    /// <param name="flag">The flag to remove</param>
    public static void RemoveFlag(ref T value, T flag)
    {
      int intValue = Convert.ToInt32((T)value);
      int intFlag = Convert.ToInt32((T)flag);

      value = ToObject(intValue & ~intFlag);
    }

    /// <summary>
    /// Method for toggling a flag.
    /// </summary>
    /// <param name="value">The value containing the flag to toggle</param>
    /// <param name="flag">The flag to toggle.</param>
    /// <returns>Result of the toggle operation</returns>
    public static T ToggleFlag(T value, T flag)
    {
      int intValue = Convert.ToInt32((T)value);
      int intFlag = Convert.ToInt32((T)flag);

      // Example: 0b0101 toggled by 0b0011 gives 0b0110; the flag bits that were set are cleared
      // and the others set.
      return ToObject(intValue ^ intFlag);
    }

    /// <summary>
    /// Member function replacement for Enum.ToObject.
    /// </summary>
    /// <param name="value">Integer to convert to an enum.</param>
    /// <returns>Returns an enum object of type T using the value supplied.</returns>
    public static T ToObject(object value)
    {
      // Enum.ToObject does not check that the value is a defined member, so combined or unknown
      // bits pass through.
      return (T)System.Enum.ToObject(typeof(T), value);
    }

    /// <summary>
    /// Member function Replacement for Enum.TryParse
    /// </summary>
    /// <param name="value">The case-sensitive string to convert.</param>
    /// <param name="result">An enumerated constant whose value that represents value</param>
    /// <returns>true if the parse operation was successful; otherwise, false.</returns>
    public static bool TryParse(string value, out T result)
    {
      // result is set to the default first so it is defined when parsing fails.
      result = default(T);
      try
      {
        result = FlgHlp<T>.Parse(value);
        return true;
      }
      catch
      {
        // Every exception is swallowed, including the one thrown when T is not an enum, so a wrong
        // T reads as a failed parse.
        return false;
      }
    }

    /// <summary>
    /// Member function Replacement for Enum.TryParse
    /// </summary>
    /// <param name="value">The string to convert.</param>
    /// <param name="ignoreCase">True to ignore case; False to regard case.</param>
    /// <param name="result">An enumerated constant whose value that represents value</param>
    /// <returns>true if the parse operation was successful; otherwise, false.</returns>
    public static bool TryParse(string value, bool ignoreCase, out T result)
    {
      result = default(T);
      try
      {
        result = FlgHlp<T>.Parse(value, ignoreCase);
        return true;
      }
      catch
      {
        return false;
      }
    }

  }
}
