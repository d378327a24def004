/*
 * Fixed table of GMT offsets in hours, ascending from -12 to 13 and including fractional zones
 * such as 5.75. The offsets are exposed by index as values and as display names, and all instances
 * share the static array.
 */
using System;

namespace PlanetFinder
{
    class TimezoneList
    {
        private static double[] timezones = { -12.0, -11.0, -10.0, -9.0, -8.0, -7.0, -6.0, -5.0, -4.5, -4.0, -3.5, -3.0, -2.0, -1.0, 0.0, 1.0, 2.0, 3.0, 3.5, 4.0, 4.5, 5.0, 5.5, 5.75, 6.0, 6.5, 7.0, 8.0, 9.0, 9.5, 10.0, 11.0, 12.0, 13.0 };
        /// <summary>
        /// Must stay equal to the index of 0.0 in the array, since both forms select it as their
        /// default.
        /// </summary>
        public static int GmtIndex = 14;
        public TimezoneList()
        {
        }

        public int GetTimezonesCount()
        {
            return TimezoneList.timezones.Length;
        }

        public double GetTimezone(int index)
        {
            if (index >= 0 && index < TimezoneList.timezones.Length)
            {
                return TimezoneList.timezones[index];
            }
            else
            {
                throw new IndexOutOfRangeException("Not such timezone");
            }
        }

        public string GetTimezoneName(int index)
        {
            if (index >= 0 && index < TimezoneList.timezones.Length)
            {
                double d = TimezoneList.timezones[index];
                if (d == 0)
                {
                    return "GMT";
                }
                // The cast truncates toward zero, and minutes take the absolute value of the
                // fraction: -3.5 gives "GMT -03:30" and 5.75 gives "GMT +05:45".
                int hours = (int)d;
                int minutes = (int)((d - hours) * 60);
                if (minutes < 0)
                {
                    minutes = -minutes;
                }
                return String.Format("GMT {0}{1:00}:{2:00}",  (hours > 0 ? "+" : ""), hours, minutes);
            }
            else
            {
                throw new IndexOutOfRangeException("Not such timezone");
            }
        }
    }
}
