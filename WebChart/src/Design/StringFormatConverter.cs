/*
 * Converts a StringFormat to and from text and to an InstanceDescriptor. The text form is four
 * enum names joined by the culture's list separator, falling back to the invariant culture when
 * none is given. Their order is alignment, line alignment, trimming and format flags. The
 * InstanceDescriptor refers to CreateStringFormat with the same four values, so designer
 * serialization can rebuild the object as a call to that method. ChartText's StringFormat property
 * uses this converter.
 */
namespace WebChart.Design {
	using System;
	using System.Drawing;
	using System.Reflection;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;

public class StringFormatConverter : ExpandableObjectConverter {

    public StringFormatConverter() {
    }

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
        if(sourceType == typeof(string)) {
            return true;
        }
        return base.CanConvertFrom(context, sourceType);
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
        if(destinationType == typeof(string) || destinationType == typeof(InstanceDescriptor)) {
            return true;
        }
        return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
        // Null or empty input yields a default StringFormat rather than an error.
        if(value == null) {
            return new StringFormat();
        }
        if(value is string) {
            string strValue = (string)value;
            if(strValue == null || strValue.Length == 0) {
                return new StringFormat();
            }

            StringFormat sf = new StringFormat();
            string[] parts = null;
            if(culture != null) {
                // Splits on every character of the list separator. With "," the text
                // "Center,Near,Character,NoClip" gives the four expected parts.
                parts = strValue.Split(culture.TextInfo.ListSeparator.ToCharArray());
            }
            else {
                parts = strValue.Split(System.Globalization.CultureInfo.InvariantCulture.TextInfo.ListSeparator.ToCharArray());
            }

            // Any count other than four parts returns a default StringFormat instead of throwing.
            if(parts == null || parts.Length != 4) {
                return new StringFormat();
            }

            EnumConverter enumConv = new EnumConverter(typeof(StringAlignment));
            // Each part is parsed by name with an EnumConverter for its enum type; a name the
            // converter does not recognise makes it throw.
            sf.Alignment = (StringAlignment)enumConv.ConvertFromString(parts[0]);
            sf.LineAlignment = (StringAlignment)enumConv.ConvertFromString(parts[1]);

            enumConv = new EnumConverter(typeof(StringTrimming));
            sf.Trimming = (StringTrimming)enumConv.ConvertFromString(parts[2]);

            enumConv = new EnumConverter(typeof(StringFormatFlags));
            sf.FormatFlags = (StringFormatFlags)enumConv.ConvertFromString(parts[3]);

            return sf;
        }
        return base.ConvertFrom(context, culture, value);
    }

    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
        // A non-null value must be a StringFormat or ArgumentException is thrown.
        if(value != null && !(value is StringFormat)) {
            throw new ArgumentException("Invalid StringFormat", "value");
        }
        if(destinationType == typeof(string)) {
            if(value == null) {
                // A null format becomes an empty string, which ConvertFrom turns back into a
                // default StringFormat.
                return String.Empty;
            }
            StringFormat sf = (StringFormat)value;
            if(culture != null) {
                string sep = culture.TextInfo.ListSeparator;
                return String.Join(sep, new string[] {
                                                         sf.Alignment.ToString(),
                                                         sf.LineAlignment.ToString(),
                                                         sf.Trimming.ToString(),
                                                         sf.FormatFlags.ToString()});
            }
            else {
                string sep = System.Globalization.CultureInfo.InvariantCulture.TextInfo.ListSeparator;
                return String.Join(sep, new string[] {
                                                         sf.Alignment.ToString(),
                                                         sf.LineAlignment.ToString(),
                                                         sf.Trimming.ToString(),
                                                         sf.FormatFlags.ToString()});
            }
        }
        else if(destinationType == typeof(InstanceDescriptor)) {
            if(value == null) {
                return null;
            }
            MemberInfo member = null;
            object[] args = null;
            StringFormat sf = (StringFormat)value;

            // Looks up CreateStringFormat by name and the exact four parameter types. If no such
            // method is found, null is returned instead of a descriptor.
            member = typeof(StringFormatConverter).GetMethod("CreateStringFormat", new Type[] {
                                                                                                    typeof(StringAlignment),
                                                                                                    typeof(StringAlignment),
                                                                                                    typeof(StringTrimming),
                                                                                                    typeof(StringFormatFlags)});
            // The argument order must match the parameter order of CreateStringFormat.
            args = new object[] {
                                    sf.Alignment,
                                    sf.LineAlignment,
                                    sf.Trimming,
                                    sf.FormatFlags};

            if(member != null) {
                return new InstanceDescriptor(member, args);
            }
            return null;
        }
        return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>
    /// Rebuilds a StringFormat from its four parts, passing the flags to the constructor and
    /// setting the rest afterwards. It must stay public and static because the InstanceDescriptor
    /// created above refers to it by reflection.
    /// </summary>
    public static StringFormat CreateStringFormat(StringAlignment alignment, StringAlignment lineAlignment, StringTrimming trimming, StringFormatFlags formatFlags) {
        StringFormat sf = new StringFormat(formatFlags);
        sf.Alignment = alignment;
        sf.LineAlignment = lineAlignment;
        sf.Trimming = trimming;
        return sf;
    }
}
}
