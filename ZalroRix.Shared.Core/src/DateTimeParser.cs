using System;
using System.Text.RegularExpressions;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Парсер даты и времени
    /// </summary>
    public class DateTimeParser
    {
        /// <summary>
        /// Парсит пару значений (дата и (или) время), возвращает DateTime из параметра "по умолчанию" в противном случае.
        /// </summary>
        /// <param name="dateTimeString1"></param>   
        /// <param name="dateTimeString2"></param>     
        /// <param name="defaultValue">Возвращаемое значение по умолчанию</param>
        /// <returns></returns>
        public static DateTime Parse(string dateTimeString1, string dateTimeString2, DateTime defaultValue)
        {
            DateTime? r = Parse(dateTimeString1, dateTimeString2);
            if (r.HasValue)
                return r.Value;
            return defaultValue;
        }

        /// <summary>
        /// Парсит пару значений (дата и (или) время), возвращает DateTime? из параметра "по умолчанию" в противном случае. (null, если время не задано)
        /// </summary>
        /// <param name="dateTimeString1"></param>   
        /// <param name="dateTimeString2"></param>     
        /// <returns></returns>
        public static DateTime? Parse(string dateTimeString1, string dateTimeString2)
        {
            return ParseHelper(((dateTimeString1 ?? string.Empty) + (dateTimeString2 ?? string.Empty)).Trim());
        }

        /// <summary>
        /// Парсит строку времени k, возвращает DateTime из параметра "по умолчанию" в противном случае.
        /// </summary>
        /// <param name="dateTimeString">Время в одной из форм.
        /// Строка, состоящая исключительно из цифр. Следующее значение должно быть заполнено обязательно: ГГГГ (длина строки 4), ГГГГММ (длина строки 6), ГГГГММДД (длина строки равна или больше 8)
        /// </param>        
        /// <param name="defaultValue">Возвращаемое значение по умолчанию</param>
        /// <returns></returns>
        public static DateTime Parse(string dateTimeString, DateTime defaultValue)
        {
            DateTime? r = ParseHelper(dateTimeString);
            if (r.HasValue)
                return r.Value;
            return defaultValue;
        }
        
        /// <summary>
        /// Парсит строку времени, возвращает DateTime? из параметра "по умолчанию" в противном случае. (null, если время не задано)
        /// </summary>
        /// <param name="dateTimeString">Время в одной из форм.
        /// Строка, состоящая исключительно из цифр. Следующее значение должно быть заполнено обязательно: ГГГГ (длина строки 4), ГГГГММ (длина строки 6), ГГГГММДД (длина строки равна или больше 8)
        /// </param>           
        /// <returns></returns>
        private static DateTime? ParseHelper(string dateTimeString)
        {
            if (string.IsNullOrEmpty(dateTimeString) == false)
			{
				if (dateTimeString.Length == 4 || dateTimeString.Length == 6 || dateTimeString.Length >= 8)
				{ 
					if (Regex.IsMatch(dateTimeString, "^\\d+$"))
					{
						if (dateTimeString.Length == 4)
						{
							dateTimeString = dateTimeString + "0101" + new string('0', 14 - 8);
						}
						else if (dateTimeString.Length == 6)
						{
							dateTimeString = dateTimeString + "01" + new string('0', 14 - 8);
						}

                        // для валидности даты и времени в дальнейшем,
                        // значения частей (м,д,чч, мм, сс), которые не задали, считаем 0.
                        if (dateTimeString.Length < 14)
                            dateTimeString = dateTimeString + new string('0', 14 - dateTimeString.Length);

                        int year = SafeParse(dateTimeString.Substring(0, 4));
						int month = SafeParse(dateTimeString.Substring(4, 2));
						int day = SafeParse(dateTimeString.Substring(6, 2));
						int hour = SafeParse(dateTimeString.Substring(8, 2));
						int minute = SafeParse(dateTimeString.Substring(10, 2));
						int second = SafeParse(dateTimeString.Substring(12, 2));

						try
						{
							return new DateTime(year, month, day, hour, minute, second);
						}
						catch (ArgumentOutOfRangeException)
						{
							// несуществующая дата или время (например, месяц 13) - как незаданное значение
							return null;
						}
					}
				}
			}

			return null;
        }

        /// <summary>
        /// Небезопасный парсинг целочисленного значения, выбрасывает исключение, если значение неправильное.
        /// Схема подхода к парсингу: если правильное - привести к формату, который примет парсинг (множественные "0" в начале - убрать), иначе error.
        /// </summary>
        /// <param name="intString">Строка, в которой содержится целочисленные значение в пределах от -2147483648 до 2147483647</param>
        /// <returns>Возвращает целочисленное значение</returns>
        private static int SafeParse(string intString)
        {
            if (string.IsNullOrEmpty(intString))
                throw new ArgumentException($"{nameof(intString)} is not a valid integer value");

            intString = intString.TrimStart('0');
            if (string.IsNullOrEmpty(intString))
                return 0;

            return int.Parse(intString);
        }
	}
}
