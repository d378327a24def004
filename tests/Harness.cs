using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PlanetFinder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PlanetFinder.Tests
{
    /// <summary>
    /// Starts the program as a user would on a new device, and reaches into its forms the way
    /// its menus and dialogs do.
    /// </summary>
    static class Harness
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// A new working folder holding the shipped cities.txt, no stored settings, and the
        /// machine's time zone set to zone.
        /// </summary>
        public static void FreshDevice(string zone)
        {
            string dir = Path.Combine(Path.GetTempPath(), "planetfinder-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Harness).Assembly.Location), "cities.txt"), Path.Combine(dir, "cities.txt"));
            Directory.SetCurrentDirectory(dir);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\QuariNex\PlanetFinder", false);
            Environment.SetEnvironmentVariable("TZ", zone);
            CultureInfo.CurrentCulture.ClearCachedData();
            NewStart();
        }

        /// <summary>
        /// The city list is read once a run; a new start reads cities.txt again.
        /// </summary>
        public static void NewStart()
        {
            typeof(CityList).GetField("instance", Members).SetValue(null, null);
            typeof(CityList).GetField("cities", Members).SetValue(null, new List<City>());
        }

        public static Form1 StartForm()
        {
            Form1 form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(object target, string name)
        {
            FieldInfo field = target.GetType().GetField(name, Members);
            if (field != null)
            {
                return (T)field.GetValue(target);
            }
            return (T)target.GetType().GetProperty(name, Members).GetValue(target, null);
        }

        /// <summary>
        /// Raises an event handler of a form, as a click on its menu item or control does.
        /// </summary>
        public static void Click(object target, string handler)
        {
            target.GetType().GetMethod(handler, Members).Invoke(target, new object[] { target, EventArgs.Empty });
        }

        /// <summary>
        /// Once a form of type T is open (a modal dialog shown by the code under test), runs act
        /// on it from that dialog's own message loop.
        /// </summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    // The program leaves its closed dialogs to the finalizer, which Mono runs at
                    // exit after GDI+ has shut down, failing the run.
                    GC.SuppressFinalize(form);
                    act(form);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Settings › Time: unticks Auto, picks the zone, sets Daylight Savings and presses OK.
        /// </summary>
        public static void ChooseManualZone(Form1 form, string zone, bool daylightSavings)
        {
            WhenShown<TimeForm>(dialog =>
            {
                Get<CheckBox>(dialog, "autoCheckBox").CheckState = CheckState.Unchecked;
                Get<ComboBox>(dialog, "timezoneComboBox").SelectedItem = zone;
                Get<CheckBox>(dialog, "daylightSavingCheckBox").CheckState = daylightSavings ? CheckState.Checked : CheckState.Unchecked;
                Click(dialog, "menuItemOK_Click");
            });
            Click(form, "menuItemTime_Click");
        }

        static List<string> messages;
        static System.Windows.Forms.Timer messageBoxCloser;

        /// <summary>
        /// From now on closes each message box that is shown, and collects what they said.
        /// </summary>
        public static List<string> AnswerMessageBoxes()
        {
            messages = new List<string>();
            if (messageBoxCloser == null)
            {
                messageBoxCloser = new System.Windows.Forms.Timer();
                messageBoxCloser.Interval = 50;
                messageBoxCloser.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                        {
                            messages.Add((string)form.GetType().GetField("msgbox_text", Members).GetValue(form));
                            GC.SuppressFinalize(form);
                            form.Close();
                        }
                    }
                };
                messageBoxCloser.Start();
            }
            return messages;
        }

        /// <summary>
        /// Lets the form's message loop run until done holds, or fails after twenty seconds.
        /// </summary>
        public static void PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
