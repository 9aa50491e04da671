// Stand-in for the CommandLine parser library (1.x API): fills the [Option] fields and properties of an
// options object from the arguments.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace CommandLine
{
    public class CommandLineParser
    {
        /// <summary>
        /// Returns false for an unknown option or argument, an option without its value, a value that does not
        /// convert to the member's type, a missing required option, or "--help" (the usage text is printed).
        /// </summary>
        public bool ParseArguments(string[] args, object options)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var members = options.GetType().GetMembers(flags)
                .Where(m => m is FieldInfo || m is PropertyInfo)
                .Select(m => new { Member = m, Option = m.GetCustomAttribute<OptionAttribute>() })
                .Where(m => m.Option != null)
                .ToList();
            var seen = new HashSet<MemberInfo>();

            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                string value = null;
                if (arg == "--help")
                {
                    var help = options.GetType().GetMethods(flags).FirstOrDefault(m => m.GetCustomAttribute<HelpOptionAttribute>() != null);
                    if (help != null)
                    {
                        Console.WriteLine(help.Invoke(options, null));
                    }
                    return false;
                }

                string name = null;
                if (arg.StartsWith("--"))
                {
                    name = arg.Substring(2);
                    int equals = name.IndexOf('=');
                    if (equals >= 0)
                    {
                        value = name.Substring(equals + 1);
                        name = name.Substring(0, equals);
                    }
                }
                else if (arg.Length > 1 && arg[0] == '-')
                {
                    // "-c value" or "-cvalue"
                    name = arg.Substring(1, 1);
                    value = arg.Length > 2 ? arg.Substring(2) : null;
                }

                bool isLong = arg.StartsWith("--");
                var match = name == null ? null : members.FirstOrDefault(m => (isLong ? m.Option.LongName : m.Option.ShortName) == name);
                if (match == null)
                {
                    return false;
                }

                Type type = match.Member is FieldInfo field ? field.FieldType : ((PropertyInfo)match.Member).PropertyType;
                object converted;
                if (type == typeof(bool) && value == null)
                {
                    converted = true;
                }
                else
                {
                    if (value == null)
                    {
                        if (i + 1 >= args.Length)
                        {
                            return false;
                        }
                        value = args[++i];
                    }

                    try
                    {
                        converted = Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
                    }
                    catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
                    {
                        return false;
                    }
                }

                if (match.Member is FieldInfo f)
                {
                    f.SetValue(options, converted);
                }
                else
                {
                    ((PropertyInfo)match.Member).SetValue(options, converted);
                }
                seen.Add(match.Member);
            }

            return members.All(m => !m.Option.Required || seen.Contains(m.Member));
        }
    }
}
