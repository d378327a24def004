/*
 * Computes where the sun, moon, planets and catalogued stars lie for one observer's time and
 * place, and paints them onto a Graphics surface. The result is either a round sky chart or a
 * top-down plot of the solar system. The constructor builds the planet table. init turns the
 * observer's degrees into radians, resets the options, builds the tilted earth basis and fixes
 * daysSince2000. InitGraphics stores the drawing target and its size. Call init and InitGraphics
 * before updateSky, which sets up the moon for that day and then paints one of the views. paintSky
 * also sets nightTime and dusk, which the two properties expose.
 */
using System;
using System.Drawing;
using Microsoft.WindowsMobile.Samples.Location;

namespace PlanetFinder
{
    /// <summary>
    /// This class will contain the rendering code for the planet finder
    /// </summary>
    public class PlanetFinderEngine
    {
        // Constants
        private static readonly Font font = new Font("Verdana", 10, FontStyle.Regular); 

        /// <summary>
        /// Used as an angle in radians by Math.Sin and Math.Cos in initVariables. It tips
        /// earthBasisZ away from the z axis about the x axis.
        /// </summary>
        private static readonly double earthRotationTilt = 0.4092797;
        /// <summary>
        /// Measured in days, since paintSky divides daysSince2000 by it. One full 2π turn of the
        /// earth is added per period.
        /// </summary>
        private static readonly double earthRotationPeriod = 0.9972708;
        /// <summary>
        /// Radians subtracted from the rotation angle in paintSky, so it sets which way the earth
        /// faces when daysSince2000 is zero.
        /// </summary>
        private static readonly double earthRotationPhase = -1.747;

        /// <summary>
        /// Divides the mass-weighted sum of planet positions to place the sun. It must be in the
        /// same units as Planet.Mass.
        /// </summary>
        private static readonly double sunMass = 333000;
        /// <summary>
        /// Sizes the planets and planetsPos arrays and bounds the loops. nakedEyePlanet,
        /// planetColors and resourceBundle.planetNames are indexed by the same planet index, so
        /// each needs at least this many entries.
        /// </summary>
        private static readonly int PLANETS_NUMBER = 9;

        /// <summary>
        /// Follows the order of the planets array. Indices 6 to 8 (uranus, neptune, pluto) are
        /// false, so paintSky hides them when nakedEyeOnly is set.
        /// </summary>
        private static readonly bool[] nakedEyePlanet = {true, true, true, true, true, true, false, false, false};

        /// <summary>
        /// One color per planet index, in the order of the planets array. Index 2 (earth) is used
        /// only by paintSolarSystem, because paintSky draws the moon in earth's slot.
        /// </summary>
        private static readonly Color[] planetColors =
            {Color.FromArgb(255, 153, 0), Color.FromArgb(255, 255, 255), Color.FromArgb(0, 255, 0),
                Color.FromArgb(255, 0, 0), Color.FromArgb(250,160,162), Color.FromArgb(170,209,163),
                Color.FromArgb(128, 255, 255), Color.FromArgb(0,0,255), Color.FromArgb(255,255,255)};

        // State variables from the parameters
        private bool nightTime;
        /// <summary>
        /// Set by paintSky when the sun's zenith angle lies strictly between 80 and 90 degrees.
        /// </summary>
        private bool dusk;
        /// <summary>
        /// Hours from UTC. GetMillisSince2000 subtracts it so that daysSince2000 counts from the
        /// epoch in UTC.
        /// </summary>
        private double timeZone;
        /// <summary>
        /// Stored in radians by init; the caller passes degrees.
        /// </summary>
        private double longitude;
        /// <summary>
        /// Stored in radians by init; the caller passes degrees.
        /// </summary>
        private double latitude;
        /// <summary>
        /// Clock time in the user's zone; only GetMillisSince2000 reads it.
        /// </summary>
        private DateTime userTime;

        // Internal state variables
        private readonly Text resourceBundle = new Text();
        /// <summary>
        /// The epoch that userTime is measured from. initVariables sets it before init reads it.
        /// </summary>
        private DateTime year2000Time;
        /// <summary>
        /// userTime minus the epoch and the time zone offset, in whole milliseconds.
        /// </summary>
        private long millisSince2000;
        /// <summary>
        /// Fractional days since the epoch. It drives every position computed in updateSky,
        /// paintSky and paintSolarSystem.
        /// </summary>
        private double daysSince2000;

        /// <summary>
        /// When true, planets whose nakedEyePlanet entry is false are skipped in the sky view.
        /// </summary>
        private bool nakedEyeOnly;

        /// <summary>
        /// Only stars with a catalog magnitude strictly below this value are drawn. initVariables
        /// sets it to 4.0.
        /// </summary>
        private double optionDimmestMagnitude;
        /// <summary>
        /// When false, paintSky draws neither bodies nor labels, though it still works out their
        /// positions.
        /// </summary>
        private bool optionDisplayPlanets;
        /// <summary>
        /// Forces the black night sky and blue labels even in daylight.
        /// </summary>
        private bool optionBlackAndWhiteOnly;
        /// <summary>
        /// Controls the four compass letters at the edge of the sky disk.
        /// </summary>
        private bool optionShowNSEW;
        /// <summary>
        /// Adds a planet's computed brightness, to one decimal place, after its name.
        /// </summary>
        private bool optionShowMagnitudes;

