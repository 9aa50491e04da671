using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace ZalroRix.Shared.Core.BankHolidays
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	[DebuggerNonUserCode]
	internal class BankHolidayText
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("ZalroRix.Shared.Core.BankHolidays.BankHolidayText", typeof(BankHolidayText).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string String1 => ResourceManager.GetString("String1", resourceCulture);

		internal static string String10 => ResourceManager.GetString("String10", resourceCulture);

		internal static string String11 => ResourceManager.GetString("String11", resourceCulture);

		internal static string String12 => ResourceManager.GetString("String12", resourceCulture);

		internal static string String13 => ResourceManager.GetString("String13", resourceCulture);

		internal static string String14 => ResourceManager.GetString("String14", resourceCulture);

		internal static string String15 => ResourceManager.GetString("String15", resourceCulture);

		internal static string String16 => ResourceManager.GetString("String16", resourceCulture);

		internal static string String17 => ResourceManager.GetString("String17", resourceCulture);

		internal static string String18 => ResourceManager.GetString("String18", resourceCulture);

		internal static string String19 => ResourceManager.GetString("String19", resourceCulture);

		internal static string String2 => ResourceManager.GetString("String2", resourceCulture);

		internal static string String20 => ResourceManager.GetString("String20", resourceCulture);

		internal static string String21 => ResourceManager.GetString("String21", resourceCulture);

		internal static string String22 => ResourceManager.GetString("String22", resourceCulture);

		internal static string String23 => ResourceManager.GetString("String23", resourceCulture);

		internal static string String24 => ResourceManager.GetString("String24", resourceCulture);

		internal static string String25 => ResourceManager.GetString("String25", resourceCulture);

		internal static string String26 => ResourceManager.GetString("String26", resourceCulture);

		internal static string String27 => ResourceManager.GetString("String27", resourceCulture);

		internal static string String28 => ResourceManager.GetString("String28", resourceCulture);

		internal static string String29 => ResourceManager.GetString("String29", resourceCulture);

		internal static string String3 => ResourceManager.GetString("String3", resourceCulture);

		internal static string String30 => ResourceManager.GetString("String30", resourceCulture);

		internal static string String31 => ResourceManager.GetString("String31", resourceCulture);

		internal static string String32 => ResourceManager.GetString("String32", resourceCulture);

		internal static string String33 => ResourceManager.GetString("String33", resourceCulture);

		internal static string String34 => ResourceManager.GetString("String34", resourceCulture);

		internal static string String35 => ResourceManager.GetString("String35", resourceCulture);

		internal static string String36 => ResourceManager.GetString("String36", resourceCulture);

		internal static string String37 => ResourceManager.GetString("String37", resourceCulture);

		internal static string String38 => ResourceManager.GetString("String38", resourceCulture);

		internal static string String39 => ResourceManager.GetString("String39", resourceCulture);

		internal static string String4 => ResourceManager.GetString("String4", resourceCulture);

		internal static string String40 => ResourceManager.GetString("String40", resourceCulture);

		internal static string String5 => ResourceManager.GetString("String5", resourceCulture);

		internal static string String6 => ResourceManager.GetString("String6", resourceCulture);

		internal static string String7 => ResourceManager.GetString("String7", resourceCulture);

		internal static string String8 => ResourceManager.GetString("String8", resourceCulture);

		internal static string String9 => ResourceManager.GetString("String9", resourceCulture);

		internal BankHolidayText()
		{
		}
	}
}
