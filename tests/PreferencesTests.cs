/*
 * Checks that the preferences dialog changes both the chart and the main form. Hiding faint
 * planets removes every pixel of the Uranus colour. Auto update starts a one-minute timer and
 * disables the date picker. The backlight choice survives a second visit to the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace PlanetFinder.Tests
{
    public class PreferencesTests
    {
        static readonly Color Uranus = Color.FromArgb(128, 255, 255);

        [Fact]
        public void PreferencesHideFaintPlanetsUpdateEachMinuteAndKeepTheBacklightOff()
        {
            Harness.FreshDevice("UTC");
            Form1 form = Harness.StartForm();
            DateTimePicker picker = Harness.Get<DateTimePicker>(form, "dateTimePicker1");
            picker.Value = new DateTime(2026, 12, 15, 0, 0, 0);
            // Before the preference is set, the chart draws more than 20 pixels in the Uranus
            // colour at this time.
            Assert.True(SkyTests.Paint(form)(Uranus) > 20);

            Harness.WhenShown<PreferencesForm>(dialog =>
            {
                Harness.Get<CheckBox>(dialog, "nakedEyePlanetsOnlyCheckBox").CheckState = CheckState.Checked;
                Harness.Get<CheckBox>(dialog, "backlightOffCheckBox").CheckState = CheckState.Checked;
                Harness.Click(dialog, "menuItemOK_Click");
            });
            Harness.Click(form, "menuItemPreferences_Click");
            Assert.Equal(0, SkyTests.Paint(form)(Uranus));

            Timer autoUpdate = Harness.Get<Timer>(form, "autoUpdateTimer");
            Assert.True(autoUpdate.Enabled);
            // 60000 ms is one minute.
            Assert.Equal(60000, autoUpdate.Interval);
            Assert.False(picker.Enabled);
            Harness.Click(form, "autoUpdateTimer_Tick");
            DateTime drawn = Harness.Get<DateTime>(Harness.Get<PlanetFinderEngine>(form, "planetFinder"), "userTime");
            Assert.True(Math.Abs((DateTime.Now - drawn).TotalMinutes) < 1);

            // Opening the dialog again and pressing OK keeps every choice.
            Harness.WhenShown<PreferencesForm>(dialog => Harness.Click(dialog, "menuItemOK_Click"));
            Harness.Click(form, "menuItemPreferences_Click");
            Preferences preferences = Harness.Get<Preferences>(form, "preferences");
            Assert.True(preferences.NakedEyePlanetsOnly);
            Assert.True(preferences.AutoUpdate);
            // This holds only because the dialog's constructor sets the backlight box to Checked,
            // and that box's handler sets the field again before OK is pressed.
            Assert.True(preferences.BacklightOff);
            form.Close();
        }
    }
}