        /// <summary>
        /// Determines if it's night time or not
        /// </summary>
        public bool NightTime
        {
            // Reflects the last paintSky call; stays false until paintSky has run.
            get { return nightTime; }
        }

        /// <summary>
        /// Determines if its dusk or not
        /// </summary>
        public bool Dusk
        {
            // Reflects the last paintSky call; stays false until paintSky has run.
            get { return dusk; }
        }

        /// <summary>
        /// The three fields form the earth's right-handed frame. X is the unit x axis, Z is tilted
        /// by earthRotationTilt, and Y = Z × X. Stars and the earth's spin axis are expressed in
        /// this frame.
        /// </summary>
        private readonly Cartesian earthBasisX = new Cartesian();
        /// <summary>
        /// Not readonly because initVariables replaces it with the new object that crossProduct
        /// returns, while X and Z are filled in place by init.
        /// </summary>
        private Cartesian earthBasisY = new Cartesian();
        private readonly Cartesian earthBasisZ = new Cartesian();

        // The planets

        private readonly Planet[] planets = new Planet[PLANETS_NUMBER];

        /// <summary>
        /// Named references into the planets array. earth is compared by reference in paintSky to
        /// skip it and give its slot to the moon.
        /// </summary>
        private Planet mercury, venus, earth, mars, jupiter, saturn, uranus, neptune, pluto;
        /// <summary>
        /// Created empty in initPlanets. updateSky fills in its orbit on each call.
        /// </summary>
        private Planet moon;

        /// <summary>
        /// Daytime sky; used when it is neither night nor dusk.
        /// </summary>
        private Color skyBlue;
        private Color duskSkyColor;
        /// <summary>
        /// Colors for the sun's disk and for the lit and dark parts of the moon.
        /// </summary>
        private Color sunColor;
        private Color moonIlluminatedColor;
        private Color moonUnilluminatedColor;

        /// <summary>
        /// Null until InitGraphics runs, so painting before that throws a NullReferenceException.
        /// </summary>
        private Graphics graphics;
        private int Width, Height;

        /// <summary>
        /// Width is the scale for both axes of the sky projection. The horizon maps to a radius of
        /// half of it around skyCenter.
        /// </summary>
        private int skySide;
        private Point skyCenter;

        /// <summary>
        /// Inits the PlanetFinderEngine
        /// </summary>
        public PlanetFinderEngine()
        {
            // Only the planet table is built here. Options, the earth basis and the epoch wait for
            // init.
            initPlanets();
        }

        /// <summary>
        /// Inits the variables for from the gps coordinates and time
        /// </summary>
        /// <param name="timeZone"></param>
        /// <param name="longitude"></param>
        /// <param name="latitude"></param>
        /// <param name="userTime"></param>
        /// <param name="nakedEyeOnly"></param>
        public void init(double timeZone, double longitude, double latitude, DateTime userTime, bool nakedEyeOnly)
        {
            this.timeZone = timeZone;
            // Degrees to radians, for example 90 becomes π/2, because paintSky feeds these
            // straight into Math.Sin and Math.Cos.
            this.longitude = longitude*Math.PI/180;
            this.latitude = latitude*Math.PI/180;
            this.userTime = userTime;
            this.nakedEyeOnly = nakedEyeOnly;

            // Must run before GetMillisSince2000, because that method reads year2000Time, which
            // initReferenceDate sets inside initVariables.
            initVariables();

            millisSince2000 = GetMillisSince2000();
            // Floating-point division keeps the fraction: 129,600,000 ms becomes 1.5 days.
            daysSince2000 = millisSince2000/(24.0*60*60*1000);
        }

        /// <summary>
        /// Inits the graphics, the height and the width for the rendering.
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="Width"></param>
        /// <param name="Height"></param>
        public void InitGraphics(Graphics graphics, int Width, int Height)
        {
            this.graphics = graphics;
            this.Width = Width;
            this.Height = Height;

            // For a 240 by 320 surface the center is (120, 160) and skySide is 240.
            skySide = Width;
            skyCenter.X = Width/2;
            skyCenter.Y = Height/2;
        }

