/*
 * Base class for database objects that adds DataAnnotations validation plus reflection-based
 * copying and comparison between two instances of exactly the same runtime type. Validate gathers
 * every failed attribute into one DatabaseFieldViolationException. Each public helper turns its
 * bool flag into a set of property names to skip, which contains only "Id" unless a subclass
 * overrides GetExcludedProperties, and hands that set to a private overload. HaveSameProperties
 * and GetDifferences share one comparison routine: without a differences dictionary it stops at
 * the first mismatch, and with one it records every mismatch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Text;

namespace ZalroRix.Shared.DAL.Database.Infrastructure.Implementation
{
    /// <summary>
    /// There needs to exist a seperately, not inheriting class for this which is used by the database context.
    /// It should not inherit from JetDatabaseObjectBase to be able to exclude it from the validation but I
    /// did not findt a way to prevent this. The Validation of DbContextsSet() just checks for inheritance.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DatabaseObjectBase<T>
    {
        /// <summary>
        /// validateAllProperties: true checks every validation attribute, not just Required. Each
        /// message is prefixed with the runtime type name, so the exception reports which entity
        /// failed.
        /// </summary>
        public virtual void Validate()
        {
            var context = new ValidationContext(this, serviceProvider: null, items: null);
            IList<ValidationResult> results = new List<ValidationResult>();
            if (Validator.TryValidateObject(this, context, results, validateAllProperties: true) == false)
            {
                var name = GetType().Name;
                StringBuilder sb = new StringBuilder();
                foreach (var result in results)
                {
                    DatabaseFieldViolationException.CreateBrokenRule(sb, name, result.ErrorMessage);
                }

                DatabaseFieldViolationException.ThrowIfHasBrokenRules(sb);
            }
        }

        /// <summary>
        /// The destination must be the same runtime type as this object. Every property with a
        /// non-private instance setter is copied, and Id is skipped when excludeProperties is true.
        /// </summary>
        public void CopyPropertiesTo(T destination, bool excludeProperties = false)
        {
            CopyPropertiesTo(destination, GetExcludedProperties(excludeProperties));
        }

        public bool HaveSameProperties(T other, bool excludeProperties = false)
        {
            return HaveSameProperties(other, GetExcludedProperties(excludeProperties), null);
        }

        /// <summary>
        /// The flag is named excludeId here, but it goes through the same GetExcludedProperties as
        /// the other helpers, so an override affects this method too.
        /// </summary>
        public Dictionary<string, Tuple<object, object>> GetDifferences(T other, bool excludeId = false)
        {
            return GetDifferences(other, GetExcludedProperties(excludeId));
        }

        private void CopyPropertiesTo(T destination, HashSet<string> excludedProperties)
        {
            foreach (var desPopInfo in GetCompatibleProperties(destination, excludedProperties))
            {
                // The value read from this object is assigned as it is, so properties of reference
                // type end up sharing the same object.
                desPopInfo.SetValue(destination, desPopInfo.GetValue(this, null), null);
            }
        }

        /// <summary>
        /// Subclasses can override this to add names to the set. The set only lists names to skip.
        /// </summary>
        protected virtual HashSet<string> GetExcludedProperties(bool excludeProperties)
        {
            if (excludeProperties)
            {
                return new HashSet<string> { "Id" };
            }
            else
            {
                return new HashSet<string>();
            }
        }

        private Dictionary<string, Tuple<object, object>> GetDifferences(T other, HashSet<string> excludedProperties)
        {
            Dictionary<string, Tuple<object, object>> differences = new Dictionary<string, Tuple<object, object>>();
            // A null other yields an empty dictionary here, whereas HaveSameProperties with null
            // throws ArgumentNullException from GetCompatibleProperties.
            if (other != null)
            {
                HaveSameProperties(other, excludedProperties, differences);
            }

            return differences;
        }

        /// <summary>
        /// Comparison order per property: a null on exactly one side is a difference; otherwise an
        /// IComparable source uses CompareTo, and anything else uses Equals. Example: values 3 and
        /// 5 give CompareTo != 0 and record ("Prop", (3, 5)). Two nulls skip the first branch, are
        /// not IComparable, and Equals(null, null) is true, so they count as equal.
        /// </summary>
        private bool HaveSameProperties(T other, HashSet<string> excludedProperties, Dictionary<string, Tuple<object, object>> differences)
        {
            var properties = GetCompatibleProperties(other, excludedProperties);
            // isEqual starts from Any(), so a type with no compatible properties is reported as
            // not equal.
            var isEqual = properties.Any();
            foreach (var desPopInfo in properties)
            {
                var srcValue = desPopInfo.GetValue(this, null);
                var destValue = desPopInfo.GetValue(other, null);
                if ((srcValue == null && destValue != null) ||
                    (srcValue != null && destValue == null))
                {
                    if (differences == null)
                    {
                        // With no dictionary to fill, there is no need to look further, and the
                        // first difference ends the comparison.
                        return false;
                    }
                    else
                    {
                        isEqual = false;
                        AddDifferences(differences, desPopInfo.Name, srcValue, destValue);
                    }
                }
                else
                {
                    IComparable src = srcValue as IComparable;
                    if (src != null)
                    {
                        if (src.CompareTo(destValue) != 0)
                        {
                            if (differences == null)
                            {
                                return false;
                            }
                            else
                            {
                                isEqual = false;
                                AddDifferences(differences, desPopInfo.Name, srcValue, destValue);
                            }
                        }
                    }
                    else if (Equals(srcValue, destValue) == false)
                    {
                        if (differences == null)
                        {
                            return false;
                        }
                        else
                        {
                            isEqual = false;
                            AddDifferences(differences, desPopInfo.Name, srcValue, destValue);
                        }
                    }
                }
            }

            return isEqual;
        }

        private void AddDifferences(Dictionary<string, Tuple<object, object>> differences, string propertyName, object valueA, object valueB)
        {
            // Only named properties with at least one non-null side are recorded. A repeated name
            // overwrites the earlier entry.
            if (differences != null && string.IsNullOrEmpty(propertyName) == false)
            {
                if (valueA == null && valueB == null)
                {
                    //not valid
                }
                else
                {
                    differences[propertyName] = new Tuple<object, object>(valueA, valueB);
                }
            }
        }

        /// <summary>
        /// Throws when the destination is null or its runtime type differs even by subclass. The
        /// result is a lazy query, so the setter checks run each time it is enumerated.
        /// HaveSameProperties enumerates it twice, once for Any and once in the loop. A setter with
        /// any accessibility other than private qualifies, but static ones do not.
        /// </summary>
        private IEnumerable<PropertyInfo> GetCompatibleProperties(T destination, HashSet<string> excludedProperties = null)
        {
            if (destination == null)
                throw new ArgumentNullException("destination");
            var destType = destination.GetType();
            var type = GetType();
            if (destType != type)
            {
                throw new ArgumentException("Destination object is not of the same type");
            }
            // Iterate the Properties of the source instance and  
            // populate them from their destination counterparts  
            return type.GetProperties()
                  .Where(
                  srcProp => srcProp.CanRead
                  && srcProp != null
                  && srcProp.GetSetMethod(true) != null
                  && !srcProp.GetSetMethod(true).IsPrivate
                  && (srcProp.GetSetMethod(true).Attributes & MethodAttributes.Static) == 0
                  && (excludedProperties == null || excludedProperties.Count == 0 || excludedProperties.Contains(srcProp.Name) == false));
        }
    }
}
