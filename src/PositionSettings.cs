/*
 * Holds a position and persists it in the registry key named at construction. The constructor
 * loads the saved latitude, longitude and name. If any of these is missing, unparsable or out of
 * range, it falls back to the largest city that CityList reports for the local timezone. Values
 * live only in memory until Close writes them back as en-US strings with two decimals.
 */
using System;
using System.Globalization;
using Microsoft.Win32;

namespace PlanetFinder
{
    public class PositionSettings
    {
        private double longitude;
        private double latitude;
        private string positionName;
        private string app_key_name;

        public double Longitude
        {
            get { return longitude; }
            set { longitude = value; }
        }

        public double Latitude
        {
            get { return latitude; }
            set { latitude = value; }
        }

        public String PositionName
        {
            get { return positionName; }
            set { positionName = value; }
        }
        private CultureInfo cultureInfo = new CultureInfo("en-US");

        public PositionSettings(string app_key_name, double localTimezone)
        {
            this.app_key_name = app_key_name;
            this.positionName = "";
            // A failed load changes no stored field, because fields are assigned only after both
            // numbers parse and pass their range checks.
            if (!GetStoredValues())
            {
                GetBiggestInTimezone(localTimezone);
            }
        }

        /// <summary>
        /// Overwrites the current position, including one loaded from the registry, with the
        /// largest city in the new timezone.
        /// </summary>
        public void ChangeTimezone(double localTimezone)
        {
            GetBiggestInTimezone(localTimezone);
        }

        public void Close()
        {
            // Callers must call Close for changes to persist; the setters do not touch the
            // registry.
            StoreValues();
        }

        private bool GetStoredValues()
        {
            string latStr, longStr;
            string name = "";
            try
            {
                latStr = (string)Registry.GetValue(this.app_key_name, "Latitude", "");
                longStr = (string)Registry.GetValue(this.app_key_name, "Longitude", "");
                name = (string)Registry.GetValue(this.app_key_name, "Point", "");
            }
            catch (System.Exception)
            {
                // A registry failure counts as no stored position, and so does a non-string value,
                // because its cast throws.
                return false;
            }
            // GetValue yields null when the key itself is missing, and the empty default when only
            // the value is missing.
            if (latStr == null || latStr.Length == 0 || longStr == null || longStr.Length == 0)
            {
                return false;
            }
            double lat, lon;
            try
            {
                lat = Double.Parse(latStr, this.cultureInfo);
                lon = Double.Parse(longStr, this.cultureInfo);
            }
            catch (System.Exception)
            {
                return false;
            }
            if (ValidateLongitude(lon) && ValidateLatitude(lat))
            {
                this.latitude = lat;
                this.longitude = lon;
                this.positionName = name;
                return true;
            }
            else
            {
                return false;
            }
        }

        private void StoreValues()
        {
            try
            {
                Registry.SetValue(this.app_key_name, "Point", this.positionName);
                // Because of the two-decimal rounding, a stored 52.2297 is read back next time as
                // 52.23.
                Registry.SetValue(this.app_key_name, "Latitude", String.Format(this.cultureInfo, "{0:0.00}", this.latitude));
                Registry.SetValue(this.app_key_name, "Longitude", String.Format(cultureInfo, "{0:0.00}", this.longitude));
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// The bounds are inclusive. They apply only to loaded values; the public setters accept
        /// anything.
        /// </summary>
        private bool ValidateLongitude(double lon)
        {
            if (lon >= -180 && lon <= 180)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool ValidateLatitude(double lat)
        {
            if (lat >= -90 && lat <= 90)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void GetBiggestInTimezone(double localTimezone)
        {
            CityList citylist = CityList.GetInstance();

            City city = citylist.GetBiggestInTimezone(localTimezone);
            if (city != null)
            {
                this.latitude = city.LatDegrees;
                this.longitude = city.LonDegrees;
                this.positionName = city.Name;
            }
            else
            {
                // When no city is found, the position falls back to 0,0 with an empty name.
                this.latitude = this.longitude = 0;
                this.positionName = "";
            }
        }
    }
}