        /// <summary>
        /// Builds the nine planets in a fixed order. That order is the index used by the color,
        /// naked-eye and name tables and by the view filter in paintSolarSystem.
        /// </summary>
        private void initPlanets()
        {
            mercury = new Planet(resourceBundle.planetNames[0],
                0.0558, 87.969,
                0.38709893, 0.20563069, 7.00487,
                48.33167, 77.45645, 252.25084,
                true, -0.36, 0.027, 0.00000000000022, 6);
            venus = new Planet(resourceBundle.planetNames[1],
                0.815, 224.701,
                0.72333199, 0.00677323, 3.39471,
                76.68069, 131.53298, 181.97973,
                true, -4.34, 0.013, 0.00000042, 3);
            earth = new Planet(resourceBundle.planetNames[2],
                1, 365.256,
                1.00000011, 0.01671022, 0.00005,
                -11.26064, 102.94719, 100.46435,
                false, 0, 0, 0, 0);
            mars = new Planet(resourceBundle.planetNames[3],
                0.1075, 686.980,
                1.52366231, 0.09341233, 1.85061,
                49.57854, 336.04084, 355.45332,
                true, -1.51, 0.016, 0, 1);
            jupiter = new Planet(resourceBundle.planetNames[4],
                17.83, 4332.589,
                5.20336301, 0.04839266, 1.30530,
                100.55615, 14.75385, 34.40438,
                true, -9.25, 0.014, 0, 1);
            saturn = new Planet(resourceBundle.planetNames[5],
                95.147, 10759.22,
                9.53707032, 0.0541506, 2.48446,
                113.71504, 92.43194, 49.94432,
                true, -9.0, 0.044, 0, 1);
            uranus = new Planet(resourceBundle.planetNames[6],
                14.540, 30685.4,
                19.19126393, 0.04716771, 0.7698600,
                74.22988, 170.96424, 313.23218,
                true, -7.15, 0.001, 0, 1);
            neptune = new Planet(resourceBundle.planetNames[7],
                17.230, 60189.0,
                30.06896348, 0.00858587, 1.76917,
                131.72169, 44.97135, 304.88003,
                true, -6.9, 0.001, 0, 1);
            pluto = new Planet(resourceBundle.planetNames[8],
                0.0022, 90465,
                39.48168677, 0.24880766, 17.14175,
                110.30347, 224.06676, 238.92881,
                false, 0, 0, 0, 0);

            // Index order: 0 mercury, 1 venus, 2 earth, 3 mars, 4 jupiter, 5 saturn, 6 uranus, 7
            // neptune, 8 pluto.
            planets[0] = mercury;
            planets[1] = venus;
            planets[2] = earth;
            planets[3] = mars;
            planets[4] = jupiter;
            planets[5] = saturn;
            planets[6] = uranus;
            planets[7] = neptune;
            planets[8] = pluto;

            sunColor = Color.FromArgb(255, 255, 0);
            moonIlluminatedColor = Color.FromArgb(255, 255, 255);
            moonUnilluminatedColor = Color.FromArgb(128, 128, 128);

            // Sets each name from the resource table by index, so planets[i] carries
            // planetNames[i].
            for (int i = 0; i < PLANETS_NUMBER; i++)
            {
                planets[i].Name = resourceBundle.planetNames[i];
            }

            // The moon's node and perigee drift with the date, so its orbit is set in updateSky
            // and not here.
            moon = new Planet();
        }

        /// <summary>
        /// Resets every display option to its default each time init is called, then rebuilds the
        /// epoch and the earth basis.
        /// </summary>
        private void initVariables()
        {
            skyBlue = Color.FromArgb(127, 178, 255);
            duskSkyColor = Color.FromArgb(0, 0, 255);
            optionDisplayPlanets = true;
            optionDimmestMagnitude = 4.0;
            optionBlackAndWhiteOnly = false;
            optionShowNSEW = true;
            optionShowMagnitudes = true;

            initReferenceDate();

            // With tilt θ, Z = (0, sin θ, cos θ), and Z × X works out to Y = (0, cos θ, −sin θ).
            // X, Y and Z are then unit length and mutually perpendicular.
            double sinTheta = Math.Sin(earthRotationTilt);
            double cosTheta = Math.Cos(earthRotationTilt);

            earthBasisX.init(1.0, 0.0, 0.0);

            earthBasisZ.init(0.0, sinTheta, cosTheta);

            earthBasisY = earthBasisZ.crossProduct(earthBasisX);
        }

        private void initReferenceDate()
        {
            year2000Time = new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified);
        }

        /// <summary>
        /// Call this method to update the sky with the stars and the planets
        /// </summary>
        /// <param name="viewSelection"></param>
        public void updateSky(int viewSelection)
        {
            // Starting angles in degrees at the epoch. The next two lines move them linearly with
            // the day count.
            const double moonLongitudeAscendingNode = 125.1228;
            const double moonArgumentOfPerigee = 318.0634;

            // After 1000 days the node is 125.1228 − 52.9538 = 72.169 and the perigee angle is
            // 318.0634 + 164.3573 = 482.4207. Neither is wrapped into 0 to 360.
            double ascendingNode = moonLongitudeAscendingNode - 0.0529538083*daysSince2000;
            double argumentOfPerigee = moonArgumentOfPerigee + 0.1643573223*daysSince2000;

            // Rebuilt from daysSince2000 on each call. The slot after the node gets the sum of the
            // node and the perigee angle.
            moon.Init(resourceBundle.moon, 0.0123, 27.322,
                0.002569519, 0.0549, 5.145,
                ascendingNode, ascendingNode + argumentOfPerigee, 218.32,
                false, 0, 0, 0, 0);

            // 0 paints the sky chart, 1 the inner solar system, and any other value the outer
            // solar system.
            if (viewSelection == 0)
            {
                paintSky();
            }
            else
            {
                paintSolarSystem(viewSelection == 1);
            }
        }

