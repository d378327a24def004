/*
 * Holds three on/off choices in memory. The constructor fills each one through GetStoredValue, and
 * the setters only change the fields. Close then writes all three back through StoreValues.
 */
using System;
using Microsoft.Win32;

namespace PlanetFinder
{
    /// <summary>
    /// The choices of the Preferences dialog, read from the registry key app_key_name as DWORDs
    /// of 1 or 0 and written back on Close. A value that is not stored keeps its default.
    /// </summary>
    public class Preferences
    {
        private bool autoUpdate = true;
        private bool nakedEyePlanetsOnly = false;
        private bool backlightOff = false;

        private string app_key_name;

        public bool AutoUpdate
        {
            get { return autoUpdate; }
            set { autoUpdate = value; }
        }

        public bool NakedEyePlanetsOnly
        {
            get { return nakedEyePlanetsOnly; }
            set { nakedEyePlanetsOnly = value; }
        }

        public bool BacklightOff
        {
            get { return backlightOff; }
            set { backlightOff = value; }
        }

        public Preferences(string app_key_name)
        {
            this.app_key_name = app_key_name;
            // Each field's initializer is passed as the fallback, so an unset AutoUpdate stays
            // true.
            autoUpdate = GetStoredValue("AutoUpdate", autoUpdate);
            nakedEyePlanetsOnly = GetStoredValue("NakedEyePlanetsOnly", nakedEyePlanetsOnly);
            backlightOff = GetStoredValue("BacklightOff", backlightOff);
        }

        /// <summary>
        /// Nothing is written until this is called.
        /// </summary>
        public void Close()
        {
            StoreValues();
        }

        private bool GetStoredValue(string name, bool defaultValue)
        {
            try
            {
                object value = Registry.GetValue(app_key_name, name, null);
                // A missing value comes back as null, and a value of another registry type is not
                // an int, so both keep the default.
                if (value is int)
                {
                    // Only exactly 1 counts as true, so a stored 2 reads as false.
                    return (int)value == 1;
                }
            }
            catch (Exception)
            {
            }
            return defaultValue;
        }

        private void StoreValues()
        {
            // If one write throws, the later writes are skipped, but the earlier ones stay stored.
            try
            {
                // An int argument makes SetValue store a DWORD.
                Registry.SetValue(app_key_name, "AutoUpdate", autoUpdate ? 1 : 0);
                Registry.SetValue(app_key_name, "NakedEyePlanetsOnly", nakedEyePlanetsOnly ? 1 : 0);
                Registry.SetValue(app_key_name, "BacklightOff", backlightOff ? 1 : 0);
            }
            catch (Exception)
            {
            }
        }
    }
}
