/*
 * Holds the program's single list of cities. The list is read from the comma-separated file
 * cities.txt when GetInstance first runs, and Save writes it back whole. Each line is name,
 * country, population in millions, latitude, longitude and time zone, read and written with en-US
 * number formats so the decimal separator is a dot. Lookups, edits and deletes compare names with
 * CompareTo and act on the first city that matches. Add and Edit refuse a name that is already in
 * use. getCities hands out the live list, so callers' changes reach Save.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace PlanetFinder
{
    public class CityList
    {
        /// <summary>
        /// Static, so the list is shared by every CityList; the singleton keeps it from being
        /// loaded more than once.
        /// </summary>
        private static List<City> cities = new List<City>();
        private CultureInfo cultureInfo = new CultureInfo("en-US");

        private const string FILE_NAME = "cities.txt";

        private static CityList instance = null;

        private CityList()
        {
        }

        /// <summary>
        /// Only the first call creates the instance and fills the list from the file; later calls
        /// return the same object without reading the file again.
        /// </summary>
        public static CityList GetInstance()
        {
            if (instance == null)
            {
                instance = new CityList();
                instance.Init();
            }
            return instance;
        }


        /// <summary>
        /// Returns the first city whose name compares equal, or null when none does.
        /// </summary>
        public City getCity(string name)
        {
            foreach (City city in cities)
            {
                if (city.Name.CompareTo(name) == 0)
                {
                    return city;
                }
            }
            return null;
        }


        public void Save()
        {
            // Any exception while opening or writing is caught and dropped, so the caller gets no
            // sign of failure.
            try
            {
                FileStream fsOut = new FileStream(FILE_NAME, FileMode.Create);
                StreamWriter writer = new StreamWriter(fsOut);
                foreach (City city in cities)
                {
                    // Population, latitude, longitude and timezone keep two decimals, so a zone of
                    // 5.75 is written as 5.75.
                    writer.WriteLine(string.Format(cultureInfo, "{0},{1},{2:0.00},{3:0.00},{4:0.00},{5:0.00}",
                    city.Name, city.Country, city.PopMillions, city.LatDegrees, city.LonDegrees, city.TimeZone));
                }
                // Closing the writer before the stream flushes its buffered text into the file.
                writer.Close();
                fsOut.Close();
            }
            catch (Exception)
            {
            }
        }

        // returns number read
        private int Init()
        {
            // A missing or unreadable file ends up in the catch, which leaves the list empty and
            // returns 0. Lines that AddCity rejects are skipped and not counted.
            try
            {
                FileStream fsIn = new FileStream(FILE_NAME, FileMode.Open);
                StreamReader reader = new StreamReader(fsIn);
                int numRead = 0;
                String line = reader.ReadLine();
                while (line != null)
                {
                    if (AddCity(line))
                    {
                        numRead++;
                    }
                    line = reader.ReadLine();
                }
                reader.Close();
                fsIn.Close();
                return numRead;
            }
            catch (Exception)
            {
            }
            return 0;

        }


        /// <summary>
        /// Returns the stored list itself rather than a copy, so adding to or removing from it
        /// changes what Save writes.
        /// </summary>
        public List<City> getCities()
        {
            return cities;
        }

        public List<String> getCityNames()
        {
            List<String> cityNames = new List<string>();
            foreach (City city in cities)
            {
                cityNames.Add(city.Name);
            }
            return cityNames;
        }


        /// <summary>
        /// A city added here gets country "-" and population 0, and it goes to the end of the list.
        /// </summary>
        public bool Add(String name, double latitude, double longitude, double timezone)
        {
            foreach (City cit in cities)
            {
                if (cit.Name.CompareTo(name) == 0)
                {
                    return false;
                }
            }
            City city = new City(name, "-", 0, latitude, longitude, timezone);
            cities.Add(city);
            return true;
        }

        /// <summary>
        /// Changes the first city named oldName in place and keeps its country and population.
        /// Returns false when no city has that name, or when another city already has newName.
        /// </summary>
        public bool Edit(String oldName, String newName, double latitude, double longitude, double timezone)
        {
            // A rename to a name another city already has is refused. Keeping the same name skips
            // this check, so the city's own entry does not block it.
            if (newName.CompareTo(oldName) != 0 && getCityNames().Contains(newName))
            {
                return false;
            }
            foreach (City city in cities)
            {
                if (city.Name.CompareTo(oldName) == 0)
                {
                    city.Name = newName;
                    city.TimeZone = timezone;
                    city.LatDegrees = latitude;
                    city.LonDegrees = longitude;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removing inside the foreach works only because the method returns straight afterwards,
        /// before the enumerator moves on.
        /// </summary>
        public bool Delete(String name)
        {
            foreach (City city in cities)
            {
                if (city.Name.CompareTo(name) == 0)
                {
                    cities.Remove(city);
                    return true;
                }
            }
            return false;
        }

        public City GetBiggestInTimezone(double timezone)
        {
            City found = null;
            foreach (City city in cities)
            {
                // Zones are doubles, so they match within 0.001 hours rather than exactly: a city
                // at 5.75 is found for 5.75 and for 5.7505, but not for 5.76.
                if (Math.Abs(city.TimeZone-timezone) < 0.001)
                {
                    // The strict less-than keeps the earliest city when populations tie, so a city
                    // added with population 0 wins only if no earlier city is in its zone. Null is
                    // returned when no city is in the zone.
                    if (found == null || found.PopMillions < city.PopMillions)
                    {
                        found = city;
                    }
                }
            }
            return found;
        }


        private bool AddCity(String line)
        {
            // A line with fewer than six fields is rejected, and any fields after the sixth are
            // ignored.
            String[] values = line.Split(',');
            if (values.Length >= 6)
            {
                // name
                // country
                double pop;
                double latitude;
                double longitude;
                double timezone;

                // If any of the four numbers fails to parse, the whole line is rejected and
                // nothing is added.
                try
                {
                    pop = double.Parse(values[2], cultureInfo);
                    latitude = double.Parse(values[3], cultureInfo);
                    longitude = double.Parse(values[4], cultureInfo);
                    timezone = double.Parse(values[5], cultureInfo);
                }
                catch (Exception)
                {
                    return false;
                }

                City city = new City(values[0], values[1], pop, latitude, longitude, timezone);
                cities.Add(city);

                return true;
            }
            return false;
        }
    }
}
