/*
 * Checks the drawn charts by counting and locating pixels of exact colours. Paint drives the main
 * form's paint handler onto an off-screen bitmap. SolarSystem drives the engine directly for the
 * two solar-system views. Where and Distance turn a colour into a mean pixel position and compare
 * two such positions. The tests cover the first-start sky by night and by day, an alignment
 * computed from the engine's own planets, the solar-system views, and how the panel's text boxes
 * and date picker move the chart.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace PlanetFinder.Tests
{
    public class SkyTests
    {
        static readonly Color Jupiter = Color.FromArgb(250, 160, 162);
        static readonly Color Sun = Color.FromArgb(255, 255, 0);
        static readonly Color DaySky = Color.FromArgb(127, 178, 255);

        /// <summary>
        /// Paints the form's chart as a repaint of the window does, and counts its pixels of
        /// each colour.
        /// </summary>
        internal static Func<Color, int> Paint(Form1 form)
        {
            // 240 by 240 matches the clip rectangle passed in the paint arguments, so the paint
            // covers the whole bitmap.
            Bitmap bitmap = new Bitmap(240, 240);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // Form1_Paint is non-public, so it is found by reflection; the form itself is
                // passed as the sender.
                form.GetType().GetMethod("Form1_Paint", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(form, new object[] { form, new PaintEventArgs(g, new Rectangle(0, 0, 240, 240)) });
            }
            // The returned counter keeps the bitmap alive and scans all 57,600 pixels on every
            // call; a colour matches only when all four ARGB bytes are equal, so blended edge
            // pixels are not counted.
            return delegate(Color colour)
            {
                int count = 0;
                for (int x = 0; x < 240; x++)
                    for (int y = 0; y < 240; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() == colour.ToArgb())
                            count++;
                return count;
            };
        }

        /// <summary>
        /// Draws the engine's solar-system view for a date on a 240x240 bitmap, as a caller does.
        /// </summary>
        static Bitmap SolarSystem(int view, DateTime date)
        {
            PlanetFinderEngine engine = new PlanetFinderEngine();
            engine.init(0, 0, 51.5, date, false);
            Bitmap bitmap = new Bitmap(240, 240);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                engine.InitGraphics(g, 240, 240);
                // Runs after InitGraphics has been given the Graphics and its size, and before the
                // using block disposes that Graphics.
                engine.updateSky(view);
            }
            return bitmap;
        }

        /// <summary>
        /// The mean position of the pixels of a colour, or null when there are none.
        /// </summary>
        static PointF? Where(Bitmap bitmap, Color colour)
        {
            float x = 0, y = 0;
            int count = 0;
            for (int i = 0; i < bitmap.Width; i++)
                for (int j = 0; j < bitmap.Height; j++)
                    if (bitmap.GetPixel(i, j).ToArgb() == colour.ToArgb())
                    {
                        x += i;
                        y += j;
                        count++;
                    }
            // The mean is taken only when count is non-zero, so an absent colour gives null and
            // not NaN from a float division by zero.
            return count == 0 ? (PointF?)null : new PointF(x / count, y / count);
        }

        /// <summary>
        /// Both points must be present: Value on a null point throws InvalidOperationException,
        /// which fails the test.
        /// </summary>
        static double Distance(PointF? a, PointF? b)
        {
            return Math.Sqrt(Math.Pow(a.Value.X - b.Value.X, 2) + Math.Pow(a.Value.Y - b.Value.Y, 2));
        }

        [Fact]
        public void SolarSystemViewsDrawTheSunAtTheCentreAndMoveThePlanets()
        {
            Color earth = Color.FromArgb(0, 255, 0), mars = Color.FromArgb(255, 0, 0);
            DateTime date = new DateTime(2027, 1, 1);

            // The inner view: the Sun to Mars.
            Bitmap inner = SolarSystem(1, date);
            // The Sun is drawn on the centre pixel of the 240 by 240 view.
            Assert.Equal(Sun.ToArgb(), inner.GetPixel(120, 120).ToArgb());
            Assert.NotNull(Where(inner, mars));
            Assert.Null(Where(inner, Jupiter));
            // Six months later the Earth is on the far side of its orbit, so its drawn position
            // moves by more than 100 pixels.
            Assert.True(Distance(Where(inner, earth), Where(SolarSystem(1, date.AddMonths(6)), earth)) > 100, "Earth");

            // The outer view: the Sun, the Earth and Jupiter outwards.
            Bitmap outer = SolarSystem(2, date);
            Assert.NotNull(Where(outer, Sun));
            Assert.Null(Where(outer, mars));
            // Jupiter moves much more slowly, so six years are used and a shift of over 20 pixels
            // is enough.
            Assert.True(Distance(Where(outer, Jupiter), Where(SolarSystem(2, date.AddYears(6)), Jupiter)) > 20, "Jupiter");
        }

        [Fact]
        public void FirstStartDrawsTheSkyOverTheBiggestCityOfTheLocalZone()
        {
            Harness.FreshDevice("UTC");
            Form1 form = Harness.StartForm();
            Assert.Equal("PlanetFinder: London", form.Text);

            Harness.Get<DateTimePicker>(form, "dateTimePicker1").Value = new DateTime(2026, 12, 15, 0, 0, 0);
            Func<Color, int> night = Paint(form);
            // More than 20000 of the 57,600 pixels must be black sky.
            Assert.True(night(Color.Black) > 20000);
            Assert.True(night(Color.White) > 50, "stars");
            Assert.True(night(Jupiter) > 20, "Jupiter");
            // The form background follows the sky: dark gray at night, white by day.
            Assert.Equal(Color.DarkGray, form.BackColor);

            Harness.Get<DateTimePicker>(form, "dateTimePicker1").Value = new DateTime(2026, 6, 21, 12, 0, 0);
            Func<Color, int> day = Paint(form);
            Assert.True(day(DaySky) > 20000);
            Assert.True(day(Sun) > 100, "Sun");
            Assert.Equal(Color.White, form.BackColor);

            // At the transit of 11 November 2019, 15:20 UT, Mercury stands between the Sun and the Earth.
            Harness.Get<DateTimePicker>(form, "dateTimePicker1").Value = new DateTime(2019, 11, 11, 15, 20, 0);
            PlanetFinderEngine engine = Harness.Get<PlanetFinderEngine>(form, "planetFinder");
            double days = Harness.Get<double>(engine, "daysSince2000");
            // Both positions are scaled to unit length so that their dot product is the cosine of
            // the angle between them; an angle below π/180 rad means the directions lie within one
            // degree.
            Cartesian mercury = Harness.Get<Planet>(engine, "mercury").position(days, 0.000001, false).makeUnitLength();
            Cartesian earth = Harness.Get<Planet>(engine, "earth").position(days, 0.000001, false).makeUnitLength();
            Assert.True(Math.Acos(mercury.dotProduct(earth)) < Math.PI / 180, "Mercury in transit");
            form.Close();
        }

        [Fact]
        public void PanelMovesTheChartAndIgnoresTextThatIsNoNumber()
        {
            Harness.FreshDevice("UTC");
            Form1 form = Harness.StartForm();
            PlanetFinderEngine engine = Harness.Get<PlanetFinderEngine>(form, "planetFinder");
            Harness.Click(form, "menuItemPanel_Click");
            Assert.True(Harness.Get<Panel>(form, "controlPanel").Visible);

            // Text that does not parse leaves the engine latitude at London's 51.50 degrees and
            // keeps the title unchanged.
            Harness.Get<TextBox>(form, "latitudeTextBox").Text = "north";
            Harness.Click(form, "textBoxLatitude_LostFocus");
            Assert.Equal("PlanetFinder: London", form.Text);
            Assert.Equal(51.50 * Math.PI / 180, Harness.Get<double>(engine, "latitude"), 9);

            Harness.Get<TextBox>(form, "latitudeTextBox").Text = "48.87";
            Harness.Click(form, "textBoxLatitude_LostFocus");
            Harness.Get<TextBox>(form, "longitudeTextBox").Text = "2.33";
            Harness.Click(form, "textBoxLongitude_LostFocus");
            // Once both boxes hold typed numbers, the title drops the city name.
            Assert.Equal("PlanetFinder", form.Text);
            Assert.Equal(48.87 * Math.PI / 180, Harness.Get<double>(engine, "latitude"), 9);
            Assert.Equal(2.33 * Math.PI / 180, Harness.Get<double>(engine, "longitude"), 9);

            DateTime time = new DateTime(2027, 3, 20, 21, 30, 0);
            Harness.Get<DateTimePicker>(form, "dateTimePicker1").Value = time;
            // Changing the picker passes its value straight to the engine as the user time.
            Assert.Equal(time, Harness.Get<DateTime>(engine, "userTime"));
            form.Close();
        }

        [Fact]
        public void UntouchedPanelBoxesKeepThePositionAndItsName()
        {
            Harness.FreshDevice("America/Los_Angeles");
            Form1 form = Harness.StartForm();
            Assert.Equal("PlanetFinder: Los Angeles", form.Text);
            Harness.Click(form, "menuItemPanel_Click");
            // Losing focus without an edit must keep both the city's stored coordinates and its
            // name.
            Harness.Click(form, "textBoxLatitude_LostFocus");
            Harness.Click(form, "textBoxLongitude_LostFocus");
            Harness.Get<DateTimePicker>(form, "dateTimePicker1").Value = new DateTime(2027, 1, 1, 22, 0, 0);

            Assert.Equal("PlanetFinder: Los Angeles", form.Text);
            Assert.Equal(33.99, Harness.Get<PositionSettings>(form, "positionSettings").Latitude);
            Assert.Equal(-118.18, Harness.Get<PositionSettings>(form, "positionSettings").Longitude);
            form.Close();
        }
    }
}
