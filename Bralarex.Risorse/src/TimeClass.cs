/*
 * Converts dates to and from integers in the form yyyymmdd, dropping the time of day.
 */
using System;

namespace Bralarex.TimeFunction.Port
{
    /// <summary>
    /// Date matematiche: un giorno come intero aaaammgg (es. 20240131).
    /// </summary>
    public class TimeClass
    {
        public int MathDate(DateTime data)
        {
            return data.Year * 10000 + data.Month * 100 + data.Day;
        }

        public int MathDateNow()
        {
            return MathDate(DateTime.Now);
        }

        public DateTime DammiDateTime(int dataMatematica)
        {
            // For example, 20240131 gives year 2024, month 202401 % 100 = 1 and day 31. An
            // impossible month or day makes the DateTime constructor throw.
            return new DateTime(dataMatematica / 10000, dataMatematica / 100 % 100, dataMatematica % 100);
        }
    }
}
