using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.Attempts
{
	/// <summary>
	/// Реализация IComparer, определем правила: для каждой буквы (т.е. при условии что она не равна) - выбираем максимальное значение (а оно у нас упорядоченно). 
	/// Для цифр вопрос "больше" мы решается только если отлиличается их количество или если конечно цифра не равна нулю 
	/// и для каждого такого примера проводим вычисления. т.е. сравнение согласно правилам смешанных чисел 
    /// Ръ1 #12 - 09 - 02/Р208, #15 - 10 - 02/Р208, #17 - 11 - 02/Р208, #19 - 12 - 02/Р208, #20 - 01 - 03/Р209, #21 - 02 - 03/Р209  чтоб работало верно соответсвенно (.....)
	/// </summary>
	public class ProtocolNumbersComparator : IComparer<string>
	{
		/// <summary>
		/// Сравнение 
		/// </summary>
		/// <param name="s1">первый обьект</param>
		/// <param name="s2">второй обьект</param>
		/// <returns>Результат сравнения значения первого обьекта с объектом 2, орентировался интом также было реализовано на строковох представлении</returns>
		public int Compare(string s1, string s2)
		{
			// A null sorts before any string; two nulls are equal.
			if (s1 == null)
				return s2 == null ? 0 : -1;
			if (s2 == null)
				return 1;

			int len1 = s1.Length;
			int len2 = s2.Length;
			int marker1 = 0;
			int marker2 = 0;

			// Splits both strings into alternating runs of digits and non-digits and compares them
			// run by run. Example: "A9" sorts before "A10" because 9 and 10 are compared as
			// numbers.
			while (marker1 < len1 && marker2 < len2)
			{
				// The buffer is sized to the whole string, since a run can never be longer than
				// that.
				var ch1 = new char[len1];
				int length1 = Processing(s1, len1, ref marker1, ch1);
				string space1 = new string(ch1, 0, length1);

		        var ch2 = new char[len2];
				int length2 = Processing(s2, len2, ref marker2, ch2);
				string space2 = new string(ch2, 0, length2);

				// Only two digit runs are compared by value. Any other pair uses String.CompareTo,
				// which applies the current culture's ordering.
				int result = char.IsDigit(ch1[0]) && char.IsDigit(ch2[0])
					? CompareBigNumbers(space1, space2)
					: space1.CompareTo(space2);

				if (result != 0)
				{
					return result;
				}
			}
			// All compared runs were equal, so the shorter string sorts first. Example: "007" and
			// "7" are equal as numbers, then length puts "7" first.
			return len1 - len2;
		}

		/// <summary>
		/// Copies one run, starting at marker, into space and moves marker past it. The run ends
		/// where digit and non-digit switch, or at the end of str.
		/// </summary>
		private static int Processing(string str, int len, ref int marker, char[] space)
		{
			char ch = str[marker];
			int spaceLength = 0;
			bool isDigit = char.IsDigit(ch);

			do
			{
				space[spaceLength++] = ch;
				marker++;

				if (marker >= len)
				{
					break;
				}

				ch = str[marker];

			} while (char.IsDigit(ch) == isDigit);

			return spaceLength;
		}

		/// <summary>
		/// Compares digit strings of any length without parsing, so long numbers cannot overflow.
		/// Leading zeros are skipped, then more digits means larger, then digits are compared one
		/// by one. Example: "0012" against "9" gives 1.
		/// </summary>
		private static int CompareBigNumbers(string x, string y)
		{
			int pointX = 0;
			int pointY = 0;

			while (pointX < x.Length && x[pointX] == '0')
			{
				pointX++;
			}

			while (pointY < y.Length && y[pointY] == '0')
			{
				pointY++;
			}

			if (x.Length - pointX > y.Length - pointY)
			{
				return 1;
			}

			if (x.Length - pointX < y.Length - pointY)
			{
				return -1;
			}

			// The lengths without leading zeros are equal here, so pointY stays in range.
			while (pointX < x.Length) 
			{
				if (x[pointX] < y[pointY]) return -1;
				if (x[pointX] > y[pointY]) return 1;
				pointX++;
				pointY++;
			}
			return 0;
		}
	}
}
