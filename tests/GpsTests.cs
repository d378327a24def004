/*
 * Drives the main form's GPS mode from a file of scripted fixes. Each test writes its fixes to a
 * temporary file and names that file in the PLANETFINDER_GPS environment variable before the form
 * starts. It then toggles the mode with the GPS menu handler. The tests cover three things:
 * waiting for a valid fix and returning to manual settings; suspending and resuming the timers and
 * receiver when the window loses and regains activation; and how a fix without a valid position
 * reaches the status labels and the GPS dialog. Every test switches GPS off again before closing
 * the form.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.WindowsMobile.Samples.Location;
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
            // Set before StartForm so that the form started next sees this file; the temporary
            // file is left in place.
            Environment.SetEnvironmentVariable("PLANETFINDER_GPS", file);
            return Harness.StartForm();
        }

        [Fact]
        public void GpsModeWaitsForAValidFixThenDrawsItsSkyAndOffReturnsToManual()
        {
            // The first fix has empty latitude, longitude and time, so the status panel must stay
            // up until the second, complete fix arrives.
            Form1 form = StartWithFixes(",,1,0,", "48.86,2.35,7,5,2026-06-21T22:00:00Z");
            PlanetFinderEngine engine = Harness.Get<PlanetFinderEngine>(form, "planetFinder");
            Panel status = Harness.Get<Panel>(form, "gpsPanel");

            Harness.Click(form, "menuItemGps_Click");
            Assert.True(status.Visible);
            Assert.Equal("PlanetFinder: Gps", form.Text);
            Assert.False(Harness.Get<MenuItem>(form, "menuItemSettings").Enabled);

            Harness.PumpUntil(() => !status.Visible);
            // The engine keeps angles in radians: 48.86 × π/180 ≈ 0.8528; the third argument
            // compares to 9 decimal places.
            Assert.Equal(48.86 * Math.PI / 180, Harness.Get<double>(engine, "latitude"), 9);
            Assert.Equal(2.35 * Math.PI / 180, Harness.Get<double>(engine, "longitude"), 9);
            Assert.Equal(new DateTime(2026, 6, 21, 22, 0, 0), Harness.Get<DateTime>(engine, "userTime"));
            // Zero because the device zone is UTC, so the fix time is used unshifted.
            Assert.Equal(0.0, Harness.Get<double>(engine, "timeZone"));

            Harness.Click(form, "menuItemGps_Click");
            Assert.True(Harness.Get<MenuItem>(form, "menuItemSettings").Enabled);
            // Turning GPS off puts the engine back on the clock, so its time is again within a
            // minute of now.
            Assert.True(Math.Abs((DateTime.Now - Harness.Get<DateTime>(engine, "userTime")).TotalMinutes) < 1);
            form.Close();
        }

        [Fact]
        public void SuspendStopsTheMinuteTimerAndReceiverAndActivationRestartsThem()
        {
            Form1 form = StartWithFixes(",,1,0,");
            Harness.Click(form, "menuItemGps_Click");
            Timer minute = Harness.Get<Timer>(form, "autoUpdateTimer");
            Gps gps = Harness.Get<Gps>(form, "gps");
            Assert.True(minute.Enabled);
            Assert.True(gps.Opened);

            // Leaving the window starts the countdown; its tick suspends.
            form.GetType().GetMethod("OnDeactivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { EventArgs.Empty });
            Timer countdown = Harness.Get<Timer>(form, "suspendTimer");
            Assert.True(countdown.Enabled);
            Harness.Click(form, "suspendTimer_Tick");
            Assert.False(minute.Enabled);
            Assert.False(gps.Opened);

            // Activation has to both stop the pending countdown and restart the minute timer and
            // the receiver.
            form.GetType().GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { EventArgs.Empty });
            Assert.False(countdown.Enabled);
            Assert.True(minute.Enabled);
            Assert.True(gps.Opened);

            Harness.Click(form, "menuItemGps_Click");
            form.Close();
        }

        [Fact]
        public void PanelWithoutAValidFixShowsTheFixInGpsForm()
        {
            // Ten identical fixes, each with a latitude and a time but an empty longitude.
            string[] fixes = new string[10];
            for (int i = 0; i < fixes.Length; i++)
            {
                fixes[i] = "51.48,,3,0,2026-06-21T22:00:00Z";
            }
            Form1 form = StartWithFixes(fixes);
            Harness.Click(form, "menuItemGps_Click");
            // The status lines are refreshed on every tenth fix while none is valid.
            Harness.PumpUntil(() => Harness.Get<Label>(form, "labelLatitude").Text != "Latitude:");
            Assert.Equal("Latitude: 51.48", Harness.Get<Label>(form, "labelLatitude").Text);
            // The empty longitude field shows as empty text here, while GpsForm below shows it as
            // 0.00 with its valid box cleared.
            Assert.Equal("Longitude: ", Harness.Get<Label>(form, "labelLongitude").Text);
            Assert.StartsWith("Time: " + new DateTime(2026, 6, 21, 22, 0, 0).ToLongTimeString(), Harness.Get<Label>(form, "labelTime").Text);

            string latitude = null, longitude = null;
            bool latitudeValid = false, longitudeValid = true, timeValid = false;
            DateTime time = DateTime.MinValue;
            Harness.WhenShown<GpsForm>(dialog =>
            {
                latitude = Harness.Get<TextBox>(dialog, "latitudeTextBox").Text;
                longitude = Harness.Get<TextBox>(dialog, "longitudeTextBox").Text;
                latitudeValid = Harness.Get<CheckBox>(dialog, "latitudeValidCheckBox").Checked;
                longitudeValid = Harness.Get<CheckBox>(dialog, "longitudeValidCheckBox").Checked;
                time = Harness.Get<DateTimePicker>(dialog, "dateTimePicker").Value;
                timeValid = Harness.Get<CheckBox>(dialog, "dateTimeValidCheckBox").Checked;
                Harness.Click(dialog, "menuItemOK_Click");
            });
            Harness.Click(form, "menuItemPanel_Click");
            Assert.Equal("51.48", latitude);
            Assert.Equal("0.00", longitude);
            Assert.True(latitudeValid);
            Assert.False(longitudeValid);
            Assert.Equal(new DateTime(2026, 6, 21, 22, 0, 0), time);
            Assert.True(timeValid);
            // Pressing OK in GpsForm also leaves the control panel, opened by menuItemPanel_Click,
            // hidden.
            Assert.False(Harness.Get<Panel>(form, "controlPanel").Visible);

            Harness.Click(form, "menuItemGps_Click");
            form.Close();
        }
    }
}
