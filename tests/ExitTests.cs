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
            Harness.AnswerMessageBoxes();
            Harness.WhenShown<TimeForm>(dialog =>
            {
                Harness.Get<CheckBox>(dialog, "autoCheckBox").CheckState = CheckState.Unchecked;
                Harness.Get<ComboBox>(dialog, "timezoneComboBox").SelectedItem = "GMT +09:00";
                Harness.Click(dialog, "menuItemOK_Click");
            });
            Harness.Click(form, "menuItemTime_Click");
            Harness.WhenShown<PositionForm>(dialog =>
            {
                Harness.Get<ComboBox>(dialog, "positionComboBox").SelectedItem = "Osaka";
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
            Assert.Equal("PlanetFinder: Osaka", next.Text);
            TimeSettings time = Harness.Get<TimeSettings>(next, "timeSettings");
            Assert.False(time.Auto);
            Assert.Equal(9.0, time.Timezone);
            Assert.True(Harness.Get<Preferences>(next, "preferences").NakedEyePlanetsOnly);
            Assert.Equal(51.48, CityList.GetInstance().getCity("Greenwich").LatDegrees);
            Assert.Equal(95, CityList.GetInstance().getCities().Count);
            next.Close();
        }
    }
}
