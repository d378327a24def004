/*
 * Exercises the position and time dialogs and the city list behind them. The tests choose a city
 * of the current zone, and add, edit and delete cities while checking their validation messages.
 * They also move the observer when a zone is picked by hand, and check how daylight saving is
 * counted, both automatically and by hand. Dialogs are scripted by handlers registered before the
 * click or ShowDialog that opens them. Message boxes are collected into a list so that their texts
 * can be compared in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PlanetFinder.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Copies the combo box items as strings; Cast throws if an item is not a string.
        /// </summary>
        static List<string> Items(Form form, string comboBox)
        {
            return Harness.Get<ComboBox>(form, comboBox).Items.Cast<string>().ToList();
        }

        [Fact]
        public void PositionPicksACityOfTheCurrentZone()
        {
            Harness.FreshDevice("UTC");
            Form1 form = Harness.StartForm();
            List<string> listed = null;
            Harness.WhenShown<PositionForm>(dialog =>
            {
                listed = Items(dialog, "positionComboBox");
                Harness.Get<ComboBox>(dialog, "positionComboBox").SelectedItem = "Dakar";
                Harness.Click(dialog, "menuItemOK_Click");
            });
            Harness.Click(form, "menuItemPosition_Click");

            // With the device zone set to UTC, the list holds that zone's cities in this order.
            Assert.Equal(new[] { "London", "Abidjan", "Dakar" }, listed);
            Assert.Equal("PlanetFinder: Dakar", form.Text);
            // Latitude here is in degrees, whereas the engine holds radians.
            Assert.Equal(14.72, Harness.Get<PositionSettings>(form, "positionSettings").Latitude);
            form.Close();
        }

        [Fact]
        public void PositionMenuAddsEditsAndDeletesCitiesAndSaysWhatIsWrong()
        {
            Harness.FreshDevice("UTC");
            List<string> messages = Harness.AnswerMessageBoxes();
            List<string> afterAdd = null, afterEdit = null, afterDelete = null;
            bool addDisposed = false, editDisposed = false;
            PositionEditForm answered = null;
            // Built with 0, it lists the same three cities as the UTC zone; it is shown with
            // ShowDialog further down, after both handlers are registered.
            PositionForm positions = new PositionForm(0);
            // Answers the dialog opened by Add: each OK with a bad entry adds one message and the
            // dialog stays in use, and only the last, complete entry is added.
            Harness.WhenShown<PositionEditForm>(edit =>
            {
                answered = edit;
                Harness.Get<TextBox>(edit, "nameTextBox").Text = "";
                Harness.Click(edit, "menuItemOK_Click");
                Harness.Get<TextBox>(edit, "nameTextBox").Text = "London";
                Harness.Click(edit, "menuItemOK_Click");

                Harness.Get<TextBox>(edit, "nameTextBox").Text = "Greenwich";
                // 95 lies outside -90..90, so it gives the range message.
                Harness.Get<TextBox>(edit, "latTextBox").Text = "95";
                Harness.Click(edit, "menuItemOK_Click");
                Harness.Get<TextBox>(edit, "latTextBox").Text = "51.48";
                Harness.Get<TextBox>(edit, "longTextBox").Text = "x";
                Harness.Click(edit, "menuItemOK_Click");
                Harness.Get<TextBox>(edit, "longTextBox").Text = "0.00";
                Harness.Click(edit, "menuItemOK_Click");
            });
            Harness.WhenShown<PositionForm>(dialog =>
            {
                Harness.Click(dialog, "menuItemAdd_Click");
                afterAdd = Items(dialog, "positionComboBox");
                addDisposed = answered.IsDisposed;
                // Registered inside the outer handler so that it answers the dialog opened by
                // Edit, which renames the entry added above; the first try reuses Dakar and is
                // refused.
                Harness.WhenShown<PositionEditForm>(edit =>
                {
                    answered = edit;
                    Harness.Get<TextBox>(edit, "nameTextBox").Text = "Dakar";
                    Harness.Click(edit, "menuItemOK_Click");
                    Harness.Get<TextBox>(edit, "nameTextBox").Text = "Royal Observatory";
                    Harness.Click(edit, "menuItemOK_Click");
                });
                Harness.Click(dialog, "menuItemEdit_Click");
                afterEdit = Items(dialog, "positionComboBox");
                editDisposed = answered.IsDisposed;
                // Delete removes the renamed entry, leaving the three starting cities.
                Harness.Click(dialog, "menuItemDelete_Click");
                afterDelete = Items(dialog, "positionComboBox");
                Harness.Click(dialog, "menuItemCancel_Click");
            });
            positions.ShowDialog();

            Assert.Equal(new[] { "Name can't be empty", "A position with this name already exists",
                "Latitude must be in range -90..90", "Longitude is not a number", "A position with this name already exists" }, messages);
            Assert.Equal(new[] { "London", "Abidjan", "Dakar", "Greenwich" }, afterAdd);
            Assert.Equal(new[] { "London", "Abidjan", "Dakar", "Royal Observatory" }, afterEdit);
            Assert.Equal(new[] { "London", "Abidjan", "Dakar" }, afterDelete);
            // The same one-city-per-name rule holds when Edit is called on the city list directly,
            // which then returns false.
            Assert.False(CityList.GetInstance().Edit("Abidjan", "Dakar", 5.32, -4.03, 0), "a name is kept by one city");
            // A dialog left undisposed is finalized at exit, after GDI+ has shut down.
            Assert.True(addDisposed, "Add disposes its dialog");
            Assert.True(editDisposed, "Edit disposes its dialog");
        }

        [Fact]
        public void ManualZoneMovesTheObserverToItsBiggestCity()
        {
            Harness.FreshDevice("UTC");
            Form1 form = Harness.StartForm();
            List<string> messages = Harness.AnswerMessageBoxes();
            Harness.ChooseManualZone(form, "GMT +09:00", false);

            // A manual zone shows exactly one message and moves the observer, here to Tokyo for
            // +09:00.
            Assert.Equal(new[] { "Timezone modified - Your position has changed!" }, messages);
            Assert.Equal("PlanetFinder: Tokyo", form.Text);
            Assert.Equal(9.0, Harness.Get<TimeSettings>(form, "timeSettings").UTCOffset);

            Harness.WhenShown<TimeForm>(dialog =>
            {
                Harness.Get<CheckBox>(dialog, "autoCheckBox").CheckState = CheckState.Checked;
                Harness.Click(dialog, "menuItemOK_Click");
            });
            Harness.Click(form, "menuItemTime_Click");
            // Turning automatic time back on restores the device zone, UTC, and its city.
            Assert.Equal("PlanetFinder: London", form.Text);
            form.Close();
        }

        [Fact]
        public void AutoCountsDaylightSavingOnce()
        {
            // Whatever the month, one of the two zones keeps daylight saving.
            bool sydneySummer = TimeZoneInfo.FindSystemTimeZoneById("Australia/Sydney").IsDaylightSavingTime(DateTime.UtcNow);
            Harness.FreshDevice(sydneySummer ? "Australia/Sydney" : "Europe/London");
            Form1 form = Harness.StartForm();
            TimeSettings time = Harness.Get<TimeSettings>(form, "timeSettings");

            Assert.Equal(sydneySummer ? "PlanetFinder: Sydney" : "PlanetFinder: London", form.Text);
            Assert.True(time.IsDaylightSavings);
            // Timezone holds the standard offset, 10 or 0 hours, while UTCOffset includes the
            // saving hour as the system reports it, 11 or 1, so the hour is counted in only one of
            // them.
            Assert.Equal(sydneySummer ? 10.0 : 0.0, time.Timezone);
            Assert.Equal(TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours, time.UTCOffset);
            form.Close();
        }

        [Fact]
        public void ManualDaylightSavingMovesTheChartByAnHour()
        {
            Harness.FreshDevice("UTC");
            Form1 form = Harness.StartForm();
            Harness.AnswerMessageBoxes();
            Harness.ChooseManualZone(form, "GMT +01:00", true);

            Assert.Equal("PlanetFinder: Kinshasa", form.Text);
            // The engine's zone adds the saving hour to the chosen offset: 1 + 1 = 2.
            Assert.Equal(2.0, Harness.Get<double>(Harness.Get<PlanetFinderEngine>(form, "planetFinder"), "timeZone"));
            form.Close();
        }
    }
}
