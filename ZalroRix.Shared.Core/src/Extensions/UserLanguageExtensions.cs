using System.Globalization;
using System.Threading;

namespace ZalroRix.Shared.Core.Extensions
{
	public static class UserLanguageExtensions
	{
		/// <summary>
		/// Sets the current thread's UI culture from the language: French, Italian and English map
		/// to neutral cultures, and any other value gets the invariant culture. Resource lookups
		/// with a null culture, such as BankHolidayText's, then follow it.
		/// </summary>
		public static void SetCurrentThreadUICulture(this Constants.UserLanguage language)
		{
			CultureInfo cultureInfo;
			switch (language)
			{
				case Constants.UserLanguage.French:
					cultureInfo = new CultureInfo("fr");
					break;
				case Constants.UserLanguage.Italian:
					cultureInfo = new CultureInfo("it");
					break;
				case Constants.UserLanguage.English:
					cultureInfo = new CultureInfo("en");
					break;
				default:
					cultureInfo = new CultureInfo("");
					break;
			}
			Thread.CurrentThread.CurrentUICulture = cultureInfo;
		}
	}
}
