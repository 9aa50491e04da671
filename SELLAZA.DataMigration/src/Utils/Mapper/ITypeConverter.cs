using System;

namespace SELLAZA.DataMigration.Utils.Mapper
{
	/// <summary>
	/// Converter between different objects
	/// </summary>
	public interface ITypeConverter
	{
		/// <summary>
		/// Converts one object to another
		/// </summary>
		/// <param name="from">Object to be converted</param>
		/// <param name="type">Type to convert</param>
		object Convert(object from, Type type);
	}
}
