/*
 * Holds the Russian-language texts reported for UPS modes, warning conditions and fault codes.
 * They are looked up by mode letter, by warning index, or by fault code string. Init fills the
 * three static tables with built-in texts and must run once, before the loaders: Dictionary.Add
 * throws on a repeated key, a later Init would overwrite every loaded warning text, and the fault
 * loader can only replace codes Init has already added. replaceWarningsFromFile and
 * replaceFaultsFromFile read Windows-1251 text files, overwrite matching entries, and log failures
 * instead of throwing. The getters return the stored text, or an empty string for an unknown key
 * or index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Ups_Service
{
	// все диагностические сообщения
	static class Messages
	{
		/// <summary>
		/// Indices 0..69 hold texts for a condition appearing, and 70..131 texts for it clearing.
		/// The clearing text sits 70 places later, e.g. 7 and 77, 61 and 131.
		/// </summary>
		static string[] warnings = new string[132];
		/// <summary>
		/// Maps fault code strings to texts. Only keys added in Init exist, so a file can change a
		/// text but never add a code.
		/// </summary>
		static Dictionary<string,string> faults = new Dictionary<string, string>();
		/// <summary>
		/// Maps a single mode character to its text. 'T' is present with a null value, which
		/// getMode returns as null rather than the empty string given for unknown characters.
		/// </summary>
		static Dictionary<char,string> modes = new Dictionary<char, string>();

		// загрузить стандартные сообщения
		public static void Init()
		{
			// Each text starts with a category tag before the first colon (MODE, WARNING, ALARM,
			// and their OFF forms in the clearing half). Add throws ArgumentException on an
			// existing key, so a second Init call fails here before touching any table.
			modes.Add('P', "MODE:Включен");
			modes.Add('S', "MODE:Режим ожидания");
			modes.Add('Y', "MODE:Работа по встроенной обводной цепи");
			modes.Add('L', "MODE:Дежурный режим");
			modes.Add('B', "WARNING:Автономный режим");
			// Mapping 'T' to null keeps the key known while giving no text, so callers of
			// getMode('T') receive null, not "".
			modes.Add('T', null);
			modes.Add('F', "WARNING:Авария");
			modes.Add('E', "MODE:Режим экономии энергии");
			modes.Add('C', "MODE:Режим преобразователя частоты");
			modes.Add('D', "WARNING:Выключен");

			warnings[0] = "WARNING:Батарея не подключена";
			warnings[1] = "WARNING:Нейтраль не подключена";
			warnings[2] = "WARNING:Неправильное подключение фазы и нейтрали";
			warnings[3] = "ALARM:Нарушение чередования фаз";
			warnings[4] = "ALARM:Нарушение чередования фаз при работе по встроенной обводной цепи";
			warnings[5] = "ALARM:Нестабильность частоты входного напряжения при работе по встроенной обводной цепи";
			warnings[6] = "ALARM:Перезаряд батареи";
			warnings[7] = "WARNING:Низкое напряжение батареи";

			warnings[8] = "ALARM:Перегрузка";
			warnings[9] = "ALARM:Неисправен вентилятор";
			warnings[10] = "ALARM:Аварийное дистанционное отключение выхода (порт ЕРО)";
			warnings[11] = "ALARM:Неполадки при включении";
			warnings[12] = "ALARM:Перегрев";
			warnings[13] = "ALARM:Неисправно зарядное устройство";
			warnings[14] = "WARNING:Дистанционное выключение";

			warnings[15] = "ALARM:Неисправен входной предохранитель";
			warnings[16] = "ALARM:Неисправен предохранитель фазы L2";
			warnings[17] = "ALARM:Неисправен предохранитель фазы L3";

			warnings[18] = "ALARM:Неисправен ККМ: положительная полуволна";
			warnings[19] = "ALARM:Неисправен ККМ: отрицательная полуволна";
			warnings[20] = "ALARM:Неисправен ККМ: положительная полуволна фазы L2";
			warnings[21] = "ALARM:Неисправен ККМ: отрицательная полуволна фазы L2";
			warnings[22] = "ALARM:Неисправен ККМ: положительная полуволна фазы L3";
			warnings[23] = "ALARM:Неисправен ККМ: отрицательная полуволна фазы L3";


			warnings[24] = "ALARM:Сбой на коммуникационной CAN-шине";
			warnings[25] = "ALARM:Сбой цепи синхронизации";
			warnings[26] = "ALARM:Сбой формирователя синхроимпульсов";
			warnings[27] = "ALARM:Сбой в системе управления";
			warnings[28] = "ALARM:Нарушено подключение  вилки кабеля параллельной работы ИБП";
			warnings[29] = "ALARM:Нарушено подключение розетки кабеля параллельной работы ИБП";
			warnings[30] = "ALARM:Нарушено подключение кабеля параллельной работы ИБП";
			warnings[31] = "ALARM:Подключения батарей не согласованы в параллельной системе" ;
			warnings[32] = "ALARM:Подключения выходов ИБП не согласованы в параллельной системе";
			warnings[33] = "ALARM:Подключения обводных цепей не согласованы в параллельной системе";
			warnings[34] = "ALARM:Модели ИБП несовместимы для работы в параллельной системе";
			warnings[35] = "ALARM:Мощности ИБП несовместимы для работы в параллельной системе";
			warnings[36] = "ALARM:Уставки автоматического перезапуска не согласованны в параллельной системе";
			warnings[37] = "ALARM:Уставки параметров работы по встроенным обводным цепям не согласованны в параллельной системе";
			warnings[38] = "ALARM:Уставки параметров защиты батарей не согласованы в параллельной системе";
			warnings[39] = "ALARM:Уставки детектирования батарей не согласованы в параллельной системе";
			warnings[40] = "ALARM:Уставки запрета перехода на встроенную обводную цепь не согласованы в параллельной системе";
			warnings[41] = "ALARM:Уставки параметров работы в режиме преобразователя частоты не согласованы в параллельной системе";
			warnings[42] = "ALARM:Уставки верхней границы частоты входного напряжения при работе по встроенным обводным цепям не согласованы в параллельной системе";
			warnings[43] = "ALARM:Уставки нижней границы частоты входного напряжения при работе по встроенным обводным цепям не согласованы в параллельной системе";
			warnings[44] = "ALARM:Уставки верхней границы входного напряжения при работе по встроенным обводным цепям не согласованы в параллельной системе";
			warnings[45] = "ALARM:Уставки нижней границы входного напряжения при работе по встроенным обводным цепям не согласованы в параллельной системе";
			warnings[46] = "ALARM:Уставки верхней границы частоты входного напряжения при работе в дежурном режиме не согласованы в параллельной системе";
			warnings[47] = "ALARM:Уставки нижней границы частоты входного напряжения при работе в дежурном режиме не согласованы в параллельной системе";
			warnings[48] = "ALARM:Уставки верхней границы входного напряжения при работе в дежурном режиме не согласованы в параллельной системе";
			warnings[49] = "ALARM:Уставки нижней границы входного напряжения при работе в дежурном режиме не согласованы в параллельной системе";
			warnings[50] = "ALARM:Блокировка на встроенной обводной цепи после возникновения трех перегрузок в течение 30 мин.";
			warnings[51] = "ALARM:Несимметрия тока фаз трехфазного входа";
			warnings[52] = "ALARM:Несимметрия тока фаз трехфазного входа при работе в автономном режиме";
			warnings[53] = "ALARM:Дисбаланс токов во внутренних цепях инвертора";
			warnings[54] = "WARNING:Управляемый выход будет отключен через заданный интервал времени";
			warnings[55] = "ALARM:Требуется замена батареи";


			// Sets 56..69 to empty strings so no slot stays null. Index 61 is then given text
			// below, leaving 56..60 and 62..69 empty.
			for (int i = 56; i < 70; i++)
				warnings[i] = "";


			// Must come after the blanking loop; placed above it, this text would be overwritten
			// with "".
			warnings[61] = "WARNING:Oшибка ЭРПЗУ";



			// The clearing half mirrors the appearing half entry by entry, and only the tag gains
			// the OFF suffix, so editing one text means editing its partner too.
			warnings[70] = "WARNING OFF:Батарея не подключена";
			warnings[71] = "WARNING OFF:Нейтраль не подключена";
			warnings[72] = "WARNING OFF:Неправильное подключение фазы и нейтрали";
			warnings[73] = "ALARM OFF:Нарушение чередования фаз";
			warnings[74] = "ALARM OFF:Нарушение чередования фаз при работе по встроенной обводной цепи";
			warnings[75] = "ALARM OFF:Нестабильность частоты входного напряжения при работе по встроенной обводной цепи";
			warnings[76] = "ALARM OFF:Перезаряд батареи";
			warnings[77] = "WARNING OFF:Низкое напряжение батареи";

			warnings[78] = "ALARM OFF:Перегрузка";
			warnings[79] = "ALARM OFF:Неисправен вентилятор";
			warnings[80] = "ALARM OFF:Аварийное дистанционное отключение выхода (порт ЕРО)";
			warnings[81] = "ALARM OFF:Неполадки при включении";
			warnings[82] = "ALARM OFF:Перегрев";
			warnings[83] = "ALARM OFF:Неисправно зарядное устройство";
			warnings[84] = "WARNING OFF:Дистанционное  выключение";

			warnings[85] = "ALARM OFF:Неисправен входной предохранитель";
			warnings[86] = "ALARM OFF:Неисправен предохранитель фазы L2";
			warnings[87] = "ALARM OFF:Неисправен предохранитель фазы L3";

			warnings[88] = "ALARM OFF:Неисправен ККМ: положительная полуволна";
			warnings[89] = "ALARM OFF:Неисправен ККМ: отрицательная полуволна";
			warnings[90] = "ALARM OFF:Неисправен ККМ: положительная полуволна фазы L2";
			warnings[91] = "ALARM OFF:Неисправен ККМ: отрицательная полуволна фазы L2";
			warnings[92] = "ALARM OFF:Неисправен ККМ: положительная полуволна фазы L3";
			warnings[93] = "ALARM OFF:Неисправен ККМ: отрицательная полуволна фазы L3";


			warnings[94] = "ALARM OFF:Сбой на коммуникационной CAN-шине";
			warnings[95] = "ALARM OFF:Сбой цепи синхронизации";
			warnings[96] = "ALARM OFF:Сбой формирователя синхроимпульсов";
			warnings[97] = "ALARM OFF:Сбой в системе управления";
			warnings[98] = "ALARM OFF:Нарушено подключение  вилки кабеля параллельной работы ИБП";
			warnings[99] = "ALARM OFF:Нарушено подключение розетки кабеля параллельной работы ИБП";
			warnings[100] = "ALARM OFF:Нарушено подключение кабеля параллельной работы ИБП";
			warnings[101] = "ALARM OFF:Подключения батарей не согласованы в параллельной системе";
			warnings[102] = "ALARM OFF:Подключения выходов ИБП не согласованы в параллельной системе";
			warnings[103] = "ALARM OFF:Подключения обводных цепей не согласованы в параллельной системе";
			warnings[104] = "ALARM OFF:Модели ИБП несовместимы для работы в параллельной системе";
			warnings[105] = "ALARM OFF:Мощности ИБП несовместимы для работы в параллельной системе";
			warnings[106] = "ALARM OFF:Уставки автоматического перезапуска не согласованны в параллельной системе";
			warnings[107] = "ALARM OFF:Уставки параметров работы по встроенным обводным цепям не согласованны в параллельной системе";
			warnings[108] = "ALARM OFF:Уставки параметров защиты батарей не согласованы в параллельной системе";
			warnings[109] = "ALARM OFF:Уставки детектирования батарей не согласованы в параллельной системе";
			warnings[110] = "ALARM OFF:Уставки запрета перехода на встроенную обводную цепь не согласованы в параллельной системе";
			warnings[111] = "ALARM OFF:Уставки параметров работы в режиме преобразователя частоты не согласованы в параллельной системе";
			warnings[112] = "ALARM OFF:Уставки верхней границы частоты входного напряжения при работе по встроенным обводным цепям не согласованы в параллельной системе";
			warnings[113] = "ALARM OFF:Уставки нижней границы частоты входного напряжения при работе по встроенным обводным цепям не согласованы в параллельной системе";
			warnings[114] = "ALARM OFF:Уставки верхней границы входного напряжения при работе по встроенным обводным цепям не согласованы в параллельной системе";
			warnings[115] = "ALARM OFF:Уставки нижней границы входного напряжения при работе по встроенным обводным цепям не согласованы в параллельной системе";
			warnings[116] = "ALARM OFF:Уставки верхней границы частоты входного напряжения при работе в дежурном режиме не согласованы в параллельной системе";
			warnings[117] = "ALARM OFF:Уставки нижней границы частоты входного напряжения при работе в дежурном режиме не согласованы в параллельной системе";
			warnings[118] = "ALARM OFF:Уставки верхней границы входного напряжения при работе в дежурном режиме не согласованы в параллельной системе";
			warnings[119] = "ALARM OFF:Уставки нижней границы входного напряжения при работе в дежурном режиме не согласованы в параллельной системе";
			warnings[120] = "ALARM OFF:Блокировка на встроенной обводной цепи после возникновения трех перегрузок в течение 30 мин.";
			warnings[121] = "ALARM OFF:Несимметрия тока фаз трехфазного входа";
			warnings[122] = "ALARM OFF:Несимметрия тока фаз трехфазного входа при работе в автономном режиме";
			warnings[123] = "ALARM OFF:Дисбаланс токов во внутренних цепях инвертора";
			warnings[124] = "WARNING OFF:Управляемый выход будет отключен через заданный интервал времени";
			warnings[125] = "ALARM OFF:Требуется замена батареи";
			// Blanks 126..130, the partners of the empty slots 56..60; 131 is set separately as
			// the partner of 61.
			for (int i = 126; i < 131; i++)
				warnings[i] = "";
			warnings[131] = "WARNING OFF:Oшибка ЭРПЗУ";

			// Fault keys are strings, not numbers, so "1" and "01" are different keys. Keys with
			// letters such as "1a" match case-sensitively, so "1A" finds nothing. Codes are
			// grouped by tens with gaps; for example, "7" to "10" are absent.
			faults.Add("1", "ALARM:Ошибка запуска внутренней шины");
			faults.Add("2", "ALARM:Недопустимое повышение напряжения на внутренней шине");
			faults.Add("3", "ALARM:Недопустимое понижение напряжения на внутренней шине" );
			faults.Add("4", "ALARM:Нестабильное напряжение на внутренней шине" );
			faults.Add("5", "ALARM:Короткое замыкание на внутренней шине");
			faults.Add("6", "ALARM:Перегрузка по току в корректоре коэффициента мощности");

			faults.Add("11", "ALARM:Программный сбой в инверторе");
			faults.Add("12", "ALARM:Недопустимое повышение выходного напряжения инвертора");
			faults.Add("13", "ALARM:Недопустимое понижение выходного напряжения инвертора");
			faults.Add("14", "ALARM:Короткое замыкание выхода инвертора");
			faults.Add("15", "ALARM:Короткое замыкание фазы L2 инвертора");
			faults.Add("16", "ALARM:Короткое замыкание фазы L3 инвертора");
			faults.Add("17", "ALARM:Короткое замыкание фазы L1 на фазу L2 инвертора");
			faults.Add("18", "ALARM:Короткое замыкание фазы L2 на фазу L3 инвертора");
			faults.Add("19", "ALARM:Короткое замыкание фазы L1 на фазу L3 инвертора");
			faults.Add("1a", "ALARM:Появление возвратной мощности на выходе инвертора");
			faults.Add("1b", "ALARM:Появление возвратной мощности в фазе L2 инвертора");
			faults.Add("1c", "ALARM:Появление возвратной мощности в фазе L3 инвертора");

			faults.Add("21", "ALARM:Неисправность модуля SCR батареи");
			faults.Add("22", "ALARM:Неисправность модуля SCR  входа переменного тока");
			faults.Add("23", "ALARM:Неисправность реле инвертора: не включается");
			faults.Add("24", "ALARM:Неисправность реле инвертора: сваривание контактов");
			faults.Add("25", "ALARM:Неисправность внутренней проводки");
			faults.Add("26", "ALARM:Неверная полярность подключения батареи");
			faults.Add("27", "ALARM:Чрезмерно высокое напряжение батареи");
			faults.Add("28", "ALARM:Чрезмерно низкое напряжение батареи");

			faults.Add("31", "ALARM:Авария в параллельной системе ИБП: нарушение связи по  коммуникационной CAN-шине");
			faults.Add("32", "ALARM:Авария в параллельной системе ИБП: неисправность  цепи управления");
			faults.Add("33", "ALARM:Авария в параллельной системе ИБП: неисправность цепи синхронизации");
			faults.Add("34", "ALARM:Авария в параллельной системе ИБП: неисправность формирователя синхроимпульсов");
			faults.Add("35", "ALARM:Авария в параллельной системе ИБП: нарушение связи");
			faults.Add("36", "ALARM:Авария в параллельной системе ИБП: неисправна выходная цепь");

			faults.Add("41", "ALARM:Отключение из-за перегрева");
			faults.Add("42", "ALARM:Нарушение  связи с управляющим контроллером");
			faults.Add("43", "ALARM:Отключение из-за перегрузки");
			faults.Add("44", "ALARM:Отключение из-за неисправности  вентилятора");
			faults.Add("45", "ALARM:Отключение из-за неисправности зарядного устройства");
		}

		// заменить сообщения из списка warnings сообщениями из файла filename
		// формат строки файла:
		// <номер><"сообщение">
		public static void replaceWarningsFromFile(string filename)
		{
			// A null name is logged and ignored, leaving the current texts untouched.
			if (filename == null)
			{
				Log.logError("Ошибка при загрузке файла сообщений: имя файла пустое");
				return;
			}

			try
			{
				// Code page 1251 is the Windows Cyrillic encoding. A file saved as UTF-8 still
				// loads, but its Cyrillic texts come out garbled.
				using (StreamReader sr = new StreamReader(filename, Encoding.GetEncoding(1251)))
				{
					string s;
					// Matches <number> <"text"> anywhere in the line, with spaces allowed around
					// each part. For the line <7> <"Battery low">, group 1 is "7" and group 2 is
					// "Battery low". The text group is greedy, so it runs to the last quote
					// followed by >, and it may itself contain quotes. An empty text <""> is
					// accepted and blanks the entry.
					string maska = @"<\s*(\w*)\s*>\s*<\s*""(.*)""\s*>";
					while ((s = sr.ReadLine()) != null)
					{
						// Trimming makes whitespace-only lines count as empty, so they are
						// skipped.
						s = s.Trim();
						if (s == "")
							continue;
						try
						{
							// Only the first match on a line is used. A line without the pattern
							// is skipped with no log entry.
							MatchCollection matches = Regex.Matches(s, maska, RegexOptions.None);
							if (matches.Count == 0 || matches[0].Groups.Count < 2)
								continue;

							string num = matches[0].Groups[1].Value;
							string mess = matches[0].Groups[2].Value;
							try
							{
								// \w* also accepts letters, underscores and an empty string.
								// int.Parse then throws FormatException, which the empty catch
								// swallows, so the line is dropped silently. A number beyond Int32
								// range throws OverflowException and is dropped the same way.
								int i = int.Parse(num);
								// Indices outside 0..131 are ignored. Inside that range any slot
								// can be set, including blank ones such as 60, and a later line
								// for the same index wins.
								if ((i >= 0) && (i < warnings.Length))
									warnings[i] = mess;

							}
							catch
							{  }
						}
						catch (Exception e)
						{
							// Any other exception is logged together with the line's text, and the
							// loop moves on to the next line.
							Log.logError(String.Format("Ошибка при разборе строки ({0}) файла сообщений:{1}", s, e.ToString()));
						}
					}
				}
			}
			catch (Exception e)
			{
				// Opening or reading failures, such as a missing file, end the load here. Entries
				// replaced from earlier lines keep their new text.
				Log.logError(String.Format("Ошибка при загрузке файла сообщений ({0}):{1}", filename, e.ToString()));
			}
		}

		// заменить сообщения из списка faults сообщениями из файла filename
		// формат строки файла:
		// <код><"сообщение">
		public static void replaceFaultsFromFile(string filename)
		{
			// Unlike the warnings loader, there is no null check here. A null name makes the
			// StreamReader constructor throw, and the outer catch logs it.
			try
			{
				using (StreamReader sr = new StreamReader(filename, Encoding.GetEncoding(1251)))
				{
					string s;
					// Same pattern as the warnings loader, but group 1 is used unchanged as the
					// dictionary key. The line <1a> <"text"> therefore targets code "1a" without
					// any numeric conversion.
					string maska = @"<\s*(\w*)\s*>\s*<\s*""(.*)""\s*>";
					while ((s = sr.ReadLine()) != null)
					{
						s = s.Trim();
						if (s == "")
							continue;
						try
						{
							MatchCollection matches = Regex.Matches(s, maska, RegexOptions.None);
							if (matches.Count == 0 || matches[0].Groups.Count < 2)
								continue;

							string num = matches[0].Groups[1].Value;
							string mess = matches[0].Groups[2].Value;

							// Codes not already present are skipped without a log, so a new code
							// or a differently cased key like "1A" has no effect. A repeated code
							// keeps the last text read.
							if (faults.ContainsKey(num))
								faults[num] = mess;
						}
						catch
						{
						}
					}
				}
			}
			catch (Exception e)
			{
				Log.logError("Ошибка при загрузке файла сообщений:" + e.ToString());
			}
		}

		// вернуть сообщение по коду
		public static string getWarning(int code)
		{
			// Returns "" for an index outside 0..131. Blank slots inside the range also give "",
			// so callers cannot tell an unused index from an out-of-range one.
			if( code >= 0 && code < warnings.Length )
				return warnings[code];
			return "";
		}

		// вернуть сообщение о неисправности по коду
		public static string getFault(string fault)
		{
			// Lookup is exact and case-sensitive on the code string; unknown codes give "".
			if (faults.ContainsKey(fault))
				return faults[fault];
			return "";
		}

		// вернуть сообщение о режиме по символу режима
		public static string getMode(char mode)
		{
			// Mode characters are case-sensitive, so 'p' is unknown and gives "".
			if (modes.ContainsKey(mode))
				return modes[mode];
			return "";
		}

	}
}
