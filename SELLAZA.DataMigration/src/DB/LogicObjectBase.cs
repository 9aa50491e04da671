/*
 * Provides shared entity plumbing: key interfaces, an exception that gathers validation messages,
 * and a generic base class. The base class checks data annotations and copies or compares settable
 * properties by reflection. Validate collects every annotation failure into one StringBuilder, one
 * line per message, and throws a single DatabaseFieldViolationException. Copying and comparing
 * work only between objects of exactly the same runtime type. An optional flag skips the Id
 * property.
 */
namespace SELLAZA.DataMigration.DB {
	using System;
	using System.Text;
	using System.ComponentModel.DataAnnotations;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Linq;

	public interface IIdEntity {
		Guid Id { get; set; }
	}

	public interface IAccessDbEntity {
		int? DSN { get; set; }
	}

	[Serializable]
	public class DatabaseFieldViolationException : Exception
    {
		public DatabaseFieldViolationException() { }

		public DatabaseFieldViolationException(string message) : base(message) { }

		public DatabaseFieldViolationException(string message, Exception innerException) : base(message, innerException) { }

		protected DatabaseFieldViolationException(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		/// <summary>
		/// Separates messages with a newline only when text already exists, so the result has no
		/// leading blank line.
		/// </summary>
		public static void CreateBrokenRule(StringBuilder sb, string msg) {
			if (sb.Length > 0) {
				sb.AppendLine();
			}

			sb.Append(msg);
		}

		/// <summary>
		/// Prefixes the entity name, for example "Customer: The Name field is required.".
		/// </summary>
		public static void CreateBrokenRule(StringBuilder sb, string entityName, string msg) {
			if (sb.Length > 0) {
				sb.AppendLine();
			}

			sb.AppendFormat("{0}: {1}", entityName, msg);
		}

		public static void ThrowIfHasBrokenRules(StringBuilder sb) {
			// A null or empty builder means there are no broken rules, so nothing is thrown.
			if (sb != null && sb.Length > 0) {
				throw new DatabaseFieldViolationException(sb.ToString());
			}
		}
	}

	public interface IEntity {
		void Validate();
	}

	public class DatabaseObjectBase<T> {

		public virtual void Validate() {
			// validateAllProperties: true checks every annotation, not only Required.
			var validationContext = new ValidationContext(this, null, null);
			IList<ValidationResult> validationResults = new List<ValidationResult>();
			if (!Validator.TryValidateObject(this, validationContext, validationResults, validateAllProperties: true)) {
				var entityName = this.GetType().Name;
				StringBuilder sb = new StringBuilder();
				foreach (var affaire in validationResults) {
					DatabaseFieldViolationException.CreateBrokenRule(sb, entityName, affaire.ErrorMessage);
				}

				DatabaseFieldViolationException.ThrowIfHasBrokenRules(sb);
			}
		}

		public void CopyPropertiesTo(T destination, bool excludeProperties = false) {
			CopyPropertiesTo(destination, GetExcludedProperties(excludeProperties));
		}

		public bool HaveSameProperties(T other, bool excludeProperties = false) {
			return HaveSameProperties(other, GetExcludedProperties(excludeProperties), null);
		}

		public Dictionary<string, Tuple<object, object>> GetDifferences(T other, bool excludeId = false) {
			return GetDifferences(other, GetExcludedProperties(excludeId));
		}

		private void CopyPropertiesTo(T destination, HashSet<string> excludedProperties) {
			IEnumerable<PropertyInfo> compatibleProperties = GetCompatibleProperties(destination, excludedProperties);
			foreach (PropertyInfo propertyInfo in compatibleProperties) {
				// Reference-type values are assigned as references, so the destination shares
				// nested objects with the source.
				propertyInfo.SetValue(destination, propertyInfo.GetValue(this, null), null);
			}
		}

		/// <summary>
		/// An overridable set of property names skipped by copy and compare. With true, only Id is
		/// excluded.
		/// </summary>
		protected virtual HashSet<string> GetExcludedProperties(bool excludeProperties) {
			if (excludeProperties) {
				return new HashSet<string> {
					"Id"
				};
			}

			return new HashSet<string>();
		}

		private Dictionary<string, Tuple<object, object>> GetDifferences(T other, HashSet<string> excludedProperties) {
			Dictionary<string, Tuple<object, object>> differences = new Dictionary<string, Tuple<object, object>>();
			// A null other returns an empty dictionary, while copy and compare throw on null.
			if (other != null) {
				HaveSameProperties(other, excludedProperties, differences);
			}

			return differences;
		}

		private bool HaveSameProperties(T other, HashSet<string> excludedProperties, Dictionary<string, Tuple<object, object>> differences) {
			IEnumerable<PropertyInfo> compatibleProperties = GetCompatibleProperties(other, excludedProperties);
			// With no compatible properties the result is false, even though nothing differs.
			var haveSimilarProperties = compatibleProperties.Any();
			foreach (PropertyInfo propertyInfo in compatibleProperties) {
				object valueInstance = propertyInfo.GetValue(this, null);
				object valueOther = propertyInfo.GetValue(other, null);
				// Exactly one null side counts as a difference.
				if ((valueInstance == null && valueOther != null) || (valueInstance != null && valueOther == null)) {
					// Without a dictionary, the first difference ends the scan with false. With a
					// dictionary, every difference is recorded.
					if (differences == null) {
						return false;
					} else {
						haveSimilarProperties = false;
						AddDifferences(differences, propertyInfo.Name, valueInstance, valueOther);
					}
				} else if (valueInstance is IComparable comparableValue) {
					if (comparableValue.CompareTo(valueOther) != 0) {
						if (differences == null) {
							return false;
						} else {
							haveSimilarProperties = false;
							AddDifferences(differences, propertyInfo.Name, valueInstance, valueOther);
						}
					}
				} else {
					if (!object.Equals(valueInstance, valueOther)) {
						if (differences == null) {
							return false;
						} else {
							haveSimilarProperties = false;
							AddDifferences(differences, propertyInfo.Name, valueInstance, valueOther);
						}
					}
				}
			}

			return haveSimilarProperties;
		}

		private void AddDifferences(
			Dictionary<string, Tuple<object, object>> differences,
			string propertyName,
			object valueA,
			object valueB) {

			if (differences != null && !string.IsNullOrEmpty(propertyName)) {
				// A pair where both values are null is not stored. A repeated name overwrites its
				// earlier entry.
				if (valueA != null || valueB != null) {
					differences[propertyName] = new Tuple<object, object>(valueA, valueB);
				}
			}
		}

		private IEnumerable<PropertyInfo> GetCompatibleProperties(T destination, HashSet<string> excludedProperties = null) {
			if (destination == null) {
				throw new ArgumentNullException(nameof(destination));
			} else {
				var destinationType = destination.GetType();
				var currentType = this.GetType();
				// The runtime types must match exactly, so a subclass instance is rejected.
				if (destinationType != currentType) {
					throw new ArgumentException("Destination object is not of the same type");
				} else {
					// Keeps readable properties that have a non-private instance setter (protected
					// or internal setters count), minus the excluded names.
					return currentType.GetProperties().Where(srcProp =>
						srcProp.CanRead
						&& srcProp != null
						&& srcProp.GetSetMethod(true) != null
						&& !srcProp.GetSetMethod(true).IsPrivate
						&& (srcProp.GetSetMethod(true).Attributes & MethodAttributes.Static) == 0
						&& (excludedProperties is null || excludedProperties.Count == 0 || !excludedProperties.Contains(srcProp.Name)));
				}
			}
		}
	}
}
