/*
 * Tracks the time zone and daylight-saving state, which come from the system when Auto is on and
 * are set by hand otherwise. The hand-set values and the Auto flag are kept in the registry key
 * given to the constructor. The constructor reads the system values first, then the stored ones,
 * and falls back to the system values when nothing valid is stored. The Timezone and
 * IsDaylightSavings getters choose by Auto, while their setters always change the hand-set values.
 * Close writes the values back, and nothing is persisted unless it is called.
 */
using System;
using System.Globalization;
using Microsoft.Win32;

namespace PlanetFinder
{
    public class TimeSettings
    {
        // value used when manually setting 
        private double timezone;
        private bool isDaylightSavings;

        // values curent on the system
        private double autoTimezone;
        private bool autoIsDaylightSavings;

        private bool auto;
        
        private CultureInfo cultureInfo = new CultureInfo("en-US");

        private string app_key_name;

        /// <summary>
        /// The setter writes the hand-set zone even while Auto is on; the getter ignores that value
        /// until Auto is turned off.
        /// </summary>
        public double Timezone
        {
            get
            {
                if (auto)
                {
                    return autoTimezone;
                }
                return timezone;
            }
            set { timezone = value; }
        }

        /// <summary>
        /// Adds one hour during daylight saving: a zone of -5.0 with daylight saving gives -4.0.
        /// </summary>
        public double UTCOffset
        {
	        get 
            {
                if (this.IsDaylightSavings)
                {
                    return this.Timezone + 1;
                }
                return this.Timezone;
	        }
        }

        public bool IsDaylightSavings
        {
	        get 
            {
                if (auto)
                {
                    return autoIsDaylightSavings;
                }
                return isDaylightSavings;
	        }
	        set { isDaylightSavings = value;}
        }

        /// <summary>
        /// Turning Auto on reads the system values again, so a system zone change since startup is
        /// picked up.
        /// </summary>
        public bool Auto
        {
	        get { return auto;}
	        set 
            {
                auto = value;
                if (auto)
                {
                    GetAutoValues();
                }
            }
        }

        public TimeSettings(string app_key_name)
        {
            this.app_key_name = app_key_name;
            GetAutoValues();
            // GetStoredValues may set isDaylightSavings and auto before it fails on the zone, so
            // on failure all three values are overwritten with the system ones.
            if (!GetStoredValues())
            {
                auto = true;
                isDaylightSavings = autoIsDaylightSavings;
                timezone = autoTimezone;
            }
        }

        private void GetAutoValues()
        {
            TimeZone currentTimeZone = TimeZone.CurrentTimeZone;
            TimeSpan utcOffset = currentTimeZone.GetUtcOffset(DateTime.Now);
            autoIsDaylightSavings = currentTimeZone.IsDaylightSavingTime(DateTime.Now);
            // The current offset includes daylight saving, which UTCOffset adds on its own, so
            // the zone is the standard offset without it.
            if (autoIsDaylightSavings)
            {
                utcOffset -= currentTimeZone.GetDaylightChanges(DateTime.Now.Year).Delta;
            }
            // Hours and Minutes carry the offset's sign, so +5:30 gives 5.5 and -3:30 gives -3.5.
            autoTimezone = utcOffset.Hours + (utcOffset.Minutes / 60.0);
        }

        public void Close()
        {
            StoreValues();
        }

        private bool GetStoredValues()
        {
            try
            {
                // When the key or a named value is missing, GetValue yields null here. The int
                // casts then throw into the outer catch, which returns false.
                string tzString = (string)Registry.GetValue(app_key_name, "Timezone", "");
                this.isDaylightSavings = (int)Registry.GetValue(app_key_name, "DaylightSavings", null) == 1;
                this.auto = ((int)Registry.GetValue(app_key_name, "AutoTime", null)) == 1;

                if (tzString == null || tzString.Length == 0)
                    return false;

                // might still be auto on, but we need to return false to get values from system

                double testTZ = 0;

                try
                {
                    testTZ = Double.Parse(tzString, this.cultureInfo);
                }
                catch (Exception)
                {
                    return false;
                }

                // Zones outside -12 to 13 hours inclusive are rejected, so a stored 14 makes the
                // constructor switch to the system values.
                if (ValidateTimezone(testTZ))
                {
                    this.timezone = testTZ;
                    return true;
                }

            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }


        private void StoreValues()
        {
            try
            {
                // The zone is stored as en-US text with two decimals, matching the parse in
                // GetStoredValues. The booleans are stored as 1 or 0.
                Registry.SetValue(app_key_name, "Timezone", string.Format(cultureInfo, "{0:0.00}", timezone));
                Registry.SetValue(app_key_name, "DaylightSavings", isDaylightSavings ? 1 : 0);
                Registry.SetValue(app_key_name, "AutoTime", auto ? 1 : 0);
            }
            catch (Exception) 
            { 
            }
        }
        private bool ValidateTimezone(double tz)
        {
            if (tz >= -12 && tz <= 13)
                return true;
            else
                return false;
        }
     }

}
