/*
 * Checks that the choices made in one session survive an exit and are read back on the next start.
 * A manual zone, a city, the naked-eye preference and an added city are set through the menus, and
 * then the exit handler runs. A new form must show all of them. Each dialog handler is registered
 * before the click that opens the modal dialog, and it closes that dialog with OK or Cancel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PlanetFinder.Tests
{
    public class ExitTests
    {
        [Fact]
        public void ExitKeepsTheSettingsAndCitiesForTheNextStart()
        {
            Harness.FreshDevice("UTC");
            Form1 form = Harness.StartForm();
            // Answers the message box that a manual zone change shows.
            Harness.AnswerMessageBoxes();
            Harness.ChooseManualZone(form, "GMT +05:45", false);
            Harness.WhenShown<PositionForm>(dialog =>
            {
                Harness.Get<ComboBox>(dialog, "positionComboBox").SelectedItem = "Pokhara";
                Harness.Click(dialog, "menuItemOK_Click");
            });
            Harness.Click(form, "menuItemPosition_Click");
            Harness.WhenShown<PreferencesForm>(dialog =>
            {
                Harness.Get<CheckBox>(dialog, "nakedEyePlanetsOnlyCheckBox").CheckState = CheckState.Checked;
                Harness.Click(dialog, "menuItemOK_Click");
            });
            Harness.Click(form, "menuItemPreferences_Click");
            CityList.GetInstance().Add("Greenwich", 51.48, 0, 0);
            Harness.Click(form, "menuItemExit_Click");

            Harness.NewStart();
            Form1 next = Harness.StartForm();
            Assert.Equal("PlanetFinder: Pokhara", next.Text);
            TimeSettings time = Harness.Get<TimeSettings>(next, "timeSettings");
            Assert.False(time.Auto);
            // GMT +05:45 is stored as hours: 5 + 45/60 = 5.75.
            Assert.Equal(5.75, time.Timezone);
            Assert.True(Harness.Get<Preferences>(next, "preferences").NakedEyePlanetsOnly);
            Assert.Equal(51.48, CityList.GetInstance().getCity("Greenwich").LatDegrees);
            Assert.Equal(95, CityList.GetInstance().getCities().Count);

            List<string> listed = null;
            Harness.WhenShown<PositionForm>(dialog =>
            {
                listed = Harness.Get<ComboBox>(dialog, "positionComboBox").Items.Cast<string>().ToList();
                Harness.Click(dialog, "menuItemCancel_Click");
            });
            Harness.Click(next, "menuItemPosition_Click");
            // The position list is built for the restored zone, so it holds that zone's cities and
            // not the UTC ones.
            Assert.Equal(new[] { "Kathmandu", "Pokhara", "Lalitpur" }, listed);
            object zone = null;
            Harness.WhenShown<TimeForm>(dialog =>
            {
                zone = Harness.Get<ComboBox>(dialog, "timezoneComboBox").SelectedItem;
                Harness.Click(dialog, "menuItemCancel_Click");
            });
            Harness.Click(next, "menuItemTime_Click");
            Assert.Equal("GMT +05:45", zone);
            next.Close();
        }
    }
}
