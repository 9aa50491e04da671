using System;

namespace ZalroRix.Shared.Core
{
	/// <summary>
	/// Converters
	/// </summary>
	public static class ConvertEx
	{
		/// <summary>
		/// Safe convert to type Guid
		/// </summary>
		public static Guid ToGuid(this object value)
		{
			if (value is Guid)
				return (Guid)value;
			if (value is string)
				return new Guid((string)value);
			return new Guid(value.ToString());
		}

		/// <summary>
		/// Убирает нули для баз данных (в которых это необходимо)
		/// </summary>
		public static object NullToDBNull(this object obj)
		{
			if (obj == null)
				return DBNull.Value;
			return obj;
		}

		/// <summary>
		/// Безопасно приводим тип object к bool
		/// </summary>
		public static bool ToBoolean(this object obj)
		{
			if (obj is bool)
				return (bool)obj;
			return false;
		}
	}
}
