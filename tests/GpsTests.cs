using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PlanetFinder.Tests
{
    public class GpsTests
    {
        static Form1 StartWithFixes(params string[] fixes)
        {
            Harness.FreshDevice("UTC");
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, fixes);
            Environment.SetEnvironmentVariable("PLANETFINDER_GPS", file);
            return Harness.StartForm();
        }

        [Fact]
        public void GpsModeWaitsForAValidFixThenDrawsItsSkyAndOffReturnsToManual()
        {
            Form1 form = StartWithFixes(",,1,0,", "48.86,2.35,7,5,2026-06-21T22:00:00Z");
            PlanetFinderEngine engine = Harness.Get<PlanetFinderEngine>(form, "planetFinder");
            Panel status = Harness.Get<Panel>(form, "gpsPanel");

            Harness.Click(form, "menuItemGps_Click");
            Assert.True(status.Visible);
            Assert.Equal("PlanetFinder: Gps", form.Text);
            Assert.False(Harness.Get<MenuItem>(form, "menuItemSettings").Enabled);

            Harness.PumpUntil(() => !status.Visible);
            Assert.Equal(48.86 * Math.PI / 180, Harness.Get<double>(engine, "latitude"), 9);
            Assert.Equal(2.35 * Math.PI / 180, Harness.Get<double>(engine, "longitude"), 9);
            Assert.Equal(new DateTime(2026, 6, 21, 22, 0, 0), Harness.Get<DateTime>(engine, "userTime"));
            Assert.Equal(0.0, Harness.Get<double>(engine, "timeZone"));

            Harness.Click(form, "menuItemGps_Click");
            Assert.True(Harness.Get<MenuItem>(form, "menuItemSettings").Enabled);
            Assert.True(Math.Abs((DateTime.Now - Harness.Get<DateTime>(engine, "userTime")).TotalMinutes) < 1);
            form.Close();
        }
    }
}