        /// <summary>
        /// This is the main method for printing the sky, it prints out the stars and the planets
        /// on the user's screen
        /// </summary>
        public void paintSky()
        {
            /* Compute parallax correction for planets?
				   turn this off for a distant observer, such as
				   someone off the earth, or compare bird's eye
				   view of planets with off-earth observes
			    */

            bool parallax = false;

            Cartesian earthRotation;
            Cartesian east;
            Cartesian north;
            Cartesian localVert;

            double now = daysSince2000;
            // The earth's spin angle in radians: 2π per earthRotationPeriod days, shifted by the
            // phase. At day 0 it is 1.747.
            double rotation = 2*Math.PI*now/earthRotationPeriod - earthRotationPhase;

            double x = Math.Cos(rotation);
            double y = Math.Sin(rotation);

            // A unit vector in the equatorial plane of the earth basis, pointing at the current
            // spin angle.
            earthRotation = earthBasisX.scalarMult(x).plus(earthBasisY.scalarMult(y));
            // Z × earthRotation lies in the equatorial plane, 90 degrees ahead of earthRotation.
            east = earthBasisZ.crossProduct(earthRotation);
            // earthRotation × east gives back the spin axis, so up below is parallel to
            // earthBasisZ.
            north = earthRotation.crossProduct(east);

            // Both vectors stay in the equatorial plane: eastProj is earthRotation turned by the
            // longitude, and northProj is 90 degrees further on.
            Cartesian eastProj = earthRotation.scalarMult(Math.Cos(longitude)).plus(
                east.scalarMult(Math.Sin(longitude)));
            Cartesian northProj = east.scalarMult(Math.Cos(longitude)).plus(
                earthRotation.scalarMult(-Math.Sin(longitude)));
            Cartesian up = north;

            // Unit vector from the earth's center to the observer, which is the local zenith.
            // Latitude 0 gives eastProj and π/2 gives the spin axis.
            Cartesian groundProj = eastProj.scalarMult(Math.Cos(latitude)).plus(
                up.scalarMult(Math.Sin(latitude)));
            Cartesian eastVert = northProj;
            // eastVert and localVert are horizontal and perpendicular to each other. Every body is
            // projected onto these two axes.
            localVert = groundProj.crossProduct(eastVert);

            // The earth's position plus a small step along the zenith places the observer on the
            // surface.
            Cartesian pos = earth.position(daysSince2000, 0.000001, parallax).plus(groundProj.scalarMult(4.3e-5));
            Cartesian mpos = moon.position(daysSince2000, 0.000001, parallax);

            // These are used later for rendering the moon
            double r = mpos.magnitude();
            // Turns the z component into a latitude in [−π/2, π/2]. z = 0 gives 0 and z = r gives
            // π/2.
            double theta = Math.Acos(-mpos.Z/r) - Math.PI/2;
            // Atan of y/x gives the angle only up to a half turn. The steps below pick the
            // quadrant from the sign of X, then wrap the result into 0 to 2π.
            double phi = Math.Atan(mpos.Y/mpos.X);
            if (phi < -Math.PI/2)
            {
                phi = phi + Math.PI;
            }
            if (phi > Math.PI/2)
            {
                phi = phi - Math.PI;
            }
            // Example: (−1, −1, 0) gives Atan(1) = π/4, then π/4 + π = 5π/4.
            if (mpos.X < 0)
            {
                phi = phi + Math.PI;
            }

            if (phi < 0)
            {
                phi = phi + 2*Math.PI;
            }
            if (phi > 2*Math.PI)
            {
                phi = phi - 2*Math.PI;
            }

            // The perturbation terms come in degrees and are turned into radians before being
            // added.
            phi = phi + MoonPerturbations.moonLongitudeCorrectionDegrees(daysSince2000)*Math.PI/180;
            theta = theta + MoonPerturbations.moonLatitudeCorrectionDegrees(daysSince2000)*Math.PI/180;

            // Rebuilds the moon vector from the corrected angles, keeping the original distance r.
            mpos = Cartesian.latLongToUnitVector(theta, phi).scalarMult(r);

            // The moon's offset from the earth plus the observer's position gives its position in
            // the same frame as the planets.
            Cartesian moonPos = mpos.plus(pos);

            //Separation angle between sun and zenith 
            //(90 = horizon, small number = high in sky)
            double altSun = (Math.PI - groundProj.angleBetween(pos))*180/Math.PI;

            // Above 90 degrees the sun is below the horizon. Between 80 and 90 exclusive counts as
            // dusk, and exactly 90 is neither.
            nightTime = altSun > 90;
            dusk = (altSun < 90 && altSun > 80);

            Color sky;
            Color starColor = Color.FromArgb(0, 0, 0);

            // Night time or black and white only, paint the sky accordingly
            if (nightTime || optionBlackAndWhiteOnly)
            {
                // Night or monochrome: black sky with blue labels.
                sky = Color.FromArgb(0, 0, 0);
                starColor = Color.FromArgb(0, 0, 255);
            }
            else
            {
                // If it's dusk, then paint this color for the sky
                if (dusk)
                {
                    sky = duskSkyColor;
                }
                else
                {
                    sky = skyBlue;
                }

                // Day and dusk skies use black labels.
                starColor = Color.FromArgb(0, 0, 0);
            }

            // Draw the sky with the stars and planets

            Brush skyBrush = new SolidBrush(sky);
            // The disk fills the whole surface, but star positions use Width for both axes, so a
            // surface that is not square draws an ellipse.
            graphics.FillEllipse(skyBrush, 0, 0, Width, Height);
            skyBrush.Dispose();

            // Draw the background
            if (optionShowNSEW)
            {
                // The letter positions match the projection below. The eastVert component points
                // up the screen and the localVert component points right.
                Brush textBrush = new SolidBrush(starColor);
                graphics.DrawString(resourceBundle.eastLetter, font, textBrush, skyCenter.X - 6, 0);
                graphics.DrawString(resourceBundle.westLetter, font, textBrush, skyCenter.X - 6,
                    skySide - 15);
                graphics.DrawString(resourceBundle.northLetter, font, textBrush, skySide - 12,
                    skyCenter.Y - 6);
                graphics.DrawString(resourceBundle.southLetter, font, textBrush, 1, skyCenter.Y - 6);
                textBrush.Dispose();
            }

            // k and the doubles are shared scratch for the star loop. fac, xc, yc, xx and yy are
            // reused for the bodies.
            int k = 0;
            double mag, ra, decl, cp, xs, ys, zs, zetaS, rs, xcomp, ycomp, fac, xc, yc, xx, yy;

            // Paint all the stars
            while (k < BrightStarCatalog.length())
            {
                mag = BrightStarCatalog.mag[k];
                // A lower magnitude means a brighter star; magnitudes equal to the limit are
                // skipped.
                if (mag < optionDimmestMagnitude)
                {
                    ra = BrightStarCatalog.rightAscensionInRadians[k];
                    decl = BrightStarCatalog.declinationInRadians[k];
                    // Right ascension and declination become a unit vector in the earth basis, so
                    // the stars turn with the sky frame.
                    cp = Math.Cos(decl);

                    xs = cp*Math.Cos(ra);
                    ys = cp*Math.Sin(ra);
                    zs = Math.Sin(decl);

                    Cartesian starVector =
                        earthBasisX.scalarMult(xs).plus(earthBasisY.scalarMult(ys)).plus(earthBasisZ.scalarMult(zs));

                    zetaS = starVector.dotProduct(groundProj);
                    // zetaS is the cosine of the zenith angle, so only stars above the horizon are
                    // drawn.
                    if (zetaS > 0)
                    {
                        rs = Math.Acos(zetaS);
                        xcomp = starVector.dotProduct(eastVert);
                        ycomp = starVector.dotProduct(localVert);
                        // fac sets the distance from the center to √2·sin(zenith/2), in the
                        // horizontal direction of the star. At the horizon this is √2·sin(π/4) =
                        // 1, which is half of skySide. At a zenith angle of 60 degrees it is
                        // 0.707, or 85 px when skySide is 240.
                        fac = 1.414214*Math.Sin(rs/2)/Math.Sqrt(xcomp*xcomp + ycomp*ycomp);
                        xcomp = xcomp*fac;
                        ycomp = ycomp*fac;
                        xc = 0.5*xcomp*skySide;
                        yc = 0.5*ycomp*skySide;
                        xx = Math.Round(xc, 0);
                        yy = Math.Round(yc, 0);
                        // Screen x takes the localVert component. Screen y takes the negated
                        // eastVert component, because screen y grows downward.
                        int starX = skyCenter.X + (int) (yy);
                        int starY = skyCenter.Y + (int) (xx*-1);
                        drawDot(magToDotColor(mag), starX, starY, magToDotDiam(mag));
                    }
                }
                k++;
            }

            // Find the sun

            Cartesian massWeightedSum = new Cartesian(0, 0, 0);
            // Sun = −Σ(mass·position)/sunMass, which keeps the mass-weighted center of the system
            // at the origin.
            Cartesian[] planetsPos = new Cartesian[PLANETS_NUMBER];

            for (int p = 0; p < PLANETS_NUMBER; p++)
            {
                planetsPos[p] = planets[p].position(daysSince2000, 0.000001, parallax);

                massWeightedSum = massWeightedSum.plus(planetsPos[p].scalarMult(planets[p].Mass));
            }

            // A body of mass 300 at distance 5 moves the sun by −300·5/333000 ≈ −0.0045 along that
            // line.
            Cartesian sunPos = massWeightedSum.scalarMult(-1.0/sunMass);

            // toplot −1 is the sun, and 0 to 8 are the planets. Earth's index is taken over to
            // draw the moon.
            for (int toplot = -1; toplot < PLANETS_NUMBER; toplot++)
            {
                // This point the renderer to the planet or the sun
                Cartesian p;
                Color planetColor;
                String theName;
                bool isSun = false;
                bool isMoon = false;
                bool isHidden = false;

                // Reference comparison with the earth field decides which slot becomes the moon.
                if (toplot != -1 && planets[toplot] != earth)
                {
                    // Unit vector from the observer to the planet.
                    p = planetsPos[toplot].plus(pos.scalarMult(-1.0)).makeUnitLength();
                    planetColor = planetColors[toplot];
                    theName = planets[toplot].Name;
                    if (nakedEyeOnly)
                    {
                        // Planets to hide are skipped by the zenith test below.
                        isHidden = !nakedEyePlanet[toplot];
                    }
                }
                else if (toplot == -1)
                {
                    // The sun is placed from sunPos, which shifts with the planets, and not fixed
                    // at the origin.
                    p = sunPos.plus(pos.scalarMult(-1.0)).makeUnitLength();
                    planetColor = sunColor;
                    theName = resourceBundle.sun;
                    isSun = true;
                }
                else
                {
                    // Moon has to have some special code for window coords below
                    p = moonPos.plus(pos.scalarMult(-1.0)).makeUnitLength();
                    theName = resourceBundle.moon;
                    isMoon = true;
                    // The moon's disk uses its own brushes below; this color is used only for its
                    // label at night.
                    planetColor = moonIlluminatedColor;
                }

                // Compute angular separation from zenith
                if (!parallax)
                {
                    double zeta = p.dotProduct(groundProj);
                    // The same above-horizon test as for stars. Hidden planets also skip their
                    // label.
                    if (zeta > 0 && !isHidden)
                    {
                        double zenithAngle = Math.Acos(zeta);
                        double xComp = p.dotProduct(eastVert);
                        double yComp = p.dotProduct(localVert);

                        // The same equal-area mapping as the star loop, using the body's direction
                        // p.
                        fac = 1.414214*Math.Sin(zenithAngle/2)/Math.Sqrt(xComp*xComp + yComp*yComp);

                        xComp = xComp*fac;
                        yComp = yComp*fac;

                        xc = 0.5*xComp*skySide;
                        yc = 0.5*yComp*skySide;
                        xx = Math.Round(xc, 0);
                        yy = Math.Round(yc, 0);

                        int planetX = skyCenter.X + (int) yy;
                        int planetY = skyCenter.Y + (int) (xx*-1);

                        int radius;
                        // The sun and moon are drawn larger. The moon's brim array size depends on
                        // the value 7.
                        if (isSun || isMoon)
                        {
                            radius = 7;
                        }
                        else
                        {
                            radius = 4;
                        }

                        if (optionDisplayPlanets)
                        {
                            if (!isMoon)
                            {
                                Brush planetBrush = new SolidBrush(planetColor);
                                Color outlineColor;
                                // By day the disk gets a black outline; at night the outline
                                // matches the fill.
                                if (!nightTime)
                                {
                                    outlineColor = Color.FromArgb(0, 0, 0);
                                }
                                else
                                {
                                    outlineColor = planetColor;
                                }
                                Pen outlinePen = new Pen(outlineColor);
                                graphics.FillEllipse(planetBrush, planetX - radius, planetY - radius,
                                    radius*2, radius*2);
                                graphics.DrawEllipse(outlinePen, planetX - radius, planetY - radius,
                                    radius*2, radius*2);
                                planetBrush.Dispose();
                                outlinePen.Dispose();
                            }
                            else
                            {
                                // Render the moon here using the algorithm

                                Cartesian axisp = ((mpos.crossProduct(moonPos)).makeUnitLength());
                                // axisp is normal to the plane that holds the earth-to-moon line
                                // and moonPos. axi lies in the plane perpendicular to moonPos,
                                // flipped so it does not point along mpos.
                                Cartesian axi = ((moonPos.crossProduct(axisp)).makeUnitLength());
                                if ((axi.dotProduct(mpos)) > 0)
                                {
                                    axi = axi.scalarMult(-1);
                                }

                                // axip is perpendicular to mpos, flipped so it does not point
                                // along moonPos.
                                Cartesian axip = ((mpos.crossProduct(axisp)).makeUnitLength());
                                if ((axip.dotProduct(moonPos)) > 0)
                                {
                                    axip = axip.scalarMult(-1);
                                }
                                // axip2 and axi2 are perpendicular to the line of sight to the
                                // moon. They serve as the screen axes for the moon's outline.
                                Cartesian axip2 = ((localVert.crossProduct(mpos)).makeUnitLength());
                                Cartesian axi2 = ((mpos.crossProduct(axip2)).makeUnitLength());

                                // The brim holds two arcs of radius+1 points each; with
                                // radius at 7 for the moon that fills all 16 entries, so the
                                // array size depends on that value.
                                Point[] brim = new Point[16];
                                // First half of the brim: a half circle from axisp through axi to
                                // −axisp, in the plane perpendicular to moonPos, projected onto
                                // the screen axes.
                                for (int m = 0; m <= radius; m++)
                                {
                                    double thetaS;

                                    // thetaS runs from 0 to π in radius steps; m = 7 with radius 7
                                    // gives π.
                                    thetaS = Math.PI*m;
                                    thetaS = thetaS/radius;

                                    Cartesian tangentVector2 = axisp.scalarMult(Math.Cos(thetaS)).plus(axi.scalarMult(Math.Sin(thetaS)));

                                    double xxComp;
                                    double yyComp;

                                    // The 0 and 1 factors pick only the axi2 component for screen
                                    // x; the next step picks the negated axip2 component for
                                    // screen y.
                                    xxComp = 0*tangentVector2.dotProduct(axip2) + 1*tangentVector2.dotProduct(axi2);

                                    xxComp = xxComp*radius;

                                    double rounded = Math.Round(xxComp, 0);
                                    brim[m].X = planetX + (int)rounded;
                                    yyComp = -1*tangentVector2.dotProduct(axip2) + 0*tangentVector2.dotProduct(axi2);

                                    yyComp = yyComp*radius;
                                    rounded = Math.Round(yyComp, 0);
                                    brim[m].Y = planetY + (int)rounded;
                                }

                                // Second half of the brim: from −axisp through axip back to axisp,
                                // in the plane perpendicular to mpos. It closes the outline of the
                                // lit part.
                                for (int m = 0; m <= radius; m++)
                                {
                                    double thetaS;

                                    thetaS = Math.PI*m;
                                    thetaS = thetaS/radius;

                                    Cartesian tangentVector3 = axisp.scalarMult(-Math.Cos(thetaS)).plus(axip.scalarMult(Math.Sin(thetaS)));

                                    double xxComp;
                                    double yyComp;

                                    xxComp = 0*tangentVector3.dotProduct(axip2) + 1*tangentVector3.dotProduct(axi2);

                                    xxComp = xxComp*radius;

                                    double rounded = Math.Round(xxComp, 0);
                                    brim[m+radius+1].X = planetX + (int)rounded;
                                    yyComp = -1*tangentVector3.dotProduct(axip2) + 0*tangentVector3.dotProduct(axi2);

                                    yyComp = yyComp*radius;
                                    rounded = Math.Round(yyComp, 0);
                                    brim[m+radius+1].Y = planetY + (int)rounded;
                                }

                                Brush moonUnilluminatedBrush = new SolidBrush(moonUnilluminatedColor);
                                Pen moonUnilluminatedPen = new Pen(moonUnilluminatedColor);
                                // The grey full disk is drawn first, so the lit polygon painted
                                // afterwards sits on top of it.
                                graphics.DrawEllipse(moonUnilluminatedPen, planetX - radius, planetY - radius, 
                                    radius*2, radius*2);
                                graphics.FillEllipse(moonUnilluminatedBrush, planetX - radius, planetY - radius, 
                                    radius*2, radius*2);

                                Brush moonIlluminatedBrush = new SolidBrush(this.moonIlluminatedColor); 

                                graphics.FillPolygon(moonIlluminatedBrush, brim);

                                moonUnilluminatedBrush.Dispose();
                                moonUnilluminatedPen.Dispose();
                                moonIlluminatedBrush.Dispose();
                            }
                        }

                        if (optionDisplayPlanets)
                        {
                            // Stays empty for the sun, the moon, or when magnitudes are off,
                            // leaving the label as the name plus a trailing space.
                            String magString = "";
                            // The !isMoon and !isSun tests come first and short-circuit. Without
                            // them planets[toplot] would be read at −1 for the sun and at earth's
                            // slot for the moon.
                            if (!isMoon && !isSun && optionShowMagnitudes && planets[toplot].Mag)
                            {
                                // rr is the planet's distance from the origin, rre its distance
                                // from the observer, and ft the angle at the planet between those
                                // two lines.
                                double rr = planetsPos[toplot].magnitude();
                                Cartesian rear = planetsPos[toplot].plus(pos.scalarMult(-1.0));
                                double rre = rear.magnitude();
                                double ft = planetsPos[toplot].angleBetween(rear);
                                // Rounds to tenths. −4.237 becomes −42, shown as "-4.2".
                                // Math.Round rounds midpoints to even.
                                double mag1 = Math.Round(10*planets[toplot].magnitude(rr, rre, ft), 0);
                                magString = String.Format("{0:0.0}", mag1/10.0);
                            }

                            Brush theBrush;

                            if(!nightTime)
                            {
                                // The brush is picked to match the sky: starColor by day, the
                                // body's own color at night.
                                theBrush = new SolidBrush(starColor);
                                graphics.DrawString(theName + " " + magString, font, theBrush, planetX + radius + 3, planetY);
                            }
                            else
                            {
                                theBrush = new SolidBrush(planetColor);
                                graphics.DrawString(theName + " " + magString, font, theBrush, planetX + radius + 3, planetY);
                            }

                            theBrush.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws only the x and y of each position, viewed from above. The sun is fixed at the
        /// origin, not at sunPos.
        /// </summary>
        public void paintSolarSystem(bool innerSystem)
        {
            double scaleup;
            int radius = 4;
            Color planetColor;
            Cartesian pos = new Cartesian();
            String theName;

            if (innerSystem)
            {
                // A coordinate equal to scaleup lands half of skySide from the center. With 1.8
                // and skySide 240, X = 1.0 sits about 67 px right of center.
                scaleup = 1.8;
            }
            else
            {
                scaleup = 45;
            }

            Brush blackBrush = new SolidBrush(Color.Black);
            graphics.FillRectangle(blackBrush, 0, 0, Width, Height);
            blackBrush.Dispose();

            for (int toplot = -1; toplot < PLANETS_NUMBER; toplot++)
            {
                // Inner view: sun, mercury, venus, earth, mars. Outer view: sun, earth and jupiter
                // through pluto.
                bool useIt = (innerSystem && toplot <= 3) || (!innerSystem && toplot != 0 && toplot != 1 && toplot != 3);

                if (useIt)
                {
                    if (toplot == -1)
                    {
                        planetColor = sunColor;
                        // radius is set to 5 for the sun and never reset, so every planet
                        // drawn after it also uses radius 5.
                        radius = 5;
                        // The sun is the first body drawn, so it fills the object created above;
                        // the planets then replace pos with new objects.
                        pos.init(0, 0, 0);
                        theName = resourceBundle.sun;
                    }
                    else
                    {
                        pos = planets[toplot].position(daysSince2000, 0.000001, false);
                        planetColor = planetColors[toplot];
                        theName = planets[toplot].Name;
                    }

                    {
                        double xComp;
                        double yComp;

                        xComp = pos.X;
                        yComp = pos.Y;

                        xComp /= scaleup;
                        yComp /= scaleup;

                        xComp = 0.5*xComp*skySide;
                        yComp = 0.5*yComp*skySide;

                        double xx = Math.Round(xComp, 0);
                        double yy = Math.Round(yComp, 0);
                        int cx = skyCenter.X + (int) xx;
                        // Subtracting y makes positive y point up the screen.
                        int cy = skyCenter.Y - (int) yy;

                        Brush planetBrush = new SolidBrush(planetColor);

                        graphics.FillEllipse(planetBrush, cx - radius, cy - radius, radius*2, radius*2);

                        // The label uses the disk's brush, drawn just right of the disk.
                        graphics.DrawString(theName, font, planetBrush, cx + radius + 3, cy);
                        planetBrush.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// A diameter above 1 gives a filled circle centered on (x, y), with offset diam/2 using
        /// integer division (5 gives 2). A diameter of 1 gives a two-pixel line, and 0 or less
        /// draws nothing.
        /// </summary>
        private void drawDot(Color c, int x, int y, int diam)
        {
            Brush aBrush = new SolidBrush(c);
            Pen aPen = new Pen(c);

            if (diam > 1)
            {
                graphics.FillEllipse(aBrush, x - diam/2, y - diam/2, diam, diam);
            }
            else if (diam == 1)
            {
                graphics.DrawLine(aPen, x, y, x + 1, y);
            }
            aBrush.Dispose();
            aPen.Dispose();
        }

        /// <summary>
        /// The thresholds are checked in order and later ones override earlier ones. A magnitude of
        /// 1.0 gives 3, and 2.2 or above gives 1.
        /// </summary>
        private int magToDotDiam(double mag)
        {
            int diam = 1;
            if (mag < 2.2)
                diam = 2;
            if (mag < 1.4)
                diam = 3;
            if (mag < 0.6)
                diam = 4;
            if (mag < -0.2)
                diam = 5;
            return diam;
        }

        private Color magToDotColor(double mag)
        {
            // Stars brighter than 2.8 are white; dimmer ones are grey.
            if (mag < 2.8)
                return Color.FromArgb(255, 255, 255);
            return Color.FromArgb(128, 128, 128);
        }

        private long GetMillisSince2000()
        {
            TimeSpan span = userTime.Subtract(year2000Time);
            // Local time minus the zone offset gives time since the epoch in UTC. With a zone of
            // −5, midnight local on the epoch day gives 18,000,000 ms. Both casts truncate toward
            // zero.
            long msSince2000 = (long) span.TotalMilliseconds - (long) (timeZone*60*60*1000);

            return msSince2000;
        }
    }
}
