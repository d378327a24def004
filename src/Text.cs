/*
 * Holds the English labels shown in the interface as public fields with fixed strings, plus two
 * name arrays that the constructor fills.
 */
using System;

namespace PlanetFinder
{
    class Text
    {
        public string daylightSavings = "Daylight savings";
        public string autoDaylight = "Auto";
        public string manual = "Manual";
        public string northLetter = "N";
        public string southLetter = "S";
        public string eastLetter = "E";
        public string westLetter = "W";
        public string sky = "Sky";
        public string innerSolarSystem = "Inner solar system";
        public string outerSolarSystem = "Outer solar system";
        public string update = "Update";
        public string nakedEyePlanetsOnly = "Naked-eye planets only";
        public string timeZone = "Time zone";
        /// <summary>
        /// Indexed 0 to 11, January to December; the constructor sets every slot.
        /// </summary>
        public String[] monthNames = new String[12];
        /// <summary>
        /// Indexed 0 to 8 in order outward from the Sun, Mercury to Pluto, with Earth at 2.
        /// </summary>
        public String[] planetNames = new String[9];

        public String sun = "Sun";
        public String moon = "Moon";
        public String latitude = "Latitude";
        public String longitude = "Longitude";
        public String localTime = "Local time";

        /// <summary>
        /// The months are assigned out of order, but each assignment writes its own index, so the
        /// finished array is in calendar order.
        /// </summary>
        public Text()
        {
            this.monthNames[0] = "Jan";
            this.monthNames[3] = "Apr";
            this.monthNames[6] = "Jul";
            this.monthNames[9] = "Oct";
            this.monthNames[1] = "Feb";
            this.monthNames[4] = "May";
            this.monthNames[7] = "Aug";
            this.monthNames[10] = "Nov";
            this.monthNames[2] = "Mar";
            this.monthNames[5] = "Jun";
            this.monthNames[8] = "Sep";
            this.monthNames[11] = "Dec";

            this.planetNames[0] = "Mercury";
            this.planetNames[1] = "Venus";
            this.planetNames[2] = "Earth";
            this.planetNames[3] = "Mars";
            this.planetNames[4] = "Jupiter";
            this.planetNames[5] = "Saturn";
            this.planetNames[6] = "Uranus";
            this.planetNames[7] = "Neptune";
            this.planetNames[8] = "Pluto";
        }
    }

}
