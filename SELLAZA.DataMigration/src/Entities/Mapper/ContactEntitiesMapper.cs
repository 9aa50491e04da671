/*
 * Copies values from any object into a new instance of a target type, pairing properties whose
 * names match once underscores are stripped from the source side. Each non-null value runs through
 * the injected ITypeConverter. MapCollection streams the same mapping over a sequence.
 */
using SELLAZA.DataMigration.Utils.Mapper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELLAZA.DataMigration.Entities.Mapper
{
    public class ContactEntitiesMapper : IMapper
    {
        private readonly ITypeConverter typeConverter;

        public ContactEntitiesMapper(ITypeConverter typeConverter)
        {
            this.typeConverter = typeConverter;
        }

        public To Map<To>(object from)
        {
            var sourceType = from.GetType();
            var destionation = typeof(To);

            // Requires a public parameterless constructor on To. Constructor defaults, such as a
            // new Id, are set first, and the copy then overwrites any matched property.
            var target = (To)System.Activator.CreateInstance(typeof(To));
            var sourceProps = sourceType.GetProperties();
            var destinationProps = destionation.GetProperties();
            // Only source names lose underscores before both sides are wrapped in
            // NormailizedString and joined. Properties left unmatched on either side are not
            // touched.
            var map = sourceProps.Join(destinationProps, sp => new NormailizedString(sp.Name?.Replace("_", string.Empty)), dp => new NormailizedString(dp.Name), (sp, dp) => new
            {
                sp,
                dp
            });
            foreach (var field in map)
            {
                var value = field.sp.GetValue(from, null);
                try
                {
                    // Null bypasses the converter, which rejects null, and is written as is.
                    if (value == null)
                        field.dp.SetValue(target, value, null);
                    else
                    {
                        var convertedValue = typeConverter.Convert(value, field.dp.PropertyType);
                        field.dp.SetValue(target, convertedValue, null);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return target;
        }

        public IEnumerable<To> MapCollection<To>(IEnumerable<object> from)
        {
            // Lazy: nothing is mapped until the result is enumerated, and each pass over the
            // result maps the items again.
            foreach (var item in from)
            {
                yield return Map<To>(item);
            }
        }
    }
}
