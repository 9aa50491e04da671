/*
 * Records per-column replacements of old values by new ones and maps values through them. int
 * values are widened to long, so an int and a long of the same number hit the same key.
 */
namespace ZalroRix.Shared.DAL.VistaDBMigration {
	using System;
	using System.Collections.Generic;

	using ZalroRix.Shared.Core;

	public class ColumnValueMapping : Dictionary<string, ValueMapping> {

		public void Add(string columnName, Object oldValue, Object newValue) {
			if (!ContainsKey(columnName))
				Add(columnName, new ValueMapping());

			if (oldValue is int)
				oldValue = Convert.ToInt64(oldValue);

			if (newValue is int)
				newValue = Convert.ToInt64(newValue);

			// Identical pairs are not stored, so Map returns such values unchanged.
			if (!Object.Equals(newValue, oldValue))
				this[columnName][oldValue] = newValue;
		}

		public bool Contains(string columnName, Object oldValue) {
			if (!ContainsKey(columnName))
				return false;

			if (oldValue is int)
				oldValue = Convert.ToInt64(oldValue);

			return this[columnName].ContainsKey(oldValue);
		}

		public Object Get(string columnName, Object oldValue) {
			// Int lookups use the long key and convert the stored value back to int.
			if (oldValue is int)
				return Convert.ToInt32(this[columnName][Convert.ToInt64(oldValue)]);

			return this[columnName][oldValue];
		}

		public Object Map(string columnName, Object value) {
			if (Objects.IsVisible(value) && Contains(columnName, value))
				return Get(columnName, value);

			return value;
		}
	}

	public class ValueMapping : Dictionary<Object, Object> {
	}
}
