// Stand-in for the CommandLine parser library (1.x API): marks a field or property of an options class as a
// command-line option, "-<shortName> value" or "--<longName> value" ("--<longName>=value"); a bool is a flag.
using System;

namespace CommandLine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class OptionAttribute : Attribute
    {
        public OptionAttribute(string shortName, string longName)
        {
            ShortName = shortName;
            LongName = longName;
        }

        public string ShortName { get; private set; }

        public string LongName { get; private set; }

        public bool Required { get; set; }

        public string HelpText { get; set; }
    }

    /// <summary>
    /// Marks the method of an options class that returns the usage text; "--help" prints it and the parse fails.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class HelpOptionAttribute : Attribute
    {
        public string HelpText { get; set; }
    }
}
